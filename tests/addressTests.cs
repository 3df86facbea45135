/*
 * Tests the address side of the program: loading the Squid sample keyed by IP address through an
 * address map, resolved names being used ahead of the map, editing and saving an addressMap, and
 * logCheck detecting a log's format and what it is ordered by. Each test works in a new folder
 * from testData, so map files written by one test never reach another.
 */
using System.IO;
using logCheckdll;
using Project2;
using Xunit;

namespace tests
{
	public class addressTests
	{
		[Fact]
		public void byAddressTheMappedNameStandsForItsAddress()
		{
			string path = testData.folder();
			progOpt opt = testData.options(path, "squid.log", "Squid Native", "IP Address");
			opt.useAddressMapping = true;
			File.WriteAllText(opt.addressMappingFile, "192.0.2.1=Front Desk\n");
			loader loadD = testData.load(opt, path);

			Assert.Equal(2, loadD.numUsers);
			Assert.Equal("Front Desk", ((loguserdll.logUser)loadD.logUsers[0]).getUser());
			Assert.Equal("192.0.2.2", ((loguserdll.logUser)loadD.logUsers[1]).getUser());
			// Figures are looked up by the mapped name, so the name replaces the address as the
			// user's key.
			Assert.Equal(2f, loadD.getUserDownloads("Front Desk"));
		}

		[Fact]
		public void aDnsNameComesBeforeTheMap()
		{
			string path = testData.folder();
			// Only 127.0.0.1, so that no lookup leaves this machine.
			File.WriteAllText(path + "local.log", File.ReadAllLines(testData.log("squid.log"))[0].Replace("192.0.2.1 ", "127.0.0.1 "));
			progOpt opt = testData.options(path, "squid.log", "Squid Native", "IP Address");
			// Replacing the file list means only local.log is read, not the Squid sample the
			// options named.
			opt.file = new[] { path + "local.log" };
			opt.useAddressMapping = true;
			opt.useDNSMapping = true;
			File.WriteAllText(opt.addressMappingFile, "127.0.0.1=Front Desk\n");
			loader loadD = testData.load(opt, path);

			// The expected name comes from the same resolver call, so the test holds whatever this
			// machine calls its loopback address.
			Assert.Equal(System.Net.Dns.GetHostEntry("127.0.0.1").HostName, ((loguserdll.logUser)loadD.logUsers[0]).getUser());
			Assert.NotEqual("Front Desk", ((loguserdll.logUser)loadD.logUsers[0]).getUser());
		}

		[Fact]
		public void mappingsAreRemovedAndSaved()
		{
			string file = testData.folder() + "addressMap.txt";
			File.WriteAllText(file, "192.0.2.1=Front Desk\n192.0.2.2=Library\n");
			logWriterdll.logWriter log = new logWriterdll.logWriter(testData.folder());
			addressMapperdll.addressMap map = new addressMapperdll.addressMap(file, ref log);

			Assert.Equal("Library", map.getMatch("192.0.2.2"));
			// An address with no entry comes back unchanged.
			Assert.Equal("192.0.2.9", map.getMatch("192.0.2.9"));
			// A negative index is refused with false.
			Assert.False(map.removeMapping(-1));
			Assert.True(map.removeMapping(0));
			map.writeFile();
			map = new addressMapperdll.addressMap(file, ref log);
			// getMap gives entries as "address = name" with spaces, while the file holds
			// "address=name"; reloading shows writeFile kept only the entry left after removing
			// index 0.
			Assert.Equal(new object[] { "192.0.2.2 = Library" }, map.getMap().ToArray());
		}

		/// <summary>
		/// All three sample formats carry user names, so each is ordered by User.
		/// </summary>
		[Theory]
		[InlineData("squid.log", "Squid Native")]
		[InlineData("routeros.log", "RouterOS 2.9")]
		[InlineData("isa.log", "ISA w3c extended")]
		public void logCheckTellsEachTypeThatNamesUsers(string log, string type)
		{
			logCheck lc = new logCheck(testData.log(log));
			Assert.Equal(type, lc.getType());
			Assert.Equal("User", lc.getOrder());
		}

		[Fact]
		public void logCheckTellsAnonymousAndUnknownLogs()
		{
			string path = testData.folder();
			File.WriteAllLines(path + "anonymous.log", new[] { File.ReadAllLines(testData.log("squid.log"))[4] });
			Assert.Equal("Squid Native", new logCheck(path + "anonymous.log").getType());
			// The same format read from a single line can be ordered by IP Address, so the order
			// comes from the lines read, not from the format alone.
			Assert.Equal("IP Address", new logCheck(path + "anonymous.log").getOrder());
			File.WriteAllText(path + "notes.txt", "These are not the log lines you are looking for.\n");
			// Text matching no known format gives "Unknown".
			Assert.Equal("Unknown", new logCheck(path + "notes.txt").getType());
		}
	}
}
