using System;
using System.Globalization;
using System.IO;

namespace logCheckdll
{
	/// <summary>
	/// Tells the type of a proxy log, and whether it names users, from its first record. The
	/// types are the names in the options' Log Type list.
	/// </summary>
	public class logCheck
	{
		private string type;
		private string order;

		public logCheck(string file)
		{
			type = "Unknown";
			order = "IP Address";
			StreamReader sr = new StreamReader(file);
			string line = sr.ReadLine();
			// ISA logs open with '#' header lines.
			while (line != null && line.StartsWith("#"))
			{
				line = sr.ReadLine();
			}
			sr.Close();
			if (line == null)
				return;

			string user = null;
			string[] fields = line.Split('\t');
			string[] pieces = line.Split(' ');
			string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// The same tests as the loader's branches: 18 tab-separated fields for ISA, more than
			// 9 space-separated pieces led by the epoch time for Squid, and more than 12 with one
			// piece before the epoch time for RouterOS.
			if (fields.Length == 18)
			{
				type = "ISA w3c extended";
				user = fields[1];
			}
			else if (pieces.Length > 9 && isTime(words[0]) && words.Length > 7)
			{
				type = "Squid Native";
				user = words[7];
			}
			else if (pieces.Length > 12 && words.Length > 8 && isTime(words[1]))
			{
				type = "RouterOS 2.9";
				user = words[8];
			}
			if (user != null && user != "-")
				order = "User";
		}

		private bool isTime(string piece)
		{
			double seconds;
			return double.TryParse(piece, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
		}

		public string getType()
		{
			return type;
		}

		public string getOrder()
		{
			return order;
		}
	}
}
