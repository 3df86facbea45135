using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using MySQLDriverCS;
using System.Data;
using logWriterdll;


namespace DatabaseAccess
{
	/// <summary>
	///Class to handle Database access
	///Supports Access, SQL Server and MySQL databases
	/// </summary>
	public class Database
	{
		private OleDbConnection dBase;
		private MySQLConnection MDBase;
		logWriter log;
		string dbms;

		public Database(string rdbms, string location, string database,string uid, string password, ref logWriter log)
		{					
			dbms = rdbms;
			this.log=log;				
			
			switch (rdbms)
			{
				case "access":
					string constr="Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + location;
					openConnection(constr);        
					break;
				case "sqlserver":
					openConnection("Provider=SQLOLEDB;Data Source=" + location + ";Initial Catalog=" + database + ";Integrated Security=SSPI;");
					break;
				case "MySQL":
					MySQLConnectionString connectionString = 
					new MySQLConnectionString(location, database, uid, password);
					openConnection(connectionString.AsString);
					break;
				default:
					MessageBox.Show("dbms not supported", "error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					break;
			}

		}

		public void showForm(string[] listbox, int itemCount)
		{
			DatabaseForm frm = new DatabaseForm(listbox,itemCount);
			frm.ShowDialog();
		}
		
		//private methods used for DB access

		//method to open a connection to database
		private void openConnection(string provider)
		{
			try
			{
				
				switch (dbms)
				{
					case "MySQL":
						MDBase=new MySQLConnection(provider);
						MDBase.Open();
						break;
					default:
						dBase = new OleDbConnection(provider);
						dBase.Open();
						break;
				}
			}
			catch (Exception err)
			{
				log.writeLog("Error opening connection to database " + err.Message);
				errordll.error error =new errordll.error(err);
				log.writeLog("Error connecting to Database " + err.Message);
			}

		}	
		
		public void closeConnection()
		{
		switch (dbms)
			{
				case "MySQL":
						if (MDBase.State.ToString()=="Open") MDBase.Close();
						break;
				default:
						if (dBase.State.ToString()=="Open") dBase.Close();
						break;
			}
		}

		public bool IsOpen()
		{
			bool toReturn=false;
			switch (dbms)
			{
				case "MySQL":
						if (MDBase.State.ToString()=="Open") toReturn=true;
						break;
				default:
						if (dBase.State.ToString()=="Open") toReturn=true;
						break;
			}
			return toReturn;

		}

		//methods to access the database.
		// method to perform a sql insert/update/delete type query
		public void sqlNonQuery(string sql)
		{
			try
			{
					switch (dbms)
					{
						case "MySQL":
							MySQLCommand msqlcommand = new MySQLCommand(sql);
							msqlcommand.Connection = MDBase;
							msqlcommand.ExecuteNonQuery();
							break;
						default:
							OleDbCommand sqlcommand = new OleDbCommand(sql);
							sqlcommand.Connection = dBase;
							sqlcommand.ExecuteNonQuery();
							break;
					}
			}
				catch(Exception err)
				{
					log.writeLog("Error executing sql " + err.Message);
					errordll.error error =new errordll.error(err);
					error.writeLog("error.txt");
					// Passed on, so callers such as InsertIntoTable see the failure.
					throw;
				}
			}

		// method to perform a sql select query
		public DataTable query(string sql)
		{
			DataTable dt = new DataTable();
			try
			{
				switch (dbms)
				{
					case "MySQL":
						MySQLDataAdapter da = new MySQLDataAdapter(sql, MDBase);
						da.Fill(dt);
						da.Dispose();
						break;
					default:
						OleDbDataAdapter oleDa = new OleDbDataAdapter(sql, dBase);
						oleDa.Fill(dt);
						oleDa.Dispose();
						break;
				}
			}
			catch (Exception err)
			{
				log.writeLog("Error executing sql " + err.Message);
				errordll.error error =new errordll.error(err);
				error.writeLog("error.txt");
				// Passed on: a failed query is not an empty table.
				throw;
			}
			return(dt);
			
		}

		/// <summary>
		/// Create a new table
		/// </summary>
		/// <param name="name">given name of table - must be unique</param>
		/// <param name="fields">List of fields and data types</param>
		public void createTable(string name, string fields)
		{
			
		sqlNonQuery("create table " + name + "(" +  fields +  ");");
		}

		/// <summary>
		/// Drop a table from the database
		/// </summary>
		/// <param name="name">name of table to drop</param>
		public void dropTable(string name)
		{
		sqlNonQuery("drop table " + name + ";");
		}

		/// <summary>
		/// add a record to a named table				
		///	</summary>
		/// <param name="table">table to change</param>
		/// <param name="fields">comma delimited list of descriptions</param>
		public void InsertIntoTable(string table, string fields)
		{
			try
			{
				sqlNonQuery("INSERT INTO " + table + " VALUES(" +  fields + ");");
			}
			catch (Exception err)
			{
				errordll.error error =new errordll.error(err);
				error.show();
			}
		}

		/// <summary>
		/// deletes all records from the specified table
		/// </summary>
		/// <param name="table">name of table</param>
		public void deleteAllRecords(string table)
		{
			sqlNonQuery("DELETE FROM " + table);
		}

		/// <summary>
		/// test if we can successfully connect to the database
		/// </summary>
		public bool successfullConnection()
		{
			bool success;
			try
			{
				switch (dbms)
				{
					case "MySQL":
						MySQLCommand msqlcommand = new MySQLCommand("SELECT COUNT(*) from data");
						msqlcommand.Connection = MDBase;
						msqlcommand.ExecuteNonQuery();
						break;
					default:
						OleDbCommand sqlcommand = new OleDbCommand("SELECT COUNT(*) from data");
						sqlcommand.Connection = dBase;
						sqlcommand.ExecuteNonQuery();
						break;
				}

				success=true; // if no error reported - return true;
			}
			catch
			{
				success=false;
			}
			return success;
		}

		public string[] getSupportedDB()
		{
		string[] dbms={"MySQL","MS SQL","MS Access (not reccommended)"}; 
		return dbms;
		}
	}
/// <summary>
/// Form listing database actions.
/// </summary>
public class DatabaseForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.ListBox lbxActions;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Button cmdStop;
	private string[] listbox;
	private int itemCount;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public DatabaseForm(string[] listbox, int itemCount)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		this.listbox=listbox;
		this.itemCount=itemCount;

		for (int i=0; i<itemCount;i++)
			{
			lbxActions.Items.Add(listbox[i]);
			}
	}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		private void InitializeComponent()
		{
			this.lbxActions = new System.Windows.Forms.ListBox();
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdStop = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbxActions
			// 
			this.lbxActions.Location = new System.Drawing.Point(8, 8);
			this.lbxActions.Name = "lbxActions";
			this.lbxActions.Size = new System.Drawing.Size(280, 95);
			this.lbxActions.TabIndex = 0;
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(32, 112);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.TabIndex = 1;
			this.cmdClose.Text = "Close";
			// 
			// cmdStop
			// 
			this.cmdStop.Location = new System.Drawing.Point(176, 112);
			this.cmdStop.Name = "cmdStop";
			this.cmdStop.TabIndex = 2;
			this.cmdStop.Text = "Stop";
			// 
			// DatabaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 149);
			this.Controls.Add(this.cmdStop);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lbxActions);
			this.Name = "frmDB";
			this.Text = "Database Access";
			this.Load += new System.EventHandler(this.frmDB_Load);
			this.ResumeLayout(false);

		}

	private void frmDB_Load(object sender, System.EventArgs e)
	{
		cmdClose.Enabled=false;
	}
}

}
