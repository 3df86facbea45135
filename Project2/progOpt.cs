/*
 * Holds the program's options. The constructor reads options.txt line by line: "file" lines are
 * collected into the file array, and every other key=value pair goes into a table. Each field then
 * takes its stored text or a default. writeFile writes every field back in a fixed order, with one
 * "file=" line per entry, so what it saves reads back the same. Keys that no field reads are
 * dropped on the next save, and users is neither read nor saved.
 */
using System;
using System.Collections;
using System.IO;

namespace Project2
{
	/// <summary>
	/// The program's options, kept as key=value lines in options.txt in the data folder. A key
	/// or file that is absent gives the default.
	/// </summary>
	public class progOpt
	{
		public string proxy;
		/// <summary>
		/// Parsed with Convert.ToInt32, so stored text that is not a whole number makes the
		/// constructor throw.
		/// </summary>
		public int aSize;
		/// <summary>
		/// The log files; with none stored this is a single empty entry.
		/// </summary>
		public string[] file;
		public string order;
		public string siteOrder;
		public string userOrder;
		/// <summary>
		/// Hours, with an optional ".5", kept as text.
		/// </summary>
		public string serverOffset;
		public string addressMappingFile;
		public bool useAddressMapping;
		public bool useDNSMapping;
		public bool advancedSiteInformation;
		public bool checkBad;
		public bool showNumUsers;
		public bool showCacheDenied;
		public bool showCacheHit;
		public bool showDownloadRate;
		public bool showTime;
		public bool showTotalDownloads;
		public bool showDates;
		public bool showMSN;
		public ArrayList users;
		/// <summary>
		/// Set once in the constructor; writeFile saves back to the same file.
		/// </summary>
		private string optionsFile;

		/// <summary>
		/// path is the data folder, ending with a directory separator.
		/// </summary>
		public progOpt(string path)
		{
			// For a path of "/data/" this gives "/data/options.txt". A path without the trailing
			// separator would glue the name onto the folder name.
			optionsFile = path + "options.txt";
			Hashtable values = new Hashtable();
			ArrayList files = new ArrayList();
			if (File.Exists(optionsFile))
			{
				StreamReader sr = new StreamReader(optionsFile);
				string line = sr.ReadLine();
				while (line != null)
				{
					int split = line.IndexOf('=');
					// Lines without '=' or starting with it are skipped. The value is everything
					// after the first '=', so "addressMappingFile=a=b" stores "a=b".
					if (split > 0)
					{
						// file is the one key that stands once for each log file.
						if (line.Substring(0, split) == "file")
							files.Add(line.Substring(split + 1));
						else
							values[line.Substring(0, split)] = line.Substring(split + 1);
					}
					line = sr.ReadLine();
				}
				sr.Close();
			}
			// An empty list becomes one empty entry, so file is never a zero-length array.
			// writeFile then saves a single "file=" line, which reads back the same.
			if (files.Count == 0)
				files.Add("");
			file = (string[])files.ToArray(typeof(string));

			// A repeated key keeps its last value, since later lines overwrite the table entry.
			proxy = read(values, "proxy", "Squid Native");
			aSize = Convert.ToInt32(read(values, "aSize", "1000"));
			order = read(values, "order", "User");
			siteOrder = read(values, "siteOrder", "popularity");
			userOrder = read(values, "userOrder", "appearance");
			serverOffset = read(values, "serverOffset", "0");
			addressMappingFile = read(values, "addressMappingFile", path + "addressMap.txt");
			// Convert.ToBoolean accepts "True" or "False" in any case, which is what writeFile's
			// concatenation produces; any other text throws.
			useAddressMapping = Convert.ToBoolean(read(values, "useAddressMapping", "False"));
			useDNSMapping = Convert.ToBoolean(read(values, "useDNSMapping", "False"));
			advancedSiteInformation = Convert.ToBoolean(read(values, "advancedSiteInformation", "False"));
			checkBad = Convert.ToBoolean(read(values, "checkBad", "False"));
			showNumUsers = Convert.ToBoolean(read(values, "showNumUsers", "True"));
			showCacheDenied = Convert.ToBoolean(read(values, "showCacheDenied", "True"));
			showCacheHit = Convert.ToBoolean(read(values, "showCacheHit", "True"));
			showDownloadRate = Convert.ToBoolean(read(values, "showDownloadRate", "True"));
			showTime = Convert.ToBoolean(read(values, "showTime", "True"));
			showTotalDownloads = Convert.ToBoolean(read(values, "showTotalDownloads", "True"));
			showDates = Convert.ToBoolean(read(values, "showDates", "True"));
			showMSN = Convert.ToBoolean(read(values, "showMSN", "True"));
			// Always starts empty; nothing here fills or saves it.
			users = new ArrayList();
		}

		/// <summary>
		/// A key that is present wins even with empty text: "order=" gives "" rather than "User".
		/// </summary>
		private string read(Hashtable values, string key, string defaultValue)
		{
			if (values.ContainsKey(key))
				return (string)values[key];
			return defaultValue;
		}

		/// <summary>
		/// Saves every option to options.txt, replacing what was there.
		/// </summary>
		public void writeFile()
		{
			// Opening the StreamWriter this way replaces the whole file, so only the fields listed
			// below survive a save.
			StreamWriter sw = new StreamWriter(optionsFile);
			sw.WriteLine("proxy=" + proxy);
			sw.WriteLine("aSize=" + aSize);
			for (int i = 0; i < file.Length; i++)
			{
				sw.WriteLine("file=" + file[i]);
			}
			sw.WriteLine("order=" + order);
			sw.WriteLine("siteOrder=" + siteOrder);
			sw.WriteLine("userOrder=" + userOrder);
			sw.WriteLine("serverOffset=" + serverOffset);
			sw.WriteLine("addressMappingFile=" + addressMappingFile);
			sw.WriteLine("useAddressMapping=" + useAddressMapping);
			sw.WriteLine("useDNSMapping=" + useDNSMapping);
			sw.WriteLine("advancedSiteInformation=" + advancedSiteInformation);
			sw.WriteLine("checkBad=" + checkBad);
			sw.WriteLine("showNumUsers=" + showNumUsers);
			sw.WriteLine("showCacheDenied=" + showCacheDenied);
			sw.WriteLine("showCacheHit=" + showCacheHit);
			sw.WriteLine("showDownloadRate=" + showDownloadRate);
			sw.WriteLine("showTime=" + showTime);
			sw.WriteLine("showTotalDownloads=" + showTotalDownloads);
			sw.WriteLine("showDates=" + showDates);
			sw.WriteLine("showMSN=" + showMSN);
			sw.Close();
		}
	}
}
