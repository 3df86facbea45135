/*
 * Reads web proxy log files into per-user record groups and shows one user's records in two list
 * forms. The loader constructor parses each configured file with the parser that opt.proxy
 * selects. It files each record under a logUser, keyed either by the logged user name or by the
 * client host, and answers per-user questions by scanning that list. The itemsAccessed and
 * listBadSites forms take a loader and related data through setValues, which has to run before the
 * form is shown because their Load handlers read those fields. A double-click on a row opens a
 * siteInformation window for that record. nameService caches reverse DNS results for the loader's
 * host-to-name step.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Project2
{
    /// <summary>
    /// Form that lists the URL of each record one user fetched from one server, in the order the
    /// loader returns them, and opens a detail window for a double-clicked row.
    /// </summary>
    public class itemsAccessed : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbxSiteItems;
        
        /// <summary>
        /// The user name as the caller passed it; "Unknown User" is only turned into "-" at load
        /// time.
        /// </summary>
        private string user1;
        private progOpt opt;
        private loader loadD;
        private string serverName;
        /// <summary>
        /// Records behind the list box rows; row n of lbxSiteItems is siteArray[n], and the
        /// double-click handler relies on that.
        /// </summary>
        private recorddll.record[] siteArray;
        	/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #region constructors
               		
		/// <summary>
		/// Builds the controls only; no data is shown until setValues has supplied a loader and the
		/// Load event fires.
		/// </summary>
		public itemsAccessed()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #endregion
        #region dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose, not from a finalizer; the
			// base call runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(itemsAccessed));
            this.lbxSiteItems = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbxSiteItems
            // 
            this.lbxSiteItems.Location = new System.Drawing.Point(8, 16);
            this.lbxSiteItems.Name = "lbxSiteItems";
            this.lbxSiteItems.Size = new System.Drawing.Size(496, 433);
            this.lbxSiteItems.TabIndex = 0;
            this.lbxSiteItems.DoubleClick += new System.EventHandler(this.lbxSiteItems_DoubleClick);
            // 
            // itemsAccessed
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(512, 461);
            this.Controls.Add(this.lbxSiteItems);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "itemsAccessed";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Items Accessed";
            this.Load += new System.EventHandler(this.itemsAccessed_Load);
            this.ResumeLayout(false);

		}
        #endregion
        #region itemsAccessed_Load
        /// <summary>
        /// Fills the list when the form first loads, reading loadD, user1 and serverName, all of
        /// which setValues must have set first.
        /// </summary>
        private void itemsAccessed_Load(object sender, System.EventArgs e)
		{           
            // Sized to the total record count from the last load, then replaced by the site's
            // records; the list box index is checked against this length before any entry is
            // opened.
            siteArray = new recorddll.record[loadD.newSize];
            string user = user1;
            // Clearing first means a second Load never shows rows twice.
            lbxSiteItems.Items.Clear();
            // The display name "Unknown User" is turned back into "-", the name the loader keeps
            // for entries whose user field holds a dash.
            if (user == "Unknown User")
                user = "-";
            // getItems returns null when no loaded user has this name, so the user passed to
            // setValues must be one the loader holds for the loop below to run.
            siteArray = loadD.getItems(user, serverName);
            // One row per record, in array order, which keeps list index and array index equal.
            for (int i = 0; i < siteArray.Length; i++)
                lbxSiteItems.Items.Add(siteArray[i].url);
		}
        #endregion
        /// <summary>
        /// Stores the references the form works from; nothing is copied, so later changes to the
        /// loader are seen on the next Load. opt is only handed on to siteInformation.
        /// </summary>
        public void setValues(loader loadD, string serverName, string user, progOpt opt) 
        {
            this.loadD = loadD;
            this.serverName = serverName;
            this.user1 = user;
            this.opt = opt;
        }

        /// <summary>
        /// Opens the details of the double-clicked record in a new window.
        /// </summary>
        private void lbxSiteItems_DoubleClick(object sender, System.EventArgs e)
        {
            int index = lbxSiteItems.SelectedIndex;
            // SelectedIndex is -1 when no row is selected, and the upper bound keeps the index
            // inside siteArray. For example, with 4 records a SelectedIndex of 4 or -1 returns
            // without opening anything.
            if (index < 0 || index >= siteArray.Length)
                return;
            // Each double-click creates and shows its own window, so several can be open at once.
            siteInformation siteInfo = new siteInformation();
            siteInfo.setValues(siteArray[lbxSiteItems.SelectedIndex],opt);
            siteInfo.Show();
        }


	}
}
namespace Project2
{
    
    /// <summary>
    /// Form listing the flagged records of one user from a badUserSites array, with a button that
    /// runs the selected URL through the list-matching check.
    /// </summary>
    public class listBadSites : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdMatch;
        private System.Windows.Forms.ListBox lbxBad;
        
        /// <summary>
        /// Array as produced by loader.getBadUsers: filled entries come first, and only the first
        /// numBad are read here.
        /// </summary>
        badUserSitesdll.badUserSites[] bad;
        /// <summary>
        /// Number of leading entries of bad to search; entries past it are never touched.
        /// </summary>
        private int numBad = 0;
        private progOpt opt;
        /// <summary>
        /// Compared as given against getName(); unlike itemsAccessed, no "Unknown User" translation
        /// is done here.
        /// </summary>
        private string user;
        private loader loadD;
        	/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #region constructors
		/// <summary>
		/// Builds the controls only; setValues must run before the form is shown because Load
		/// dereferences bad and loadD.
		/// </summary>
		public listBadSites()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #endregion
        #region dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose; the base call runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion
        #region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(listBadSites));
            this.cmdMatch = new System.Windows.Forms.Button();
            this.lbxBad = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // cmdMatch
            // 
            this.cmdMatch.Location = new System.Drawing.Point(8, 16);
            this.cmdMatch.Name = "cmdMatch";
            this.cmdMatch.Size = new System.Drawing.Size(552, 24);
            this.cmdMatch.TabIndex = 0;
            this.cmdMatch.Text = "Regular Expression Match";
            this.cmdMatch.Click += new System.EventHandler(this.cmdMatch_Click);
            // 
            // lbxBad
            // 
            this.lbxBad.Location = new System.Drawing.Point(8, 48);
            this.lbxBad.Name = "lbxBad";
            this.lbxBad.Size = new System.Drawing.Size(552, 420);
            this.lbxBad.TabIndex = 1;
            this.lbxBad.DoubleClick += new System.EventHandler(this.lbxBad_click);
            // 
            // listBadSites
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(568, 477);
            this.Controls.Add(this.lbxBad);
            this.Controls.Add(this.cmdMatch);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "listBadSites";
            this.Text = "Bad Sites";
            this.Load += new System.EventHandler(this.listBadSites_Load);
            this.ResumeLayout(false);

		}
        #endregion
        #region listBadSites_Load
        /// <summary>
        /// Adds the URL of each record held by every entry whose name equals user. Only the first
        /// getNumData() records of an entry are listed, however long the array from getData() is.
        /// </summary>
        private void listBadSites_Load(object sender, System.EventArgs e)
		{ 
            recorddll.record[] temp = new recorddll.record[loadD.newSize];
            for (int i = 0; i < numBad; i++)
            {
                // Names are compared exactly, so a case difference or the display form of the name
                // finds nothing and leaves the list empty.
                if (bad[i].getName() == user)
                {
                    temp = bad[i].getData();
                    int numData = bad[i].getNumData();
                    for (int j = 0; j < numData; j++)
                    {	
                        lbxBad.Items.Add(temp[j].url);
                    }
                }
            }	
        
        }
        #endregion
        /// <summary>
        /// Stores the array, its used length and the context the handlers need; nothing is copied,
        /// and all five must be set before Show.
        /// </summary>
        public void setValues(badUserSitesdll.badUserSites[] bad, int numBad, progOpt opt, string user, loader loadD) 
        {
            this.numBad = numBad;
            this.bad = bad;
            this.opt = opt;
            this.user = user;
            this.loadD = loadD;
        }

        /// <summary>
        /// Finds the record behind the double-clicked row by walking the matching entry again. For
        /// example, with SelectedIndex 2 and numData 5, the inner loop sets index to 2 and temp[2]
        /// is opened. If the selection is past numData, or nothing is selected (-1), no j matches,
        /// index stays -1 and the handler returns.
        /// </summary>
        private void lbxBad_click(object sender, System.EventArgs e)
        {
            recorddll.record[] temp = new recorddll.record[loadD.newSize];
            int numData = 0;
            int index = -1;
            for (int i = 0; i < numBad; i ++)
            {
                // temp and numData come from the last entry whose name matches, because later
                // matches overwrite them.
                if (bad[i].getName() == user)
                {
                    temp = bad[i].getData();
                    numData = bad[i].getNumData();
                    for (int j = 0; j < numData; j++)
                    {	
                        if (j == lbxBad.SelectedIndex)
                            index = j;
                    }
                }
            }
            if (index < 0)
                return;
            // A separate window is created for each double-click.
            siteInformation siteInfo = new siteInformation();
            siteInfo.setValues(temp[index],opt);
            siteInfo.Show();
        }

        /// <summary>
        /// Checks the selected URL against the lists in list.txt and unblocked.txt and shows the
        /// string yBad returns.
        /// </summary>
        private void cmdMatch_Click(object sender, System.EventArgs e)
        {
            // The file names are appended straight to loadD.path, so that path has to end with a
            // directory separator.
            badListdll.badList newBadList = new badListdll.badList(loadD.path + @"list.txt", loadD.path + @"unblocked.txt");
            // Convert.ToString turns a null selection into an empty string, so with no row
            // selected an empty string is checked.
            MessageBox.Show(newBadList.yBad(Convert.ToString(lbxBad.SelectedItem)));
        }
	}
}

namespace Project2
{
    
    /// <summary>
    /// Holds every parsed log record grouped by user, and answers per-user statistics and record
    /// queries. Each query is a linear scan of logUsers by name; when several entries share a name,
    /// the last one scanned decides the result.
    /// </summary>
    public class loader
    {

        /// <summary>
        /// ArrayList of loguserdll.logUser; numUsers is its count and the bound used by every scan.
        /// Both are rebuilt by loadData.
        /// </summary>
        public System.Collections.ArrayList logUsers;
        public int numUsers = 0;
        public string path;
        public bool reload = false;
        /// <summary>
        /// Number of record numbers handed out in the last load, which is the total of records
        /// stored across all files. The forms size temporary arrays from it, and isUserBad passes
        /// it on.
        /// </summary>
        public int newSize;
        private int aSize;
        /// <summary>
        /// Determiens what type of webproxy server log was used
        /// </summary>
        private string proxy;
        /// <summary>
        /// Count of leading non-null entries in the array last returned by getBadUsers.
        /// </summary>
        public int numBadGlobal;
        private progOpt opt;
        private logWriterdll.logWriter log;
        /// <summary>
        /// True when opt.order is "User": records are then grouped by the logged user field.
        /// Otherwise they are grouped by client host, optionally replaced by a DNS or mapped name.
        /// </summary>
        private bool byUser;
        /// <summary>
        /// Address mapping read from opt.addressMappingFile; rebuilt on each load and consulted
        /// only when opt.useAddressMapping is set.
        /// </summary>
        public addressMapperdll.addressMap map;

        public int currentInd;
        /// <summary>
        /// Copies the settings it needs and loads all log files at once, so the object is ready to
        /// query when construction returns. A failed load is reported in an error dialog by
        /// loadData rather than thrown here.
        /// </summary>
        public loader(ref progOpt opt, string path, ref logWriterdll.logWriter log)
        {
            this.log = log;
            this.opt = opt;
            this.path = path;
            proxy = opt.proxy;
            aSize = opt.aSize;
            if (opt.order == "User")
                byUser = true;
            else
                byUser = false;

            useArray();
        }

        /// <summary>
        /// Writes a log line and runs a full load through loadData.
        /// </summary>
        private bool useArray()
        {
            bool success = true;
            log.writeLog("Using arrays for data store");
            loadData(true);
            return success;
        }
        /// <summary>
        /// Reads each file in opt.file using the parser chosen by opt.proxy and adds each record
        /// to the logUser that owns it. The record counter i runs across all files, so record
        /// numbers stay unique over the whole load.
        /// </summary>
        private bool loadData(bool all)
        {
            bool success = true;
            string line;
            string[] temp;
            int i = 0;
            int k = 0;
            int m = 0;
            int j = 0;
            int userIndex = 0;
            int counter = 0;
            try
            {
                // Per-load state is reset before anything is read, so a repeated load starts from
                // an empty user list.
                currentInd = -1;
                numUsers = 0;
                reload = false;

                i = 0;
                k = 0;
                m = 0;
                j = 0;
                userIndex = 0;

                counter = 0;

                // Works from a copy of the file list, so the loop sees the names as they were when
                // the load started.
                string[] logFiles = new string[opt.file.Length];
                opt.file.CopyTo(logFiles, 0);

                string username = "";
                map = new addressMapperdll.addressMap(opt.addressMappingFile,ref log);
                // A fresh nameService per load, so resolved names are cached only for the length
                // of one load.
                nameService nS = new nameService();
                logUsers = new System.Collections.ArrayList();

                numUsers = 0;
                
                    if (reload == false)
                    {
                        i = 0;  
                        // Each file is logged before the existence check; a missing file is then
                        // skipped without any other message.
                        for (int l = 0; l < logFiles.Length; l++)
                        {
                            log.writeLog("Loading file " + logFiles[l]+ " as "+proxy+".");
                            if (File.Exists(logFiles[l]))
                            {
                                StreamReader sr = new StreamReader(logFiles[l]);

                                // The first line is read before the switch; each parser then loops
                                // until ReadLine returns null.
                                line = sr.ReadLine();
                                
                                // The proxy setting picks the parser. An unknown value shows a
                                // message and closes the reader, so nothing from that file is
                                // stored.
                                switch (proxy)
                                {
                                    case "Squid Native":
                                        // counter counts rejected lines across all files and is
                                        // never reset. Once it reaches 5, this loop and those of
                                        // later files stop reading, and the warning below is
                                        // shown.
                                        while (line != null && counter < 5)
                                        {

                                            k = 0;
                                            try
                                            {
                                                // Splitting on a single space turns runs of spaces
                                                // into empty pieces. Each "for (k++; temp[k] == "";
                                                // k++);" moves to the next non-empty piece. For
                                                // example, "a  b" gives ["a", "", "b"]; starting at
                                                // k = 0, the loop moves k to 1, sees "", and stops
                                                // at k = 2 on "b".
                                                temp = line.Split(' ');
                                                
                                                // Lines of 9 pieces or fewer are rejected. A longer
                                                // line whose padding pushes a read past the end
                                                // throws IndexOutOfRangeException, which the catch
                                                // below reports.
                                                if (temp.Length > 9)
                                                {
                                                    string time = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string elapsed = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string hostname = temp[k];
                                                    // When grouping by host, DNS is tried first if
                                                    // enabled. resolve returns its input when a lookup
                                                    // fails, so the address map is consulted only when
                                                    // DNS left the name unchanged.
                                                    if (byUser == false)
                                                    {
                                                        username = hostname;
                                                        if (opt.useAddressMapping == true)
                                                        {
                                                            if (opt.useDNSMapping == true)
                                                                username = nS.resolve(hostname);
                                                            if (username == hostname)
                                                                username = map.getMatch(hostname);
                                                        }
                                                        // m counts entries with this name, and userIndex
                                                        // ends on the last one found. With no match the loop
                                                        // leaves j equal to numUsers, which is the index the
                                                        // appended entry gets. For example, with 3 users and
                                                        // no match, j is 3, the new entry lands at index 3,
                                                        // and numUsers becomes 4.
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (username == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                                // numUsers is read before it is incremented, so the
                                                                // new logUser receives its own list index.
                                                                logUsers.Add(new loguserdll.logUser(username, numUsers, ref path, true,opt.order,opt.siteOrder,ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }

                                                    for (k++; temp[k] == ""; k++) ;
                                                    string codeStatus = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string bytes = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string method = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string url = temp[k];
                                                    for (k++; temp[k] == ""; k++) ;
                                                    string user = temp[k];
                                                    // The same find-or-append step, keyed by the logged
                                                    // user field. This field is read in both modes and
                                                    // is always stored in the record.
                                                    if (byUser == true)
                                                    {
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (user == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                            logUsers.Add(new loguserdll.logUser(user, numUsers, ref path, true,opt.order,opt.siteOrder,ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }

                                                    
                                                    // Split never yields null, so each of these loops
                                                    // stops at once. Unlike the fields above, an empty
                                                    // piece from a doubled space is taken as the value
                                                    // here.
                                                    for (k++; temp[k] == null; k++) ;
                                                    string peerstatusPeerhost = temp[k];
                                                    for (k++; temp[k] == null; k++) ;
                                                    string dataType = temp[k];
                                                    ((loguserdll.logUser)logUsers[userIndex]).addSite(new recorddll.record(i, time, elapsed, hostname, codeStatus, bytes, method, url, user, peerstatusPeerhost, dataType));
                                                }
                                                else
                                                {
                                                    // The i-- cancels the i++ after the read, so a
                                                    // rejected line uses no record number. For example,
                                                    // if the third line is rejected, the next stored
                                                    // line gets number 2.
                                                    log.writeLog("Malfomed record near line " + i + ": " + line);
                                                    counter++;
                                                    i--;
                                                }



                                            }
                                            catch (Exception x)
                                            {
                                                // Unlike a rejected line, a line that throws shows
                                                // an error dialog, keeps its record number and does
                                                // not count toward the five-line limit.
                                                errordll.error err = new errordll.error(x);
                                                err.show();
                                            }

                                            line = sr.ReadLine();
                                            i++;
                                        }
                                        sr.Close();
                                        break;
                                    // Same field order as the Squid branch, but the first piece of
                                    // each line is passed over and more than 12 pieces are
                                    // required.
                                    case "RouterOS 2.9":
                                        
                                        while (line != null && counter < 5)
                                        {

                                            k = 0;
                                            try
                                            {
                                                temp = line.Split(' ');
                                                
                                                // Lines of 12 pieces or fewer are rejected and
                                                // counted, exactly as in the Squid branch.
                                                if (temp.Length > 12)
                                                {
                                                    // Advances past the first piece before looking for
                                                    // the time.
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string time = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string elapsed = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string hostname = temp[k];
                                                    if (byUser == false)
                                                    {
                                                        username = hostname;
                                                        if (opt.useAddressMapping == true)
                                                        {
                                                            if (opt.useDNSMapping == true)
                                                                username = nS.resolve(hostname);
                                                            if (username == hostname)
                                                                username = map.getMatch(hostname);
                                                        }
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (username == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                            logUsers.Add(new loguserdll.logUser(username, numUsers, ref path, true, opt.order, opt.siteOrder, ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }

                                                    // Lines from here to the user field follow the Squid
                                                    // field order and use the same skipping of empty
                                                    // pieces.
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string codeStatus = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string bytes = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string method = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string url = temp[k];
                                                    k++;
                                                    for (; temp[k] == ""; k++) ;
                                                    string user = temp[k];
                                                    // Same find-or-append step, keyed by the logged user
                                                    // field.
                                                    if (byUser == true)
                                                    {
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (user == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                            logUsers.Add(new loguserdll.logUser(user, numUsers, ref path, true, opt.order, opt.siteOrder, ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }

                                                    // As in the Squid branch, the null tests mean
                                                    // peerstatusPeerhost and dataType are simply the next
                                                    // two pieces.
                                                    k++;
                                                    for (; temp[k] == null; k++) ;
                                                    string peerstatusPeerhost = temp[k];
                                                    k++;
                                                    for (; temp[k] == null; k++) ;
                                                    string dataType = temp[k];
                                                    ((loguserdll.logUser)logUsers[userIndex]).addSite(new recorddll.record(i, time, elapsed, hostname, codeStatus, bytes, method, url, user, peerstatusPeerhost, dataType));
                                                }
                                                else
                                                {
                                                    log.writeLog("Malfomed record near line " + i + ": " + line);
                                                    counter++;
                                                    i--;
                                                }



                                            }
                                            catch
                                            {
                                                // Too few real fields behind the padding: logged,
                                                // and its record number given back, as above.
                                                log.writeLog("Malfomed record near line " + i + ": " + line);
                                                i--;
                                            }

                                            line = sr.ReadLine();
                                            i++;
                                        }
                                        sr.Close();
                                        break;

                                    // Tab-separated lines with exactly 18 fields. Lines starting
                                    // with "#" are skipped wherever they appear, and they use no
                                    // record number.
                                    case "ISA w3c extended":

                                        while (line != null && counter < 5)
                                        {
                                            k = 0;
                                            try
                                            {
                                                // If the file ends while header lines are being
                                                // skipped, line becomes null and StartsWith throws.
                                                // The empty catch below swallows that, and the next
                                                // ReadLine ends the loop.
                                                while (line.StartsWith("#"))
                                                {
                                                    line = sr.ReadLine();
                                                }
                                                temp = line.Split('\t');
                                                
                                                if (temp.Length == 18)
                                                {
                                                    // Field 0 is the client host and field 1 is the
                                                    // user; both are kept in the record whatever the
                                                    // grouping mode.
                                                    string hostname = temp[k];

                                                    if (byUser == false)
                                                    {
                                                        username = hostname;
                                                        if (opt.useAddressMapping == true)
                                                        {
                                                            if (opt.useDNSMapping == true)
                                                                username = nS.resolve(hostname);
                                                            if (username == hostname)
                                                                username = map.getMatch(hostname);
                                                        }
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (username == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                            logUsers.Add(new loguserdll.logUser(username, numUsers,ref path, true,opt.order,opt.siteOrder,ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }
                                                    k++;
                                                    string user = temp[k];
                                                    m = 0;

                                                    // Same find-or-append step, keyed by the user field.
                                                    if (byUser == true)
                                                    {
                                                        m = 0;
                                                        for (j = 0; j < numUsers; j++)
                                                        {
                                                            loguserdll.logUser tempLogUserH = (loguserdll.logUser)logUsers[j];
                                                            if (user == tempLogUserH.getUser())
                                                            {
                                                                m++;
                                                                userIndex = j;
                                                            }
                                                        }
                                                        if (m < 1)
                                                        {
                                                            logUsers.Add(new loguserdll.logUser(user, numUsers,ref path, true,opt.order,opt.siteOrder,ref opt.serverOffset));
                                                            userIndex = j;
                                                            numUsers++;
                                                        }
                                                    }

                                                    // Fields are read by fixed position: time joins
                                                    // fields 3 and 4 with a space, peerstatusPeerhost
                                                    // comes from field 8, elapsed from 10, bytes from 12,
                                                    // method from 14, url from 15 and codeStatus from 16
                                                    // and 17 joined by "/". For example fields 3 and 4 of
                                                    // "a" and "b" give time "a b".
                                                    k++;
                                                    k++;
                                                    string time = temp[k];
                                                    k++;
                                                    time = time + " " + temp[k];
                                                    k++;
                                                    k++;
                                                    k++;
                                                    k++;
                                                    string peerstatusPeerhost = "Not available for ISA server/" + temp[k];
                                                    k++;
                                                    k++;
                                                    string elapsed = temp[k];
                                                    k++;
                                                    k++;
                                                    string bytes = temp[k];
                                                    k++;
                                                    k++;
                                                    string method = temp[k];
                                                    k++;
                                                    string url = temp[k];
                                                    k++;
                                                    string codeStatus = temp[k];
                                                    k++;
                                                    codeStatus = codeStatus + "/" + temp[k];
                                                    string dataType = "Not available for ISA server";

                                                    ((loguserdll.logUser)logUsers[userIndex]).addSite(new recorddll.record(i, time, elapsed, hostname, codeStatus, bytes, method, url,
                                                        user, peerstatusPeerhost, dataType));
                                                }
                                                else
                                                {
                                                    // Here i is decremented before logging, so the
                                                    // number written is one below the number the other
                                                    // branches would log for the same position.
                                                    i--;
                                                    log.writeLog("Malfomed record near line " + i + ": " + line);
                                                    counter++;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            // Reached after a line is stored, rejected, or has its
                                            // exception swallowed. A swallowed line keeps its
                                            // record number and does not raise counter.
                                            line = sr.ReadLine();
                                            i++;
                                        }
                                        sr.Close();
                                        break;
                                    // Any proxy value other than the three names above ends up
                                    // here, once per existing file.
                                    default:
                                        MessageBox.Show("error on file  " + proxy);
                                        sr.Close();
                                        break;
                                }
                            }
                        }
                    }

                    // i now equals the number of records stored over all files, because every
                    // rejected line gave its number back.
                    newSize = i;

                
                    // counter only gets past 4 when it has reached 5, and then this message is
                    // shown once for the whole load.
                    if (counter > 4)
                    {
                        MessageBox.Show("There was an error processing one or more of your log files\nThis may suggest that you need to check the log type on the \"options\" page", "Error on File");
                    }
                
                success = true;
            }
            catch (Exception x)
            {
                // Any error outside the per-line handlers ends the load. Users and records added
                // so far stay in logUsers, and the error is shown and written to a log under path.
                errordll.error err = new errordll.error(x);
                err.show();
                err.writeLog(path);
                success = false;

            }
            return success;
        }
        /// <summary>
        /// gets the total amount of traffic recorded for a user
        /// </summary>
        public float getUserDownloads(string user)
        {
            // Returns 0 when no user has the name; otherwise the last matching entry's total.
            float retVal = 0;

            for (int i = 0; i < numUsers; i++)
            {
                // The "Unknown User" to "-" translation is done inside the loop, but its effect is
                // the same as doing it once before.
                if (user == "Unknown User")
                    user = "-";
                if (user == ((loguserdll.logUser)logUsers[i]).getUser())
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getUserDownloads();
                }
            }

            return retVal;
        }
        /// <summary>
        /// gets the download rate for a user
        /// </summary>
        public decimal getUserDownloadRate(string user)
        {
            // Same lookup as getUserDownloads, returning 0 when no user matches.
            decimal retVal = 0;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (user == ((loguserdll.logUser)logUsers[i]).getUser())
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getUserDownloadRate();
                }
            }

            return retVal;
        }

        /// <summary>
        /// gets the total download time for a user
        /// </summary>
        public decimal getUserDownloadTime(string user)
        {
            // Returns 0 for an unknown name, else the value of the last entry with that name.
            decimal retVal = 0;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getUserDownloadTime();
                }
            }

            return retVal;
        }

        /// <summary>
        /// gets the cache hit rate for a user
        /// </summary>
        public decimal getUserHitRate(string user)
        {
            // Returns 0 for an unknown name; the rate itself comes from the logUser.
            decimal retVal = 0;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getUserHitRate();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the denied rate of the named user from the logUser, or 0 when no entry has the
        /// name.
        /// </summary>
        public decimal getUserDeniedRate(string user)
        {
            decimal retVal = 0;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getUserDeniedRate();
                }
            }

            return retVal;
        }

        /// <summary>
        /// gets the array of users with bad sites
        /// </summary>
        public badUserSitesdll.badUserSites[] getBadUsers()
        {
            
            // Sized for every user, but non-null results are packed to the front and the tail
            // stays null. For example, with 4 users where only users 1 and 3 have flagged sites,
            // entries 0 and 1 are filled, 2 and 3 are null, and numBadGlobal becomes 2.
            badUserSitesdll.badUserSites[] retVal = new badUserSitesdll.badUserSites[numUsers];
            int m = 0;
            for (int i = 0; i < numUsers; i++)
            {
                badUserSitesdll.badUserSites temp = ((loguserdll.logUser)logUsers[i]).getBadUsers(path);
                if (temp != null)
                {
                    retVal[m] = temp;
                    m++;
                }
            }
            numBadGlobal = m;
            return retVal;
        }
        /// <summary>
        /// determines whether a user is flagged as bad
        /// </summary>
        public int isUserBad(string user)
        {
            // 0 for an unknown name; otherwise the logUser's own result, computed with the record
            // total and the data path.
            int retVal = 0;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).isUserBad(newSize,path);
                }
            }
            return retVal;
        }

        public string getFirstDate(string user)
        {
            // Stays null when no entry has the name; otherwise the logUser's first date, converted
            // to a string.
            string retVal = null;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i ++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = Convert.ToString(((loguserdll.logUser)logUsers[i]).getFirstDate(proxy));
                }
            }
            return retVal;
        }

        public string getLastDate(string user)
        {
            // Stays null when no entry has the name; otherwise the logUser's last date, as a
            // string.
            string retVal = null;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = Convert.ToString(((loguserdll.logUser)logUsers[i]).getLastDate(proxy));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Finds the user whose first date is earliest and returns that date. At least one user
        /// must be loaded, because logUsers[0] is read even when the loop does not run.
        /// </summary>
        public string getFirstDate()
        {
            int index = 0;
            for (int i = 0; i < numUsers; i ++)
            {
                // Squid and RouterOS dates are compared as numbers through Convert.ToSingle, and
                // ISA dates are parsed with Convert.ToDateTime. For any other proxy value index
                // stays 0, so the first user's date is returned.
                switch (proxy)
                {
                    case "Squid Native":
                        // The strict comparison keeps the earlier user on a tie. For example, with
                        // first dates 50, 20 and 20, index moves to 1 and stays there.
                        if (Convert.ToSingle(((loguserdll.logUser)logUsers[index]).getFirstDate(true,proxy)) > Convert.ToSingle(((loguserdll.logUser)logUsers[i]).getFirstDate(true,proxy)))
                        {
                            index = i;
                         }
                        break;
                    case "RouterOS 2.9":
                        if (Convert.ToSingle(((loguserdll.logUser)logUsers[index]).getFirstDate(true, proxy)) > Convert.ToSingle(((loguserdll.logUser)logUsers[i]).getFirstDate(true, proxy)))
                        {
                            index = i;
                        }
                        break;
                    case "ISA w3c extended":
                        if (DateTime.Compare(Convert.ToDateTime(((loguserdll.logUser)logUsers[index]).getFirstDate(proxy)), Convert.ToDateTime(((loguserdll.logUser)logUsers[i]).getFirstDate(proxy))) > 0)
                           index = i;
                        break;
                }
            }
            return Convert.ToString(((loguserdll.logUser)logUsers[index]).getFirstDate(proxy));
        }

        /// <summary>
        /// Mirror of getFirstDate(): it keeps the user with the latest last date, ties keep the
        /// earlier one, and at least one user must be loaded.
        /// </summary>
        public string getLastDate()
        {
            int index = 0;
            for (int i = 0; i < numUsers; i ++)
            {
                switch (proxy)
                {
                    case "Squid Native":
                        if (Convert.ToSingle(((loguserdll.logUser)logUsers[index]).getLastDate(true, proxy)) < Convert.ToSingle(((loguserdll.logUser)logUsers[i]).getLastDate(true, proxy)))
                            index = i;
                        break;
                    case "RouterOS 2.9":
                        if (Convert.ToSingle(((loguserdll.logUser)logUsers[index]).getLastDate(true, proxy)) < Convert.ToSingle(((loguserdll.logUser)logUsers[i]).getLastDate(true, proxy)))
                            index = i;
                        break;
                    case "ISA w3c extended":
                        if (DateTime.Compare(Convert.ToDateTime(((loguserdll.logUser)logUsers[index]).getLastDate(proxy)), Convert.ToDateTime(((loguserdll.logUser)logUsers[i]).getLastDate(proxy))) < 0)
                            index = i;
                        break;
                }
            }
            return Convert.ToString(((loguserdll.logUser)logUsers[index]).getLastDate(proxy));
        }

        public string[] getSites(string user)
        {
            // Stays null when no entry has the name; otherwise the last matching user's site list.
            string[] retVal = null;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i ++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getSites();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the last matching user's records for the given server, or null when no entry has
        /// the name. itemsAccessed fills its list from this.
        /// </summary>
        public recorddll.record[] getItems(string user, string server)
        {
            recorddll.record[] retVal = null;
            if (user == "Unknown User")
                user = "-";
            for (int i = 0; i < numUsers; i ++)
            {
                if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                {
                    retVal = ((loguserdll.logUser)logUsers[i]).getItems(server);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Any exception in the scan is swallowed, so the result is 0 or whatever had been read
        /// before the failure.
        /// </summary>
        public decimal getMsnMessengerUsage(string user)
        {
            decimal retVal = 0;
            if (user == "Unknown User")
                user = "-";
            try
            {
                for (int i = 0; i < numUsers; i++)
                {
                    if (((loguserdll.logUser)logUsers[i]).getUser() == user)
                    {
                        retVal = ((loguserdll.logUser)logUsers[i]).getMsnMessengerUsage();
                    }
                }
            }
            catch (Exception) { }
            return retVal;
        }

        /// <summary>
        /// Passes the configured server offset to each user's zeroCache in turn.
        /// </summary>
        public void zeroCache()
        {
            for (int i = 0; i < numUsers; i++)
            {
                ((loguserdll.logUser)logUsers[i]).zeroCache(opt.serverOffset);
            }
        }
     }
}
namespace Project2
{
    using System;
    using Microsoft.Win32;
    using System.Collections;
    using System.Net;

    /// <summary>
    /// Turns addresses into host names through DNS, and keeps each successful answer so repeated
    /// addresses are looked up only once per instance.
    /// </summary>
    public class nameService
    {
        private string hostname;
        private string path;
        /// <summary>
        /// addresses and hostnames are kept in step: the name at index n is the answer for the
        /// address at index n, because both are appended together after a successful lookup.
        /// </summary>
        private ArrayList addresses;
        private ArrayList hostnames;
        
        /// <summary>
        /// Takes the data path from the loader; the lists start empty.
        /// </summary>
        public nameService(ref loader loadD)
        {
            path = loadD.path;
            addresses = new System.Collections.ArrayList();
            hostnames = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Form used by loader.loadData: empty lists and no stored host name.
        /// </summary>
        public nameService()
        {
            addresses = new System.Collections.ArrayList();
            hostnames = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Stores a host name for showHostName; the lookup cache starts empty.
        /// </summary>
        public nameService(string hostname)
        {
            this.hostname = hostname;
            this.addresses = new System.Collections.ArrayList();
            this.hostnames = new System.Collections.ArrayList();

        }


        /// <summary>
        /// Cache hit: returns the stored name. Miss: asks DNS and caches the answer. If the lookup
        /// throws, nothing is cached and the input comes back unchanged, so a failing address is
        /// tried again on every call. For example, resolve("x") with no DNS answer returns "x".
        /// </summary>
        public string resolve(string hostname)
        {
            string retVal = hostname;
            int indexer = 0;
            try
            {
                if (this.addresses.Contains(hostname))
                {
                    // IndexOf gives the first occurrence, which is the only one, since an address
                    // is added only when Contains was false.
                    indexer = this.addresses.IndexOf(hostname);
                    retVal = (string)this.hostnames[indexer];
                }
                else
                {
                    IPHostEntry DNS = Dns.Resolve(hostname);
                    this.hostnames.Add(DNS.HostName);
                    this.addresses.Add(hostname);
                    retVal = DNS.HostName;
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Resolves the stored host name and shows the result in a message box. A failed lookup,
        /// including one with no stored name, shows nothing.
        /// </summary>
        public void showHostName()
        {
            try
            {
                // here we use the DNS object to get the host information
                IPHostEntry DNS = Dns.Resolve(this.hostname);
                // and show the user the result
                System.Windows.Forms.MessageBox.Show("The resolved hostname is: " + DNS.HostName, "Kraken Reports");
            }
            catch
            {
            }
        }
    }
}
