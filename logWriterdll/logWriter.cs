using System;
using System.IO;

namespace logWriterdll
{
	/// <summary>
	/// Appends time-stamped lines to the program's log file in the given folder.
	/// </summary>
	public class logWriter
	{
		private string path;

		/// <summary>
		/// path is the folder of the log file, ending with a directory separator.
		/// </summary>
		public logWriter(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// Adds one line to log.txt, creating the file if absent.
		/// </summary>
		public void writeLog(string line)
		{
			StreamWriter sw = new StreamWriter(path + "log.txt", true);
			sw.WriteLine(DateTime.Now + "\t" + line);
			sw.Close();
		}
	}
}
