/*
 * Runs a Windows Forms program that reports on proxy logs. Main makes sure the data folder exists.
 * The window then builds a log writer, the options and a loader that reads the logs, all sharing
 * that folder path. fillUsers fills the user list from the loader. Picking a user fills the site
 * list, and double-clicking a site opens its items. The menus open the options, reports, filter
 * and name-lookup windows. The options and filter dialogs can replace the loader or clear its
 * cache, and later lists and reports then use the new state.
 */
namespace Project2
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// The main window: the users of the loaded logs on the left and the selected user's sites on
	/// the right; its menus open every other form.
	/// </summary>
	public class mainWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuReports;
		private System.Windows.Forms.MenuItem menuUserReport;
		private System.Windows.Forms.MenuItem menuProxyReport;
		private System.Windows.Forms.MenuItem menuFiltered;
		private System.Windows.Forms.MenuItem menuTools;
		private System.Windows.Forms.MenuItem menuAlter;
		private System.Windows.Forms.MenuItem menuResolve;
		private System.Windows.Forms.ListBox lbxUsers;
		private System.Windows.Forms.ListBox lbxSites;

		private string path;
		private logWriterdll.logWriter log;
		private progOpt opt;
		private loader loadD;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Loads the logs that the options saved in path name, then lists their users.
		/// </summary>
		public mainWindow(string path)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.path = path;
			// logWriter and progOpt append file names straight onto path, so path must end with a
			// directory separator.
			log = new logWriterdll.logWriter(path);
			opt = new progOpt(path);
			// The loader is built last because it takes the options and the log writer.
			loadD = new loader(ref opt, path, ref log);
			fillUsers();
		}

		[STAThread]
		static void Main()
		{
			string path = badUsers.dataPath();
			if (!Directory.Exists(path))
			{
				// The folder is created before the window, so the options and log files written
				// into it have somewhere to go.
				Directory.CreateDirectory(path);
			}
			Application.Run(new mainWindow(path));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method initializes all components
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuReports = new System.Windows.Forms.MenuItem();
			this.menuUserReport = new System.Windows.Forms.MenuItem();
			this.menuProxyReport = new System.Windows.Forms.MenuItem();
			this.menuFiltered = new System.Windows.Forms.MenuItem();
			this.menuTools = new System.Windows.Forms.MenuItem();
			this.menuAlter = new System.Windows.Forms.MenuItem();
			this.menuResolve = new System.Windows.Forms.MenuItem();
			this.lbxUsers = new System.Windows.Forms.ListBox();
			this.lbxSites = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuReports,
																					  this.menuTools});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuOptions,
																					 this.menuExit});
			this.menuFile.Text = "&File";
			// 
			// menuOptions
			// 
			this.menuOptions.Index = 0;
			this.menuOptions.Text = "&Options";
			this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
			// 
			// menuExit
			// 
			this.menuExit.Index = 1;
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuReports
			// 
			this.menuReports.Index = 1;
			this.menuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuUserReport,
																						this.menuProxyReport,
																						this.menuFiltered});
			this.menuReports.Text = "&Reports";
			// 
			// menuUserReport
			// 
			this.menuUserReport.Index = 0;
			this.menuUserReport.Text = "&User Report";
			this.menuUserReport.Click += new System.EventHandler(this.menuUserReport_Click);
			// 
			// menuProxyReport
			// 
			this.menuProxyReport.Index = 1;
			this.menuProxyReport.Text = "&Proxy Report";
			this.menuProxyReport.Click += new System.EventHandler(this.menuProxyReport_Click);
			// 
			// menuFiltered
			// 
			this.menuFiltered.Index = 2;
			this.menuFiltered.Text = "&Filtered Sites Report";
			this.menuFiltered.Click += new System.EventHandler(this.menuFiltered_Click);
			// 
			// menuTools
			// 
			this.menuTools.Index = 2;
			this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuAlter,
																					  this.menuResolve});
			this.menuTools.Text = "&Tools";
			// 
			// menuAlter
			// 
			this.menuAlter.Index = 0;
			this.menuAlter.Text = "&Alter Filters";
			this.menuAlter.Click += new System.EventHandler(this.menuAlter_Click);
			// 
			// menuResolve
			// 
			this.menuResolve.Index = 1;
			this.menuResolve.Text = "&Resolve Host Name";
			this.menuResolve.Click += new System.EventHandler(this.menuResolve_Click);
			// 
			// lbxUsers
			// 
			this.lbxUsers.HorizontalScrollbar = true;
			this.lbxUsers.Location = new System.Drawing.Point(8, 8);
			this.lbxUsers.Name = "lbxUsers";
			this.lbxUsers.Size = new System.Drawing.Size(176, 433);
			this.lbxUsers.TabIndex = 0;
			this.lbxUsers.SelectedIndexChanged += new System.EventHandler(this.lbxUsers_SelectedIndexChanged);
			// 
			// lbxSites
			// 
			this.lbxSites.HorizontalScrollbar = true;
			this.lbxSites.Location = new System.Drawing.Point(192, 8);
			this.lbxSites.Name = "lbxSites";
			this.lbxSites.Size = new System.Drawing.Size(432, 433);
			this.lbxSites.TabIndex = 1;
			this.lbxSites.DoubleClick += new System.EventHandler(this.lbxSites_DoubleClick);
			// 
			// mainWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.lbxSites);
			this.Controls.Add(this.lbxUsers);
			this.Menu = this.mainMenu1;
			this.Name = "mainWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Proxy Log Reports";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Lists the loader's users, "-" as "Unknown User": by name when the options say so, else
		/// in order of appearance.
		/// </summary>
		private void fillUsers()
		{
			ArrayList users = new ArrayList();
			for (int i = 0; i < loadD.numUsers; i++)
			{
				// Users are read by index up to numUsers, so they come in the loader's own order.
				string user = ((loguserdll.logUser)loadD.logUsers[i]).getUser();
				if (user == "-")
					user = "Unknown User";
				users.Add(user);
			}
			// Any userOrder other than "name" keeps the loader's order; Sort uses the default
			// string comparison.
			if (opt.userOrder == "name")
				users.Sort();
			lbxUsers.Items.Clear();
			// After a refill no user is selected, so stale sites are cleared as well.
			lbxSites.Items.Clear();
			lbxUsers.Items.AddRange(users.ToArray());
		}

		private void lbxUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lbxSites.Items.Clear();
			// The list's text is passed as it is shown, so "Unknown User" goes to getSites rather
			// than "-". A null result leaves the site list empty.
			string[] sites = loadD.getSites(Convert.ToString(lbxUsers.SelectedItem));
			if (sites != null)
				lbxSites.Items.AddRange(sites);
		}

		private void lbxSites_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click with no site selected does nothing.
			if (lbxSites.SelectedIndex < 0)
				return;
			itemsAccessed items = new itemsAccessed();
			items.setValues(loadD, Convert.ToString(lbxSites.SelectedItem), Convert.ToString(lbxUsers.SelectedItem), opt);
			items.Show();
		}

		/// <summary>
		/// After Ok, a changed log, order or mapping (reset) or offset or site order (zero) loads
		/// the logs again.
		/// </summary>
		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			options frm = new options(ref path, ref log, ref opt, 0);
			frm.ShowDialog();
			// The loader is rebuilt only when the dialog was not cancelled and it set reset or
			// zero. Any other change is kept in opt without reloading.
			if (!frm.cancel && (frm.reset || frm.zero))
			{
				// Windows already opened from the old loader keep their reference to it.
				loadD = new loader(ref opt, path, ref log);
				fillUsers();
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void showReport(string report)
		{
			browserWindow browser = new browserWindow();
			browser.setValues(report);
			browser.Show();
		}

		private void menuUserReport_Click(object sender, System.EventArgs e)
		{
			// The user report needs a selected user.
			if (lbxUsers.SelectedIndex < 0)
				return;
			reportWriter writer = new reportWriter(opt);
			showReport(writer.userReport(loadD, Convert.ToString(lbxUsers.SelectedItem)));
		}

		private void menuProxyReport_Click(object sender, System.EventArgs e)
		{
			reportWriter writer = new reportWriter(opt);
			showReport(writer.proxyReport(ref loadD));
		}

		private void menuFiltered_Click(object sender, System.EventArgs e)
		{
			badUsers filtered = new badUsers();
			// The filtered-sites window gets the loader's flagged users, its global count and the
			// loader itself.
			filtered.setValues(loadD.getBadUsers(), loadD.numBadGlobal, opt, ref loadD);
			filtered.Show();
		}

		/// <summary>
		/// Changed filters make the loader count the filtered sites again.
		/// </summary>
		private void menuAlter_Click(object sender, System.EventArgs e)
		{
			alter filters = new alter();
			filters.path = path;
			filters.ShowDialog();
			// zeroCache runs only when the dialog reports that the filters changed.
			if (filters.zeroCache)
				loadD.zeroCache();
		}

		/// <summary>
		/// Looks up the selected client address on a thread of its own, which shows the name.
		/// </summary>
		private void menuResolve_Click(object sender, System.EventArgs e)
		{
			if (lbxUsers.SelectedIndex < 0)
				return;
			nameService names = new nameService(Convert.ToString(lbxUsers.SelectedItem));
			// The lookup runs off the UI thread so the window does not wait for it. The thread is
			// not a background thread, so the process stays alive until the lookup ends.
			new Thread(new ThreadStart(names.showHostName)).Start();
		}
	}
}
