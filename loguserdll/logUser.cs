using System;
using System.Collections;
using recorddll;

namespace loguserdll
{
	/// <summary>
	/// One user (or client address) of the log: their records, in log order, and the figures
	/// worked out from them.
	/// </summary>
	public class logUser
	{
		private string user;
		private string siteOrder;
		private string serverOffset;
		private ArrayList records;
		/// <summary>
		/// The records that the filter lists flag; null until first asked for, and again after
		/// zeroCache.
		/// </summary>
		private ArrayList bad;

		public logUser(string user, int index, ref string path, bool useArray, string order, string siteOrder, ref string serverOffset)
		{
			this.user = user;
			this.siteOrder = siteOrder;
			this.serverOffset = serverOffset;
			records = new ArrayList();
		}

		public string getUser()
		{
			return user;
		}

		public void addSite(record item)
		{
			records.Add(item);
		}

		/// <summary>
		/// The bytes field as a number; a field that is not one counts as 0, as in record.getMB.
		/// </summary>
		private decimal toNumber(string field)
		{
			try
			{
				return Convert.ToDecimal(field);
			}
			catch
			{
				return 0;
			}
		}

		private decimal totalBytes()
		{
			decimal bytes = 0;
			foreach (record item in records)
				bytes += toNumber(item.bytes);
			return bytes;
		}

		/// <summary>
		/// Total downloads in megabytes of 1048576 bytes.
		/// </summary>
		public float getUserDownloads()
		{
			return (float)(totalBytes() / 1048576);
		}

		private decimal elapsedSeconds()
		{
			decimal milliseconds = 0;
			foreach (record item in records)
				milliseconds += toNumber(item.elapsed);
			return milliseconds / 1000;
		}

		/// <summary>
		/// Total time spent downloading, in hours, to three places.
		/// </summary>
		public decimal getUserDownloadTime()
		{
			return Math.Round(elapsedSeconds() / 3600, 3);
		}

		/// <summary>
		/// Kilobytes a second over the time spent downloading, to three places; 0 with no time.
		/// </summary>
		public decimal getUserDownloadRate()
		{
			decimal seconds = elapsedSeconds();
			if (seconds == 0)
				return 0;
			return Math.Round(totalBytes() / 1024 / seconds, 3);
		}

		/// <summary>
		/// Percentage of the records, to three places.
		/// </summary>
		private decimal percentage(int count)
		{
			if (records.Count == 0)
				return 0;
			return Math.Round((decimal)count * 100 / records.Count, 3);
		}

		/// <summary>
		/// Percentage of the records served from the cache: those whose code record.getCode
		/// describes as in the cache, fresh or stale.
		/// </summary>
		public decimal getUserHitRate()
		{
			int hits = 0;
			foreach (record item in records)
			{
				string code = item.getCode();
				if (code != null && code.IndexOf("was in the cache") >= 0)
					hits++;
			}
			return percentage(hits);
		}

		/// <summary>
		/// Percentage of the records whose code is TCP_DENIED.
		/// </summary>
		public decimal getUserDeniedRate()
		{
			int denied = 0;
			foreach (record item in records)
			{
				if (item.codeStatus.Split('/')[0] == "TCP_DENIED")
					denied++;
			}
			return percentage(denied);
		}

		/// <summary>
		/// Percentage of the records that are MSN Messenger traffic: its data type, or its HTTP
		/// gateway.
		/// </summary>
		public decimal getMsnMessengerUsage()
		{
			int msn = 0;
			foreach (record item in records)
			{
				if (item.dataType == "application/x-msn-messenger" || item.calculateName() == "gateway.messenger.hotmail.com")
					msn++;
			}
			return percentage(msn);
		}

		/// <summary>
		/// Each site once: most requested first for "popularity" (ties in order of appearance),
		/// alphabetical for "name".
		/// </summary>
		public string[] getSites()
		{
			ArrayList names = new ArrayList();
			ArrayList counts = new ArrayList();
			foreach (record item in records)
			{
				string name = item.calculateName();
				int index = names.IndexOf(name);
				if (index < 0)
				{
					names.Add(name);
					counts.Add(1);
				}
				else
					counts[index] = (int)counts[index] + 1;
			}
			string[] sites = (string[])names.ToArray(typeof(string));
			if (siteOrder == "name")
			{
				Array.Sort(sites);
			}
			else
			{
				// Each key is unique: the count first, then the order of appearance.
				long[] keys = new long[sites.Length];
				for (int i = 0; i < sites.Length; i++)
					keys[i] = -(long)(int)counts[i] * sites.Length + i;
				Array.Sort(keys, sites);
			}
			return sites;
		}

		/// <summary>
		/// The records of one site, in log order.
		/// </summary>
		public @record[] getItems(string server)
		{
			ArrayList items = new ArrayList();
			foreach (record item in records)
			{
				if (item.calculateName() == server)
					items.Add(item);
			}
			return (record[])items.ToArray(typeof(record));
		}

		private ArrayList badRecords(string path)
		{
			if (bad == null)
			{
				badListdll.badList list = new badListdll.badList(path + "list.txt", path + "unblocked.txt");
				bad = new ArrayList();
				foreach (record item in records)
				{
					if (list.badSite(item.url))
						bad.Add(item);
				}
			}
			return bad;
		}

		/// <summary>
		/// How many of the records the filter lists in path flag.
		/// </summary>
		public int isUserBad(int newSize, string path)
		{
			return badRecords(path).Count;
		}

		/// <summary>
		/// The flagged records under this user's name, or null when there are none.
		/// </summary>
		public badUserSitesdll.badUserSites getBadUsers(string path)
		{
			ArrayList flagged = badRecords(path);
			if (flagged.Count == 0)
				return null;
			badUserSitesdll.badUserSites sites = new badUserSitesdll.badUserSites(user, (record)flagged[0], flagged.Count);
			for (int i = 1; i < flagged.Count; i++)
				sites.addRecord((record)flagged[i]);
			return sites;
		}

		/// <summary>
		/// A record's time as a number to compare: epoch seconds, or ticks for ISA.
		/// </summary>
		private double timeValue(record item, string proxy)
		{
			if (proxy == "ISA w3c extended")
				return Convert.ToDateTime(item.time).Ticks;
			return Convert.ToDouble(item.time);
		}

		/// <summary>
		/// The earliest record, or the latest when last is set.
		/// </summary>
		private @record edge(string proxy, bool last)
		{
			record found = (record)records[0];
			foreach (record item in records)
			{
				double difference = timeValue(item, proxy) - timeValue(found, proxy);
				if (last ? difference > 0 : difference < 0)
					found = item;
			}
			return found;
		}

		public string getFirstDate(string proxy)
		{
			return getFirstDate(false, proxy);
		}

		public string getLastDate(string proxy)
		{
			return getLastDate(false, proxy);
		}

		public string getFirstDate(bool advanced, string proxy)
		{
			return edge(proxy, false).getTime(advanced, proxy, serverOffset);
		}

		public string getLastDate(bool advanced, string proxy)
		{
			return edge(proxy, true).getTime(advanced, proxy, serverOffset);
		}

		/// <summary>
		/// Takes the new offset and forgets the flagged records, so the next call reads the
		/// filter lists again.
		/// </summary>
		public void zeroCache(string serverOffset)
		{
			this.serverOffset = serverOffset;
			bad = null;
		}
	}
}
