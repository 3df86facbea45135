using System;
using System.Windows.Forms;
using System.IO;

namespace errordll
{

	public class error
	{
		/// <summary>
		/// Constructor for the class
		/// </summary>
		public error(Exception e)
		{
			this.e = e;
			this.tab = '\t';
		}
		/// <summary>
		/// Pop up a messagebox with error detail.
		/// </summary>
		public void show()
		{
			
			MessageBox.Show("Source:\t\t"+e.Source+"\r\n"
				+"Message:\t\t"+e.Message+"\r\n"
				+"Target Site:\t"+e.TargetSite+"\r\n"
				+"Stack Trace:\t"+e.StackTrace,"Application Error",
				MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		/// <summary>
		/// Pop up a message box for handling the execption thrown.
		/// </summary>
		private void show(Exception e)
		{
			MessageBox.Show("Source:\t\t"+e.Source+"\r\n"
				+"Message:\t\t"+e.Message+"\r\n"
				+"Target Site:\t"+e.TargetSite+"\r\n"
				+"Stack Trace:\t"+e.StackTrace,"Application Error",MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}

		//Write the log for the error
		public void writeLog(string path)
		{
			try
			{
				// Opens in append mode, so each call adds one line and creates the file if absent.
				StreamWriter sw = new StreamWriter(path,true);
				try
				{
					// Fields are tab-separated; a multi-line stack trace spans several lines.
					sw.WriteLine(e.Source+tab+e.Message+tab+e.TargetSite+tab+e.StackTrace);
				}
				finally
				{
					// Closed even when the write fails, so the file isn't left locked.
					sw.Close();
				}
			}
			catch(Exception ex)
			{
				// A failure to open or write the log is shown in the same dialog format instead of
				// the original error, and is not rethrown.
				show(ex);
			}
		}
		private Exception e;
		private char tab;
	}
}
