/*
 * Connects to a MySQL or MariaDB server through the Database library and runs one pass of table
 * work on it, printing what it reads back. Each step that finishes adds a line to actions and
 * raises numActions, and showForm gets both at the end, so a run that stops early lists only what
 * was done. args needs four entries, in the order host, database, user, password.
 */
using System;
using System.Data;
using System.IO;
using DatabaseAccess;
using recorddll;

namespace DatabaseExample
{
	/// <summary>
	/// Example of the Database library on MySQL or MariaDB: stores two records in a table named
	/// data, reads them back, then removes them and the table, and lists what it did.
	/// </summary>
	public class example
	{
		/// <summary>
		/// args: host (or host:port), database, user, password.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Eight entries is exactly enough: connect, create, two inserts, read, delete, drop
			// and close; another step here would need a larger array.
			string[] actions = new string[8];
			int numActions = 0;
			// logWriter appends "log.txt" straight onto its folder, and Path.GetTempPath ends with
			// a directory separator, so the log lands inside the temporary folder.
			logWriterdll.logWriter log = new logWriterdll.logWriter(Path.GetTempPath());
			Database db = new Database("MySQL", args[0], args[1], args[2], args[3], ref log);
			// Without an open connection the run prints the state and stops before it touches any
			// table.
			if (!db.IsOpen())
			{
				Console.WriteLine("IsOpen: " + db.IsOpen());
				return;
			}
			actions[numActions++] = "Connected to " + args[1] + " on " + args[0];

			db.createTable("data", "prikey int, time varchar(32), elapsed varchar(16), remoteHost varchar(64), codeStatus varchar(64), bytes varchar(16), method varchar(16), url varchar(255), user varchar(64), peerstatusPeerhost varchar(64), dataType varchar(64), site varchar(255)");
			actions[numActions++] = "Created table data";
			record[] records = {
				new record(1, "1000000000.000", "18000", "192.0.2.1", "TCP_MISS/200", "1048576", "GET", "http://www.example.com/a.html", "alice", "DIRECT/192.0.2.10", "text/html"),
				new record(2, "1000000060.000", "9000", "192.0.2.1", "TCP_HIT/200", "524288", "GET", "http://www.example.com/b.png", "alice", "NONE/-", "image/png") };
			foreach (record item in records)
			{
				db.InsertIntoTable("data", item.ToString());
				actions[numActions++] = "Inserted record " + item.prikey;
			}

			// With both inserts done, this reads 2 rows.
			DataTable rows = db.query("SELECT * FROM data");
			foreach (DataRow row in rows.Rows)
			{
				Console.WriteLine(string.Join(", ", row.ItemArray));
			}
			actions[numActions++] = "Read " + rows.Rows.Count + " records";
			Console.WriteLine("successfullConnection: " + db.successfullConnection());
			Console.WriteLine("IsOpen: " + db.IsOpen());

			// Records are deleted before the table is dropped, and the connection is closed only
			// after both.
			db.deleteAllRecords("data");
			actions[numActions++] = "Deleted all records";
			db.dropTable("data");
			actions[numActions++] = "Dropped table data";
			db.closeConnection();
			actions[numActions++] = "Closed the connection";
			db.showForm(actions, numActions);
		}
	}
}
