/*
 * Checks record's time conversion with an hour offset, the wording of code and status, and the
 * size in MB, through a helper whose records differ only in code and status.
 */
using System;
using recorddll;
using Xunit;

namespace tests
{
	public class recordTests
	{
		private static @record squid(string codeStatus)
		{
			// Time 0 is the Unix epoch, and 1572864 bytes is 1.5 MB.
			return new record(0, "0", "1500", "192.0.2.1", codeStatus, "1572864", "GET", "http://www.example.com/", "alice", "DIRECT/192.0.2.10", "text/html");
		}

		[Fact]
		public void aHalfHourOffsetTakesTheSignOfItsHours()
		{
			record item = squid("TCP_MISS/200");
			// "5.5" adds 5 h 30 min; "-3.5" subtracts 3 h 30 min, landing at 20:30 the day before,
			// so the half hour takes the sign of the hours.
			Assert.Equal(Convert.ToString(new DateTime(1970, 1, 1, 5, 30, 0)), item.getTime(false, "Squid Native", "5.5"));
			Assert.Equal(Convert.ToString(new DateTime(1969, 12, 31, 20, 30, 0)), item.getTime(false, "Squid Native", "-3.5"));
			// With true the raw time text is returned, with no offset.
			Assert.Equal("0", item.getTime(true, "Squid Native", "-3.5"));
		}

		[Fact]
		public void codeAndStatusAreGivenInWords()
		{
			Assert.Equal("A valid copy of the requested object was in the cache. OK", squid("TCP_HIT/200").getCodeStatus(false));
			Assert.Equal("TCP_HIT/200", squid("TCP_HIT/200").getCodeStatus(true));
			// An unknown code and status are worded around their own text.
			Assert.Equal("Unidentified code TCP_ODD Unknown Status 299", squid("TCP_ODD/299").getCodeStatus(false));
			// A code with no "/" status part gives null.
			Assert.Null(squid("NONE").getCodeStatus(false));
			Assert.Equal("1.5 MB", squid("TCP_HIT/200").getMB());
		}
	}
}
