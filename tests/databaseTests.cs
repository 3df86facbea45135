/*
 * Sends two records through Database to a live MySQL-type server and back, then checks that
 * DatabaseForm lists the actions it is given. The database steps run in a fixed order, each
 * resting on the one before: open, create, insert, query, delete, drop and close.
 * successfullConnection reads true while the data table exists and false once it has been dropped.
 */
using System;
using System.Data;
using DatabaseAccess;
using recorddll;
using Xunit;

namespace tests
{
	/// <summary>
	/// Database on "MySQL" against the MariaDB that .ci/run starts: DB_HOST (host:port), DB_NAME,
	/// DB_USER and DB_PASSWORD.
	/// </summary>
	public class databaseTests
	{
		[Fact]
		public void recordsMakeTheRoundTripThroughMariaDb()
		{
			logWriterdll.logWriter log = new logWriterdll.logWriter(testData.folder());
			Database db = new Database("MySQL", Environment.GetEnvironmentVariable("DB_HOST"), Environment.GetEnvironmentVariable("DB_NAME"),
				Environment.GetEnvironmentVariable("DB_USER"), Environment.GetEnvironmentVariable("DB_PASSWORD"), ref log);
			// IsOpen is true straight after construction, so the constructor itself opens the
			// connection.
			Assert.True(db.IsOpen());
			// Each record's ToString text is inserted as a row, so its fields must line up with
			// the columns created below.
			record first = new record(1, "1000000000.000", "18000", "192.0.2.1", "TCP_MISS/200", "1048576", "GET", "http://www.example.com/a.html", "alice", "DIRECT/192.0.2.10", "text/html");
			record second = new record(2, "1000000060.000", "9000", "192.0.2.1", "TCP_HIT/200", "524288", "GET", "http://www.example.com/b.png", "alice", "NONE/-", "image/png");

			db.createTable("data", "prikey int, time varchar(32), elapsed varchar(16), remoteHost varchar(64), codeStatus varchar(64), bytes varchar(16), method varchar(16), url varchar(255), user varchar(64), peerstatusPeerhost varchar(64), dataType varchar(64), site varchar(255)");
			db.InsertIntoTable("data", first.ToString());
			db.InsertIntoTable("data", second.ToString());
			// Ordering by prikey makes Rows[1] the second record.
			DataTable rows = db.query("SELECT * FROM data ORDER BY prikey");
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("http://www.example.com/b.png", rows.Rows[1]["url"]);
			Assert.Equal("www.example.com", rows.Rows[0]["site"]);
			Assert.True(db.successfullConnection());

			db.deleteAllRecords("data");
			Assert.Equal(0, db.query("SELECT * FROM data").Rows.Count);
			db.dropTable("data");
			// After dropTable this is false even though the connection is still open, since
			// closeConnection only comes next.
			Assert.False(db.successfullConnection());
			db.closeConnection();
			Assert.False(db.IsOpen());
		}

		[Fact]
		public void theFormListsEveryActionItIsGiven()
		{
			DatabaseForm frm = new DatabaseForm(new[] { "open", "createTable data", "dropTable data" }, 3);
			frm.Show();
			// Three action strings go in, so the list must show exactly three.
			Assert.Equal(3, testData.control<System.Windows.Forms.ListBox>(frm, "lbxActions").Items.Count);
			frm.Close();
		}
	}
}
