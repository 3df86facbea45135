/*
 * Lets the user edit two in-memory string lists, the filtered expressions and the filter
 * exclusions, and save them back through a badList object. On Load the form builds that badList
 * from two text files under the public path field and copies each list and its count into local
 * arrays. Every edit, delete or add changes an array and its count, then rebuilds the matching
 * list box through loadLists or loadUlists. Close passes both arrays and counts to writeChanges.
 * Cancel closes without saving. The caller must set path before the form loads.
 */
namespace Project2
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Resources;
	public class alter : System.Windows.Forms.Form
	{
		//controls
		private System.Windows.Forms.ListBox lbxList;
		private System.Windows.Forms.ListBox lbxUnblocked;
		private System.Windows.Forms.Label lblBlocked;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdEdit;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdAdd;
		private System.Windows.Forms.Button cmdFind;
		private System.Windows.Forms.Button cmdUEdit;
		private System.Windows.Forms.Button cmdUDelete;
		private System.Windows.Forms.Button cmdUadd;
		private System.Windows.Forms.Button cmdUFind;
		private System.Windows.Forms.TextBox txtEdit;
		private System.Windows.Forms.TextBox txtAdd;
		private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.TextBox txtUAdd;
        private System.Windows.Forms.TextBox txtUFind;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox txtUEdit;
		private System.Windows.Forms.Button cmdCancel;
		//variables
		private System.String[] lists;
		/// <summary>
		/// Count of entries in lists that are in use. Display, find and save all ignore slots at or
		/// beyond it.
		/// </summary>
		private int numList;
		/// <summary>
		/// Upper bound on numList for adds, set at load to 100 more than the loaded count; for
		/// example, 12 loaded entries allow up to 112.
		/// </summary>
		private int maxNumList;
		private System.String[] Ulists;
		private int numUlist;
		private int maxNumUlist;
		private badListdll.badList list;
		public System.String path;
		/// <summary>
		/// Stays false after load and becomes true at the first later rebuild of either list box.
		/// Every add, edit and delete triggers a rebuild, so true means something changed.
		/// </summary>
		public System.Boolean zeroCache;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
		
		public alter()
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
        /// This method initializes all components to the value needed.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(alter));
            this.lbxList = new System.Windows.Forms.ListBox();
            this.lbxUnblocked = new System.Windows.Forms.ListBox();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdFind = new System.Windows.Forms.Button();
            this.cmdUEdit = new System.Windows.Forms.Button();
            this.cmdUDelete = new System.Windows.Forms.Button();
            this.cmdUadd = new System.Windows.Forms.Button();
            this.cmdUFind = new System.Windows.Forms.Button();
            this.txtEdit = new System.Windows.Forms.TextBox();
            this.txtAdd = new System.Windows.Forms.TextBox();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.txtUAdd = new System.Windows.Forms.TextBox();
            this.txtUFind = new System.Windows.Forms.TextBox();
            this.cmdClose = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtUEdit = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbxList
            // 
            this.lbxList.Location = new System.Drawing.Point(16, 40);
            this.lbxList.Name = "lbxList";
            this.lbxList.Size = new System.Drawing.Size(256, 173);
            this.lbxList.TabIndex = 0;
            this.lbxList.SelectedIndexChanged += new System.EventHandler(this.lbxList_SelectedIndexChanged);
            // 
            // lbxUnblocked
            // 
            this.lbxUnblocked.Location = new System.Drawing.Point(16, 248);
            this.lbxUnblocked.Name = "lbxUnblocked";
            this.lbxUnblocked.Size = new System.Drawing.Size(256, 173);
            this.lbxUnblocked.TabIndex = 1;
            this.lbxUnblocked.SelectedIndexChanged += new System.EventHandler(this.lbxUnblocked_SelectedIndexChanged);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Location = new System.Drawing.Point(312, 64);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.TabIndex = 4;
            this.cmdEdit.Text = "&Edit";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Location = new System.Drawing.Point(312, 96);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.TabIndex = 5;
            this.cmdDelete.Text = "&Delete";
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Location = new System.Drawing.Point(312, 128);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.TabIndex = 6;
            this.cmdAdd.Text = "&Add";
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdFind
            // 
            this.cmdFind.Location = new System.Drawing.Point(312, 160);
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.TabIndex = 7;
            this.cmdFind.Text = "&Find";
            this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
            // 
            // cmdUEdit
            // 
            this.cmdUEdit.Location = new System.Drawing.Point(312, 272);
            this.cmdUEdit.Name = "cmdUEdit";
            this.cmdUEdit.TabIndex = 8;
            this.cmdUEdit.Text = "Edit";
            this.cmdUEdit.Click += new System.EventHandler(this.cmdUEdit_Click);
            // 
            // cmdUDelete
            // 
            this.cmdUDelete.Location = new System.Drawing.Point(312, 304);
            this.cmdUDelete.Name = "cmdUDelete";
            this.cmdUDelete.TabIndex = 9;
            this.cmdUDelete.Text = " &Delete";
            this.cmdUDelete.Click += new System.EventHandler(this.cmdUDelete_Click);
            // 
            // cmdUadd
            // 
            this.cmdUadd.Location = new System.Drawing.Point(312, 336);
            this.cmdUadd.Name = "cmdUadd";
            this.cmdUadd.TabIndex = 10;
            this.cmdUadd.Text = " &Add";
            this.cmdUadd.Click += new System.EventHandler(this.cmdUAdd_Click);
            // 
            // cmdUFind
            // 
            this.cmdUFind.Location = new System.Drawing.Point(312, 368);
            this.cmdUFind.Name = "cmdUFind";
            this.cmdUFind.TabIndex = 11;
            this.cmdUFind.Text = " &Find";
            this.cmdUFind.Click += new System.EventHandler(this.cmdUFind_Click);
            // 
            // txtEdit
            // 
            this.txtEdit.Location = new System.Drawing.Point(408, 64);
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Size = new System.Drawing.Size(272, 20);
            this.txtEdit.TabIndex = 12;
            this.txtEdit.Text = "";
            // 
            // txtAdd
            // 
            this.txtAdd.Location = new System.Drawing.Point(408, 128);
            this.txtAdd.Name = "txtAdd";
            this.txtAdd.Size = new System.Drawing.Size(272, 20);
            this.txtAdd.TabIndex = 13;
            this.txtAdd.Text = "";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(408, 160);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(272, 20);
            this.txtFind.TabIndex = 14;
            this.txtFind.Text = "";
            // 
            // txtUAdd
            // 
            this.txtUAdd.Location = new System.Drawing.Point(408, 336);
            this.txtUAdd.Name = "txtUAdd";
            this.txtUAdd.Size = new System.Drawing.Size(272, 20);
            this.txtUAdd.TabIndex = 16;
            this.txtUAdd.Text = "";
            // 
            // txtUFind
            // 
            this.txtUFind.Location = new System.Drawing.Point(408, 368);
            this.txtUFind.Name = "txtUFind";
            this.txtUFind.Size = new System.Drawing.Size(272, 20);
            this.txtUFind.TabIndex = 17;
            this.txtUFind.Text = "";
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(264, 440);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.TabIndex = 18;
            this.cmdClose.Text = "&Close";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(376, 440);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.TabIndex = 19;
            this.cmdCancel.Text = "C&ancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(8, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(688, 200);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filtered Expressions";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtUEdit);
            this.groupBox2.Location = new System.Drawing.Point(8, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(688, 200);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Filter Exclusions";
            // 
            // txtUEdit
            // 
            this.txtUEdit.Location = new System.Drawing.Point(400, 40);
            this.txtUEdit.Name = "txtUEdit";
            this.txtUEdit.Size = new System.Drawing.Size(272, 20);
            this.txtUEdit.TabIndex = 22;
            this.txtUEdit.Text = "";
            // 
            // alter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(712, 477);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.txtUFind);
            this.Controls.Add(this.txtUAdd);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.txtAdd);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.cmdUFind);
            this.Controls.Add(this.cmdUadd);
            this.Controls.Add(this.cmdUDelete);
            this.Controls.Add(this.cmdUEdit);
            this.Controls.Add(this.cmdFind);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.lbxUnblocked);
            this.Controls.Add(this.lbxList);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "alter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Alter Filters";
            this.Load += new System.EventHandler(this.alter_Load);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

		private void alter_Load(object sender, System.EventArgs e)
		{
			// path is joined directly to the file names, so it needs its trailing separator.
			list = new badListdll.badList(this.path + "list.txt",this.path + "unblocked.txt");

			lists = list.listBad();
			numList = list.listNumBad();

			Ulists = list.UlistBad();
			numUlist = list.UlistNumBad();

			maxNumList = numList + 100;
			maxNumUlist =numUlist + 100;
			this.loadLists();
			this.loadUlists();
			// This has to come after both load calls, because each of them sets zeroCache to true.
			zeroCache  =false;
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// writeChanges is not called here, so any edits made in this session are dropped.
			this.Close();
		}
		private void loadLists()
		{
			this.txtEdit.Clear();
			lbxList.Items.Clear();
			for(int i=0;i<numList;i++)
			{
				lbxList.Items.Add(lists[i]);
			}
			if (lbxList.Items.Count >0)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which fills the just-cleared
				// txtEdit with the first entry.
				lbxList.SelectedIndex = 0;
				txtEdit.Enabled = true;
			}
			else
			{
				txtEdit.Enabled = false;

			}
			zeroCache = true;
		}
		private void loadUlists()
		{
			this.txtUEdit.Clear();
			lbxUnblocked.Items.Clear();
			for(int i=0;i<numUlist;i++)
			{
				lbxUnblocked.Items.Add(Ulists[i]);
			}
			if (lbxUnblocked.Items.Count >0)
			{
				lbxUnblocked.SelectedIndex = 0;
				txtUEdit.Enabled = true;
			}
			else
			{
				txtUEdit.Enabled = false;

			}
			zeroCache = true;
		}

		private void lbxList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Convert.ToString gives an empty string when no item is selected.
			txtEdit.Text = Convert.ToString(lbxList.SelectedItem);
		}

		private void lbxUnblocked_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtUEdit.Text = Convert.ToString(lbxUnblocked.SelectedItem);
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			if (lbxList.SelectedIndex < 0)
			{
				return;
			}
			// Moves each later entry down one slot over the selected one. For example, with 3
			// entries and index 0 selected, entries 1 and 2 move to slots 0 and 1 and the count
			// drops to 2.
			for(int i=lbxList.SelectedIndex;i<numList-1;i++)
			{
				lists[i] = lists[i+1];
			}
			numList--;
			this.loadLists();
		}

		private void cmdUDelete_Click(object sender, System.EventArgs e)
		{
			if (lbxUnblocked.SelectedIndex < 0)
			{
				return;
			}
			for(int i=lbxUnblocked.SelectedIndex;i<numUlist-1;i++)
			{
				Ulists[i] = Ulists[i+1];
			}
			numUlist--;
			this.loadUlists();
		}

		private void cmdUAdd_Click(object sender, System.EventArgs e)
		{
			// The non-short-circuit & evaluates both tests. The same prompt also appears when the
			// cap is reached, even if text was entered.
			if(txtUAdd.Text != "" & numUlist < maxNumUlist )
			{
				Ulists[numUlist] = txtUAdd.Text;
				numUlist++;
				txtUAdd.Text = "";
				this.loadUlists();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please Enter a Value","Information");
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(txtAdd.Text != "" & numList < maxNumList )
			{
				lists[numList] = txtAdd.Text;
				txtAdd.Text = "";
				numList++;
				this.loadLists();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please Enter a Value","Information");
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// The counts tell writeChanges how many leading entries of each array are in use.
			list.writeChanges(lists,Ulists,numList,numUlist);
			this.Close();
		}

		private void cmdUEdit_Click(object sender, System.EventArgs e)
		{
			if (lbxUnblocked.SelectedIndex < 0)
			{
				return;
			}
			// Overwrites the selected entry in place. The rebuild afterwards selects the first
			// item again.
			Ulists[lbxUnblocked.SelectedIndex] = txtUEdit.Text;
			txtUEdit.Text = "";
			this.loadUlists();
		}

		private void cmdEdit_Click(object sender, System.EventArgs e)
		{
			if (lbxList.SelectedIndex < 0)
			{
				return;
			}
			lists[lbxList.SelectedIndex] = txtEdit.Text;
			txtEdit.Text = "";
			this.loadLists();
		}

		private void cmdFind_Click(object sender, System.EventArgs e)
		{
			// The loop has no break, so with duplicate entries the last match is selected. If
			// nothing matches, the selection is unchanged. The comparison is exact and
			// case-sensitive.
			for(int i=0;i<numList;i++)
			{
				if(txtFind.Text == lists[i] )
				{
					lbxList.SelectedIndex = i;
				}
			}
		}

		private void cmdUFind_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<numUlist;i++)
			{
				if(txtUFind.Text == Ulists[i])
				{
					lbxUnblocked.SelectedIndex =i;
				}
			}
		}
	}
}
