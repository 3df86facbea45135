/*
 * Shows a report of users and the filtered sites recorded for each one. setValues must supply the
 * per-user record array, its count, the options and the loader before the form loads, because Load
 * fills the left list with user names from that array. Selecting a name refills the right list
 * with that user's URLs. Double-clicking a name opens a listBadSites dialog for that user.
 * Right-clicking a site opens a menu that can show the record's details, show which filters
 * matched it, or open it in the default browser. Each menu action finds the record by matching the
 * selected name and then the selected site index.
 */
namespace Project2
{
    /// <summary>
    /// Summary description for badUsers.
    /// </summary>
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
	public class badUsers : System.Windows.Forms.Form
	{
        #region declare variables
		private System.Windows.Forms.ListBox lbxBadSites;
        private ContextMenu cmbadSites;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
		private System.Windows.Forms.ListBox lbxBad;
        /// <summary>
        /// These arrays are shared by reference with the caller; numBad is the count of entries in
        /// use.
        /// </summary>
        private badUserSitesdll.badUserSites[] bad;
        private int numBad;
        private progOpt opt;
        private loader loadD;
        #endregion
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
		
		public badUsers()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(badUsers));
            this.lbxBad = new System.Windows.Forms.ListBox();
            this.lbxBadSites = new System.Windows.Forms.ListBox();
            this.cmbadSites = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lbxBad
            // 
            this.lbxBad.HorizontalScrollbar = true;
            this.lbxBad.Location = new System.Drawing.Point(8, 8);
            this.lbxBad.Name = "lbxBad";
            this.lbxBad.Size = new System.Drawing.Size(144, 238);
            this.lbxBad.TabIndex = 0;
            this.lbxBad.SelectedIndexChanged += new System.EventHandler(this.lbxBad_SelectedIndexChanged);
            this.lbxBad.DoubleClick += new System.EventHandler(this.lbxBadClick);
            // 
            // lbxBadSites
            // 
            this.lbxBadSites.AllowDrop = true;
            this.lbxBadSites.HorizontalScrollbar = true;
            this.lbxBadSites.Location = new System.Drawing.Point(160, 8);
            this.lbxBadSites.Name = "lbxBadSites";
            this.lbxBadSites.Size = new System.Drawing.Size(432, 238);
            this.lbxBadSites.TabIndex = 2;
            this.lbxBadSites.DoubleClick += new System.EventHandler(this.menuItem3_Click);
            this.lbxBadSites.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmBadSites_show);
            this.lbxBadSites.SelectedIndexChanged += new System.EventHandler(this.lbxBadSites_SelectedIndexChanged);
            // 
            // cmbadSites
            // 
            this.cmbadSites.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuItem1,
                                                                                       this.menuItem2,
                                                                                       this.menuItem3});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Show Information";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "Reason Listed";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "Go To";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // badUsers
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 253);
            this.Controls.Add(this.lbxBadSites);
            this.Controls.Add(this.lbxBad);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(608, 287);
            this.MinimumSize = new System.Drawing.Size(608, 287);
            this.Name = "badUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filtered Sites Report";
            this.Load += new System.EventHandler(this.badUsers_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void badUsers_Load(object sender, System.EventArgs e)
		{//write badUsers to lbx
            for (int i = 0; i < numBad; i++)
            {
                lbxBad.Items.Add(bad[i].getName());
            }
        }

        private void cmBadSites_show(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // check if second mouse button was pressed 
                if (e.Button == MouseButtons.Right)
                {
                    // show the context menu
                    Point p = new Point(e.X, e.Y);

                    // select appropriate item
                    lbxBadSites.SelectedIndex = lbxBadSites.IndexFromPoint(p);

                    if (lbxBadSites.SelectedIndex != -1)
                    {
                        // The form's own menu is shown at each right-click.
                        cmbadSites.Show(this, PointToClient(Control.MousePosition));
                    }
                }
            }
            catch{}
        }//end cmBadSites_show

		#region cmbadSites item handling

        public delegate void cmEventHandler(object sender, System.Windows.Forms.MouseEventArgs e);

        /// <summary>
        /// Only references are stored, not copies. loadD is read later for its newSize.
        /// </summary>
        public void setValues(badUserSitesdll.badUserSites[] bad2,int numBad, progOpt opt,ref  loader loadD)
		{
            this.numBad = numBad;
            bad = bad2;
            this.opt = opt;
            this.loadD = loadD;
		}

        private void lbxBadClick(object sender, System.EventArgs e)
        {
            // The dialog gets the same shared arrays plus the selected user's name as text.
            listBadSites bLU = new listBadSites();
            bLU.setValues(bad, numBad, opt, Convert.ToString(lbxBad.SelectedItem), loadD);
            bLU.ShowDialog();
        }

		private void lbxBadSites_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
       
		private void lbxBad_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            recorddll.record[] noteR = new recorddll.record[loadD.newSize];

            for (int i = 0; i < numBad; i++)
            {
                if (bad[i].getName() == (Convert.ToString(lbxBad.SelectedItem)))
                {
                    // The array returned by getData replaces the one allocated above, and only its
                    // first w records are listed. If two users share a name, each match clears and
                    // refills the list, so the last one wins.
                    noteR = bad[i].getData(); int w = bad[i].getNumData();
                    lbxBadSites.Items.Clear();
                    for (int j = 0; j < w; j++)
                    {
                        lbxBadSites.Items.Add(noteR[j].url);
                    }
                }
            }
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
            siteInformation sI = new siteInformation();
            for (int i = 0; i < numBad; i++)
            {
                if (bad[i].getName() == (Convert.ToString(lbxBad.SelectedItem)))
                {
                    int w = bad[i].getNumData();
                    // The dialog opens only when the selected site index falls within 0 to w-1.
                    // With no site selected the index is -1, so nothing is shown.
                    for (int j = 0; j < w; j++)
                    {
                        if (lbxBadSites.SelectedIndex == j)
                        {
                            sI.setValues(bad[i].getRecord(j), opt);
                            sI.ShowDialog();
                        }
                    }
                }
            }//end for all Bad
            // The dialog is disposed once, after the loops, whether or not it was shown.
            sI.Dispose();
		}

		/// <summary>
		/// Double-clicking a site in lbxBadSites also runs this handler.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
            for (int i = 0; i < numBad; i++)
            {
                if (bad[i].getName() == (Convert.ToString(lbxBad.SelectedItem)))
                {
                    int w = bad[i].getNumData();
                    for (int j = 0; j < w; j++)
                    {
                        if (lbxBadSites.SelectedIndex == j)
                        {
                            Uri siteUri;
                            if (tryGetWebUri(bad[i].getRecord(j).url, out siteUri))
                            {
                                Process.Start(siteUri.AbsoluteUri);
                            }
                        }
                    }
                }
            }//end for all Bad
		}

        private static bool tryGetWebUri(string url, out Uri uri)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Uri.TryCreate("http://" + url, UriKind.Absolute, out uri);
            }
            return uri != null && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

		/// <summary>
		/// The program's data folder: the fixed folder under the user's application data, with
		/// the trailing separator.
		/// </summary>
		public static string dataPath()
		{
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            path += "\\kraken reports\\";
            return path;
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{//show filters which caused the site to be blocked
            int w;
            string path = dataPath();
            for (int i = 0; i < numBad; i++)
            {
                if (bad[i].getName() == (Convert.ToString(lbxBad.SelectedItem)))
                {
                    w = bad[i].getNumData();
                    for (int j = 0; j < w; j++)
                    {
                        if (lbxBadSites.SelectedIndex == j)
                        {
                            // The list files are read from dataPath(), not from any path set on
                            // alter. A new badList is built for each match, and yBad's text is
                            // shown as is.
                            badListdll.badList l = new badListdll.badList(path + "list.txt", path + "unblocked.txt");
                            MessageBox.Show(l.yBad(bad[i].getRecord(j).url));
                        }
                    }
                }
            }//end for all Bad
		}
    #endregion	//cmbadSites handling
	}
}
