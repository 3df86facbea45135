/*
 * Loads the Squid, RouterOS and ISA samples and checks users, record counts, per-user figures,
 * site order, filter flags, dates with the server offset, and the HTML reports. The helpers
 * flatten loader state: users reads logUsers up to numUsers, and records sums a user's items over
 * each of their sites. Two tests change the filter files or the options after loading and show the
 * cached results change only after zeroCache.
 */
using System;
using System.IO;
using Project2;
using Xunit;

namespace tests
{
	/// <summary>
	/// The loader and its logUsers on the sample logs; every figure is worked out by hand from
	/// the lines in data/.
	/// </summary>
	public class loaderTests
	{
		private static string[] users(loader loadD)
		{
			// Names come in logUsers order.
			string[] names = new string[loadD.numUsers];
			for (int i = 0; i < loadD.numUsers; i++)
				names[i] = ((loguserdll.logUser)loadD.logUsers[i]).getUser();
			return names;
		}

		private static int records(loader loadD, string user)
		{
			int count = 0;
			// Counts go through getSites, so only records grouped under a site are counted.
			foreach (string site in loadD.getSites(user))
				count += loadD.getItems(user, site).Length;
			return count;
		}

		private static string epoch(double seconds)
		{
			// Formatted with Convert.ToString under the current culture, the same form the
			// loader's date strings are compared in.
			return Convert.ToString(new DateTime(1970, 1, 1).AddSeconds(seconds));
		}

		[Fact]
		public void squidByUserGivesEachUsersFigures()
		{
			string path = testData.folder();
			loader loadD = testData.load(testData.options(path, "squid.log", "Squid Native", "User"), path);

			// The user "-" is listed by its raw name but its figures are looked up as "Unknown
			// User".
			Assert.Equal(new[] { "alice", "-" }, users(loadD));
			// newSize counts all five records of the log.
			Assert.Equal(5, loadD.newSize);
			Assert.Equal(4, records(loadD, "alice"));
			Assert.Equal(1, records(loadD, "Unknown User"));
			// 1048576 + 524288 + 0 + 524288 bytes over 18 + 9 + 0 + 9 seconds.
			Assert.Equal(2f, loadD.getUserDownloads("alice"));
			// 36 seconds is 0.01 hours.
			Assert.Equal(0.01m, loadD.getUserDownloadTime("alice"));
			// 2048 KB over 36 seconds is 56.888…, rounded to three places as 56.889.
			Assert.Equal(56.889m, loadD.getUserDownloadRate("alice"));
			// One TCP_HIT, one TCP_DENIED and one messenger request in four.
			Assert.Equal(25m, loadD.getUserHitRate("alice"));
			Assert.Equal(25m, loadD.getUserDeniedRate("alice"));
			// The messenger figure is a percentage of the user's four requests.
			Assert.Equal(25m, loadD.getMsnMessengerUsage("alice"));
			// 1 KB in half a second.
			Assert.Equal(2m, loadD.getUserDownloadRate("Unknown User"));
			Assert.Equal(0m, loadD.getUserHitRate("Unknown User"));
		}

		[Fact]
		public void routerOsLogsSkipTheLeadingPiece()
		{
			string path = testData.folder();
			loader loadD = testData.load(testData.options(path, "routeros.log", "RouterOS 2.9", "User"), path);

			Assert.Equal(new[] { "carol", "dave" }, users(loadD));
			Assert.Equal(2, records(loadD, "carol"));
			Assert.Equal(1, records(loadD, "dave"));
			// 3 KB over carol's two records, given in MB.
			Assert.Equal(3f / 1024, loadD.getUserDownloads("carol"));
			Assert.Equal(100m, loadD.getUserHitRate("dave"));
			// First and last dates span the whole log, 90 seconds apart.
			Assert.Equal(epoch(1000000000), loadD.getFirstDate());
			Assert.Equal(epoch(1000000090), loadD.getLastDate());
		}

		[Fact]
		public void isaLogsReadTheirFieldsByPlace()
		{
			string path = testData.folder();
			loader loadD = testData.load(testData.options(path, "isa.log", "ISA w3c extended", "User"), path);

			Assert.Equal(new[] { "erin", "frank" }, users(loadD));
			Assert.Equal(2, records(loadD, "erin"));
			// Two MB over 3 seconds; one of the two came from the cache.
			Assert.Equal(2f, loadD.getUserDownloads("erin"));
			// 2048 KB over 3 seconds is 682.666…, rounded to 682.667.
			Assert.Equal(682.667m, loadD.getUserDownloadRate("erin"));
			Assert.Equal(50m, loadD.getUserHitRate("erin"));
			Assert.Equal(new[] { "http://www.example.com/a.html" }, Array.ConvertAll(loadD.getItems("erin", "www.example.com"), r => r.url));
			// ISA lines carry a calendar date and time, so they are compared as DateTime text, not
			// epoch seconds.
			Assert.Equal(new DateTime(2006, 9, 8, 10, 0, 0).ToString(), loadD.getFirstDate("erin"));
			Assert.Equal(new DateTime(2006, 9, 8, 11, 0, 0).ToString(), loadD.getLastDate("erin"));
			Assert.Equal(new DateTime(2006, 9, 8, 11, 0, 0).ToString(), loadD.getLastDate());
		}

		[Fact]
		public void sitesComeByPopularityOrByName()
		{
			string path = testData.folder();
			progOpt opt = testData.options(path, "squid.log", "Squid Native", "User");
			loader loadD = testData.load(opt, path);
			Assert.Equal(new[] { "www.example.com", "bad.example.net", "gateway.messenger.hotmail.com" }, loadD.getSites("alice"));
			Assert.Equal(new[] { "http://www.example.com/a.html", "http://www.example.com/b.png" }, Array.ConvertAll(loadD.getItems("alice", "www.example.com"), r => r.url));

			// A new loader on the same options with siteOrder "name" lists the sites
			// alphabetically.
			opt.siteOrder = "name";
			loadD = testData.load(opt, path);
			Assert.Equal(new[] { "bad.example.net", "gateway.messenger.hotmail.com", "www.example.com" }, loadD.getSites("alice"));
		}

		[Fact]
		public void filteredSitesFollowTheListsAfterZeroCache()
		{
			string path = testData.folder();
			testData.filters(path, "*bad.example.net*\n*example.com/b*\n", "*.png\n");
			loader loadD = testData.load(testData.options(path, "squid.log", "Squid Native", "User"), path);

			// b.png matches a filter, but the exclusion cancels it.
			Assert.Equal(1, loadD.isUserBad("alice"));
			Assert.Equal(0, loadD.isUserBad("Unknown User"));
			badUserSitesdll.badUserSites[] bad = loadD.getBadUsers();
			// numBadGlobal counts flagged users, here only alice.
			Assert.Equal(1, loadD.numBadGlobal);
			Assert.Equal("alice", bad[0].getName());
			Assert.Equal("http://bad.example.net/x", bad[0].getRecord(0).url);

			testData.filters(path, "*bad.example.net*\n*gateway*\n", "");
			// Rewriting the filter files leaves the cached count at 1 until zeroCache.
			Assert.Equal(1, loadD.isUserBad("alice"));
			loadD.zeroCache();
			// After zeroCache both bad.example.net and the messenger gateway are flagged, giving
			// 2.
			Assert.Equal(2, loadD.isUserBad("alice"));
			Assert.Equal(2, loadD.getBadUsers()[0].getNumData());
		}

		[Fact]
		public void datesAreTheFirstAndLastRecordsWithTheOffset()
		{
			string path = testData.folder();
			progOpt opt = testData.options(path, "squid.log", "Squid Native", "User");
			loader loadD = testData.load(opt, path);
			Assert.Equal(epoch(1000000000), loadD.getFirstDate("alice"));
			Assert.Equal(epoch(1000000180), loadD.getLastDate("alice"));
			// The overall last date is later than alice's, so it comes from the other user's
			// record.
			Assert.Equal(epoch(1000000240), loadD.getLastDate());

			opt.serverOffset = "2";
			loadD.zeroCache();
			// The loader holds the same progOpt object, so after zeroCache the offset of 2 hours
			// adds 7200 seconds.
			Assert.Equal(epoch(1000000000 + 7200), loadD.getFirstDate());
		}

		[Fact]
		public void reportsHoldTheFigures()
		{
			string path = testData.folder();
			testData.filters(path, "*bad.example.net*\n", "");
			progOpt opt = testData.options(path, "squid.log", "Squid Native", "User");
			opt.checkBad = true;
			loader loadD = testData.load(opt, path);
			reportWriter writer = new reportWriter(opt);

			// userReport returns the path of the written page, read back here.
			string user = File.ReadAllText(writer.userReport(loadD, "alice"));
			Assert.Contains("From " + epoch(1000000000) + " to " + epoch(1000000180), user);
			Assert.Contains("<td>Total Downloads:</td><td>2 MB</td>", user);
			Assert.Contains("<td>Total Time Spent Downloading:</td><td>0.01 Hours</td>", user);
			Assert.Contains("<td>Average Download Rate:</td><td>56.889 KBps</td>", user);
			Assert.Contains("<td>Average Cache Hit Rate:</td><td>25 %</td>", user);
			Assert.Contains("<td>Average Cache Denied Rate:</td><td>25 %</td>", user);
			Assert.Contains("<td>Number of Filtered Sites Visited:</td><td>1</td>", user);
			Assert.Contains("<td>Percentage of MSN Messenger:</td><td>25%</td>", user);

			string proxy = File.ReadAllText(writer.proxyReport(ref loadD));
			Assert.Contains("<strong>Report for alice</strong>", proxy);
			Assert.Contains("<strong>Report for -</strong>", proxy);
			Assert.Contains("Total Number Of Users:</td><td>2</td>", proxy);
			// 12.5 % is the mean of the two users' rates, 25 and 0, not the share over all five
			// records, which would be 20 %.
			Assert.Contains("<td>Average Cache Hit Rate:</td><td>12.5 %</td>", proxy);
			// Line breaks are stripped so the closing tags are checked as adjacent wherever the
			// writer breaks lines.
			Assert.Contains("</table></body></html>", proxy.Replace("\r", "").Replace("\n", ""));
		}
	}
}
