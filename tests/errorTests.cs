/*
 * Checks that loading logs a malformed line while keeping the good one, and that error.writeLog
 * appends one tab-separated line per call.
 */
using System;
using System.IO;
using Xunit;

namespace tests
{
	public class errorTests
	{
		[Fact]
		public void errorsAndMalformedLinesAreLogged()
		{
			string path = testData.folder();
			// The first line stops after four fields, so it is malformed; the second is a full
			// sample line.
			File.WriteAllText(path + "short.log", "1000000000.000 0 192.0.2.1 TCP_MISS/200\n" + File.ReadAllLines(testData.log("squid.log"))[0] + "\n");
			Project2.progOpt opt = new Project2.progOpt(path);
			opt.file = new[] { path + "short.log" };
			Project2.loader loadD = testData.load(opt, path);
			Assert.Equal(1, loadD.newSize);
			// Lines are counted from 0 in this message.
			Assert.Contains("Malfomed record near line 0: 1000000000.000 0 192.0.2.1 TCP_MISS/200", File.ReadAllText(path + "log.txt"));

			errordll.error error = new errordll.error(new InvalidOperationException("no such table"));
			error.writeLog(path + "error.txt");
			error.writeLog(path + "error.txt");
			// Two calls give two lines, so writeLog appends rather than overwrites.
			string[] lines = File.ReadAllLines(path + "error.txt");
			Assert.Equal(2, lines.Length);
			// The message sits in the second tab-separated field, with empty fields around it.
			Assert.Equal("\tno such table\t\t", lines[0]);
		}
	}
}
