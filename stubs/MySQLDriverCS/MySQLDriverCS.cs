// Replacement for the MySQLDriverCS library, which can't be had here: only the members that
// DatabaseAccess.Database calls, each handing on to the MySqlConnector package.
using System;
using System.Data;
using MySqlConnector;

namespace MySQLDriverCS
{
	public class MySQLConnectionString
	{
		private string connectionString;

		/// <summary>
		/// location is the server's host, optionally followed by ":port".
		/// </summary>
		public MySQLConnectionString(string location, string database, string uid, string password)
		{
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
			string[] hostPort = location.Split(':');
			builder.Server = hostPort[0];
			if (hostPort.Length > 1)
				builder.Port = Convert.ToUInt32(hostPort[1]);
			builder.Database = database;
			builder.UserID = uid;
			builder.Password = password;
			connectionString = builder.ConnectionString;
		}

		public string AsString
		{
			get { return connectionString; }
		}
	}

	public class MySQLConnection
	{
		internal MySqlConnection connection;

		public MySQLConnection(string connectionString)
		{
			connection = new MySqlConnection(connectionString);
		}

		public void Open()
		{
			connection.Open();
		}

		public void Close()
		{
			connection.Close();
		}

		public ConnectionState State
		{
			get { return connection.State; }
		}
	}

	public class MySQLCommand
	{
		private MySqlCommand command;
		private MySQLConnection connection;

		public MySQLCommand(string sql)
		{
			command = new MySqlCommand(sql);
		}

		public MySQLConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				command.Connection = value.connection;
			}
		}

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}
	}

	public class MySQLDataAdapter : IDisposable
	{
		private MySqlDataAdapter adapter;

		public MySQLDataAdapter(string sql, MySQLConnection connection)
		{
			adapter = new MySqlDataAdapter(sql, connection.connection);
		}

		public int Fill(DataTable table)
		{
			return adapter.Fill(table);
		}

		public void Dispose()
		{
			adapter.Dispose();
		}
	}
}
