/*
 * A dialog for editing a progOpt settings object. The constructor copies opt's values into the
 * checkboxes, radio buttons, list boxes and the server offset spinner, and loads an addressMap
 * from opt.addressMappingFile. Event handlers keep the proxy and order strings current and raise
 * the public reset and zero flags for the caller to inspect. cmdOk_Click writes every control back
 * into opt, saves opt and the map, and closes. cmdClose_Click only sets cancel and closes. Some
 * handlers, such as the advanced and filtered-site checkboxes, write to opt at once, so those
 * edits land in opt even when the dialog is closed with Close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using logCheckdll;
using logWriterdll;
using addressMapperdll;

namespace Project2
{
	public class options : System.Windows.Forms.Form
	{
		#region variables

		private System.Windows.Forms.Button cmdOk;
		
		private System.Windows.Forms.TabPage tpReportOptions;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox chkShowNumUsers;
		private System.Windows.Forms.CheckBox chkShowDeniedRate;
		private System.Windows.Forms.CheckBox chkShowCacheHit;
		private System.Windows.Forms.CheckBox chkDownloadRate;
		private System.Windows.Forms.CheckBox chkShowTime;
		private System.Windows.Forms.CheckBox chkShowTotalDownloads;
		private System.Windows.Forms.CheckBox chkShowDates;
		private System.Windows.Forms.CheckBox chbxBad;
		private System.Windows.Forms.CheckBox chbxAdvanced;
		private System.Windows.Forms.CheckBox chkShowMSN;
		private System.Windows.Forms.Button cmdRemove;
		private System.Windows.Forms.ListBox lbxFiles;		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cmdOpen;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox groupBxDisplay;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListBox lbxLogType;
		private System.Windows.Forms.Label lblLogType;
		private System.Windows.Forms.ListBox lbxOrder;
		private System.Windows.Forms.Label lblOrder;
		private System.Windows.Forms.RadioButton rbtnSiteOrderPop;
		private System.Windows.Forms.RadioButton rbtnSiteOrderName;
		private System.Windows.Forms.RadioButton rbtnUserOrderApp;
		private System.Windows.Forms.RadioButton rbtnUserOrderName;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ListBox lbxMap;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button cmdAddMapping;
		private System.Windows.Forms.CheckBox chbxUseAddressMapping;

		private System.Windows.Forms.Button cmdRemoveMapping;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown serverOffset;
		private System.Windows.Forms.CheckBox chbxUseDNSMapping;
		private System.Windows.Forms.TabControl tc1;
		private System.Windows.Forms.OpenFileDialog openFile;
		#endregion

		/// <summary>
		/// The settings being edited. Some handlers change it right away, and cmdOk_Click fills in
		/// the rest before saving it with writeFile.
		/// </summary>
		public progOpt opt;
		/// <summary>
		/// Text of the selected log type. lbxLogType_SelectedIndexChanged updates it, and only
		/// cmdOk_Click copies it into opt.proxy.
		/// </summary>
		private string proxy;
		/// <summary>
		/// Text of the selected order entry. lbxOrder_SelectedIndexChanged keeps it current, and
		/// only cmdOk_Click copies it into opt.order.
		/// </summary>
		private string order;
		/// <summary>
		/// Set to true by changes to files, log type, order, mapping or user order. The constructor
		/// is the only place that clears it.
		/// </summary>
		public bool reset;
		/// <summary>
		/// False while the constructor sets chbxBad.Checked, which keeps chbxBad_CheckedChanged
		/// from showing its warning for the loaded value. It becomes true once setup ends.
		/// </summary>
		private bool popup;
/// <summary>
/// Set to true by changes to the server offset, site order or DNS mapping.
/// </summary>
public bool zero;
		private addressMapperdll.addressMap map;
		private string path;
		private logWriterdll.logWriter log;
		/// <summary>
		/// True only after cmdClose_Click. An Ok close leaves it false.
		/// </summary>
		public bool cancel;



		private System.ComponentModel.Container components = null;

		/// <summary>
		/// pageNum picks the tab shown first. Tabs are numbered 0 to 3 in the order they are added
		/// to tc1: Log Files, Report Options, Address Mapping, Time Options.
		/// </summary>
		public options(ref string path, ref logWriterdll.logWriter log, ref progOpt opt, int pageNum)
		{
			InitializeComponent();
// Stays disabled until the user selects a file, because cmdRemove_Click removes the selected
// index.
this.cmdRemove.Enabled = false;
			this.path = path;
			this.log = log;
			this.opt = opt;
			map = new addressMap(opt.addressMappingFile, ref this.log);

			// A file array whose first entry is an empty string counts as "no files", the same as
			// an empty array.
			if(opt.file.Length>0)
			{
				if(!opt.file[0].Equals(""))
				{
					lbxFiles.Items.AddRange(opt.file);
				}
			}			
			
			lbxMap.Items.AddRange(map.getMap().ToArray());
			
			
			
			
				chbxAdvanced.Checked = opt.advancedSiteInformation;
				chbxBad.Checked = opt.checkBad;
				chkShowNumUsers.Checked = opt.showNumUsers;
				chkShowDeniedRate.Checked = opt.showCacheDenied;
				chkShowCacheHit.Checked = opt.showCacheHit;
				chkDownloadRate.Checked = opt.showDownloadRate;
				chkShowTime.Checked = opt.showTime;
				chkShowTotalDownloads.Checked = opt.showTotalDownloads;
				chkShowDates.Checked = opt.showDates;
				chkShowMSN.Checked = opt.showMSN;

				// Setting Checked raises chbxUseAddressMapping_CheckedChanged only if the value
				// changes. The lines below therefore also set the enabled state when it stays
				// false.
				chbxUseAddressMapping.Checked = opt.useAddressMapping;
				chbxUseDNSMapping.Checked = opt.useDNSMapping;
				opt.useAddressMapping = chbxUseAddressMapping.Checked;

				cmdAddMapping.Enabled = chbxUseAddressMapping.Checked;
				chbxUseDNSMapping.Enabled = chbxUseAddressMapping.Checked;
				cmdRemoveMapping.Enabled = chbxUseAddressMapping.Checked;
				lbxMap.Enabled = chbxUseAddressMapping.Checked;


				// The offset is stored as a string, for example "5.5". If it cannot be converted,
				// or falls outside the spinner's range of -24 to 24 (0.5 steps, one decimal
				// place), the spinner is set to 0 and the problem is logged.
				try
				{
					serverOffset.Value = Convert.ToDecimal(opt.serverOffset);
				}
				catch
				{
					serverOffset.Value = 0;
					log.writeLog("serverOffset, unable to convert to decimal");
				}

				// Any unrecognised siteOrder value selects popularity. Any unrecognised userOrder
				// below selects appearance.
				switch (opt.siteOrder)
				{
					case "popularity":
						rbtnSiteOrderPop.Checked = true;
						break;
					case "name":
						rbtnSiteOrderName.Checked = true;
						break;
					default:
						rbtnSiteOrderPop.Checked = true;
						break;
				}

				switch (opt.userOrder)
				{
					case "name":
						rbtnUserOrderName.Checked = true;
						break;
					case "appearance":
						rbtnUserOrderApp.Checked = true;
						break;
					default:
						rbtnUserOrderApp.Checked = true;
						break;
				}

				proxy = opt.proxy;

				order = opt.order;

				// The stored strings must match the list item text exactly, for example "Squid
				// Native", for an entry to be selected.
				try
				{
					lbxLogType.SelectedItem = proxy;
				}
				catch
				{
					
					MessageBox.Show("Invalid Log Type, defaulting to squid native");
					log.writeLog("Invalid Log Type, defaulting to squid native");
				}
				try
				{
					lbxOrder.SelectedItem = order;
				}
				catch
				{
					MessageBox.Show("Invalid Order, defaulting to order by User");
					log.writeLog("Invalid Order, defaulting to order by User");
				}

			tc1.SelectedIndex = 0;
			
			// Setting the controls above can raise their change handlers and set zero and reset.
			// Clearing both here means only edits made afterwards are counted.
			zero = false;
			reset = false;

			cancel = false;

			popup = true;
			tc1.SelectedIndex = pageNum;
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(options));
			this.cmdOk = new System.Windows.Forms.Button();
			this.openFile = new System.Windows.Forms.OpenFileDialog();
			this.tpReportOptions = new System.Windows.Forms.TabPage();
			this.groupBxDisplay = new System.Windows.Forms.GroupBox();
			this.lbxOrder = new System.Windows.Forms.ListBox();
			this.lblOrder = new System.Windows.Forms.Label();
			this.lbxLogType = new System.Windows.Forms.ListBox();
			this.lblLogType = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbtnSiteOrderName = new System.Windows.Forms.RadioButton();
			this.rbtnSiteOrderPop = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbtnUserOrderApp = new System.Windows.Forms.RadioButton();
			this.rbtnUserOrderName = new System.Windows.Forms.RadioButton();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.chkShowNumUsers = new System.Windows.Forms.CheckBox();
			this.chkShowDeniedRate = new System.Windows.Forms.CheckBox();
			this.chkShowCacheHit = new System.Windows.Forms.CheckBox();
			this.chkDownloadRate = new System.Windows.Forms.CheckBox();
			this.chkShowTime = new System.Windows.Forms.CheckBox();
			this.chkShowTotalDownloads = new System.Windows.Forms.CheckBox();
			this.chkShowDates = new System.Windows.Forms.CheckBox();
			this.chbxBad = new System.Windows.Forms.CheckBox();
			this.chbxAdvanced = new System.Windows.Forms.CheckBox();
			this.chkShowMSN = new System.Windows.Forms.CheckBox();
			this.tc1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.cmdRemove = new System.Windows.Forms.Button();
			this.lbxFiles = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdOpen = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chbxUseDNSMapping = new System.Windows.Forms.CheckBox();
			this.chbxUseAddressMapping = new System.Windows.Forms.CheckBox();
			this.cmdRemoveMapping = new System.Windows.Forms.Button();
			this.lbxMap = new System.Windows.Forms.ListBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmdAddMapping = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.serverOffset = new System.Windows.Forms.NumericUpDown();
			this.cmdClose = new System.Windows.Forms.Button();
			this.tpReportOptions.SuspendLayout();
			this.groupBxDisplay.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tc1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.serverOffset)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(144, 416);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(80, 23);
			this.cmdOk.TabIndex = 7;
			this.cmdOk.Text = "&Ok";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			
			this.openFile.DefaultExt = "log";
			// 
			// tpReportOptions
			// 
			this.tpReportOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.groupBxDisplay,
																						   this.groupBox5});
			this.tpReportOptions.Location = new System.Drawing.Point(4, 22);
			this.tpReportOptions.Name = "tpReportOptions";
			this.tpReportOptions.Size = new System.Drawing.Size(480, 358);
			this.tpReportOptions.TabIndex = 6;
			this.tpReportOptions.Text = "Report Options";
			// 
			// groupBxDisplay
			// 
			this.groupBxDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.lbxOrder,
																						 this.lblOrder,
																						 this.lbxLogType,
																						 this.lblLogType,
																						 this.panel1,
																						 this.panel2});
			this.groupBxDisplay.Location = new System.Drawing.Point(20, 192);
			this.groupBxDisplay.Name = "groupBxDisplay";
			this.groupBxDisplay.Size = new System.Drawing.Size(440, 144);
			this.groupBxDisplay.TabIndex = 3;
			this.groupBxDisplay.TabStop = false;
			this.groupBxDisplay.Text = "Display Options";
			// 
			// lbxOrder
			// 
			this.lbxOrder.Items.AddRange(new object[] {
														  "User",
														  "IP Address"});
			this.lbxOrder.Location = new System.Drawing.Point(296, 104);
			this.lbxOrder.Name = "lbxOrder";
			this.lbxOrder.Size = new System.Drawing.Size(120, 30);
			this.lbxOrder.TabIndex = 20;
			this.lbxOrder.SelectedIndexChanged += new System.EventHandler(this.lbxOrder_SelectedIndexChanged);
			// 
			// lblOrder
			// 
			this.lblOrder.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblOrder.Location = new System.Drawing.Point(240, 112);
			this.lblOrder.Name = "lblOrder";
			this.lblOrder.Size = new System.Drawing.Size(56, 16);
			this.lblOrder.TabIndex = 19;
			this.lblOrder.Text = "Order By:";
			// 
			// lbxLogType
			// 
			this.lbxLogType.Items.AddRange(new object[] {
															"Squid Native",
															"ISA w3c extended",
															"RouterOS 2.9"});
			this.lbxLogType.Location = new System.Drawing.Point(88, 104);
			this.lbxLogType.Name = "lbxLogType";
			this.lbxLogType.Size = new System.Drawing.Size(128, 30);
			this.lbxLogType.TabIndex = 18;
			this.lbxLogType.SelectedIndexChanged += new System.EventHandler(this.lbxLogType_SelectedIndexChanged);
			// 
			// lblLogType
			// 
			this.lblLogType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblLogType.Location = new System.Drawing.Point(32, 112);
			this.lblLogType.Name = "lblLogType";
			this.lblLogType.Size = new System.Drawing.Size(56, 16);
			this.lblLogType.TabIndex = 17;
			this.lblLogType.Text = "Log Type:";
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.rbtnSiteOrderName,
																				 this.rbtnSiteOrderPop});
			this.panel1.Location = new System.Drawing.Point(24, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(192, 72);
			this.panel1.TabIndex = 4;
			// 
			// rbtnSiteOrderName
			// 
			this.rbtnSiteOrderName.Location = new System.Drawing.Point(8, 40);
			this.rbtnSiteOrderName.Name = "rbtnSiteOrderName";
			this.rbtnSiteOrderName.Size = new System.Drawing.Size(176, 24);
			this.rbtnSiteOrderName.TabIndex = 1;
			this.rbtnSiteOrderName.Text = "Order web sites by name";
			this.rbtnSiteOrderName.CheckedChanged += new System.EventHandler(this.rbtnSiteOrderPop_CheckedChanged);
			// 
			// rbtnSiteOrderPop
			// 
			this.rbtnSiteOrderPop.Location = new System.Drawing.Point(8, 16);
			this.rbtnSiteOrderPop.Name = "rbtnSiteOrderPop";
			this.rbtnSiteOrderPop.Size = new System.Drawing.Size(176, 24);
			this.rbtnSiteOrderPop.TabIndex = 0;
			this.rbtnSiteOrderPop.Text = "Order web sites by popularity";
			this.rbtnSiteOrderPop.CheckedChanged += new System.EventHandler(this.rbtnSiteOrderPop_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.rbtnUserOrderApp,
																				 this.rbtnUserOrderName});
			this.panel2.Location = new System.Drawing.Point(224, 16);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 72);
			this.panel2.TabIndex = 5;
			// 
			// rbtnUserOrderApp
			// 
			this.rbtnUserOrderApp.Location = new System.Drawing.Point(16, 40);
			this.rbtnUserOrderApp.Name = "rbtnUserOrderApp";
			this.rbtnUserOrderApp.Size = new System.Drawing.Size(176, 24);
			this.rbtnUserOrderApp.TabIndex = 1;
			this.rbtnUserOrderApp.Text = "Order users by appearance";
			// 
			// rbtnUserOrderName
			// 
			this.rbtnUserOrderName.Location = new System.Drawing.Point(16, 16);
			this.rbtnUserOrderName.Name = "rbtnUserOrderName";
			this.rbtnUserOrderName.Size = new System.Drawing.Size(176, 24);
			this.rbtnUserOrderName.TabIndex = 0;
			this.rbtnUserOrderName.Text = "Order users by name ";
			this.rbtnUserOrderName.CheckedChanged += new System.EventHandler(this.rbtnUserOrderName_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chkShowNumUsers,
																					this.chkShowDeniedRate,
																					this.chkShowCacheHit,
																					this.chkDownloadRate,
																					this.chkShowTime,
																					this.chkShowTotalDownloads,
																					this.chkShowDates,
																					this.chbxBad,
																					this.chbxAdvanced,
																					this.chkShowMSN});
			this.groupBox5.Location = new System.Drawing.Point(20, 23);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(440, 161);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Reports";
			// 
			// chkShowNumUsers
			// 
			this.chkShowNumUsers.Location = new System.Drawing.Point(240, 104);
			this.chkShowNumUsers.Name = "chkShowNumUsers";
			this.chkShowNumUsers.Size = new System.Drawing.Size(184, 24);
			this.chkShowNumUsers.TabIndex = 6;
			this.chkShowNumUsers.Text = "Display Total Number of Users";
			// 
			// chkShowDeniedRate
			// 
			this.chkShowDeniedRate.Location = new System.Drawing.Point(240, 56);
			this.chkShowDeniedRate.Name = "chkShowDeniedRate";
			this.chkShowDeniedRate.Size = new System.Drawing.Size(184, 24);
			this.chkShowDeniedRate.TabIndex = 5;
			this.chkShowDeniedRate.Text = "Display Denied Rate";
			// 
			// chkShowCacheHit
			// 
			this.chkShowCacheHit.Location = new System.Drawing.Point(240, 32);
			this.chkShowCacheHit.Name = "chkShowCacheHit";
			this.chkShowCacheHit.Size = new System.Drawing.Size(184, 24);
			this.chkShowCacheHit.TabIndex = 4;
			this.chkShowCacheHit.Text = "Display Cache / Hit Rate";
			// 
			// chkDownloadRate
			// 
			this.chkDownloadRate.Location = new System.Drawing.Point(32, 104);
			this.chkDownloadRate.Name = "chkDownloadRate";
			this.chkDownloadRate.Size = new System.Drawing.Size(208, 24);
			this.chkDownloadRate.TabIndex = 3;
			this.chkDownloadRate.Text = "Display Download Rate";
			// 
			// chkShowTime
			// 
			this.chkShowTime.Location = new System.Drawing.Point(32, 80);
			this.chkShowTime.Name = "chkShowTime";
			this.chkShowTime.Size = new System.Drawing.Size(208, 24);
			this.chkShowTime.TabIndex = 2;
			this.chkShowTime.Text = "Display Time spent downloading";
			// 
			// chkShowTotalDownloads
			// 
			this.chkShowTotalDownloads.Location = new System.Drawing.Point(32, 56);
			this.chkShowTotalDownloads.Name = "chkShowTotalDownloads";
			this.chkShowTotalDownloads.Size = new System.Drawing.Size(208, 24);
			this.chkShowTotalDownloads.TabIndex = 1;
			this.chkShowTotalDownloads.Text = "Display Total Downloads";
			// 
			// chkShowDates
			// 
			this.chkShowDates.Location = new System.Drawing.Point(32, 32);
			this.chkShowDates.Name = "chkShowDates";
			this.chkShowDates.Size = new System.Drawing.Size(208, 24);
			this.chkShowDates.TabIndex = 0;
			this.chkShowDates.Text = "Display Dates";
			// 
			// chbxBad
			// 
			this.chbxBad.Location = new System.Drawing.Point(32, 128);
			this.chbxBad.Name = "chbxBad";
			this.chbxBad.Size = new System.Drawing.Size(200, 24);
			this.chbxBad.TabIndex = 8;
			this.chbxBad.Text = "Check Data For Filtered Sites";
			this.chbxBad.CheckedChanged += new System.EventHandler(this.chbxBad_CheckedChanged);
			// 
			// chbxAdvanced
			// 
			this.chbxAdvanced.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chbxAdvanced.Location = new System.Drawing.Point(240, 128);
			this.chbxAdvanced.Name = "chbxAdvanced";
			this.chbxAdvanced.Size = new System.Drawing.Size(184, 24);
			this.chbxAdvanced.TabIndex = 7;
			this.chbxAdvanced.Text = "Display Advanced Information";
			this.chbxAdvanced.CheckedChanged += new System.EventHandler(this.chbxAdvanced_CheckedChanged);
			// 
			// chkShowMSN
			// 
			this.chkShowMSN.Location = new System.Drawing.Point(240, 80);
			this.chkShowMSN.Name = "chkShowMSN";
			this.chkShowMSN.Size = new System.Drawing.Size(184, 24);
			this.chkShowMSN.TabIndex = 9;
			this.chkShowMSN.Text = "Show MSN Messenger Usage ";
			// 
			// tc1
			// 
			this.tc1.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.tabPage1,
																			  this.tpReportOptions,
																			  this.tabPage2,
																			  this.tabPage3});
			this.tc1.ItemSize = new System.Drawing.Size(49, 18);
			this.tc1.Location = new System.Drawing.Point(8, 16);
			this.tc1.Multiline = true;
			this.tc1.Name = "tc1";
			this.tc1.SelectedIndex = 0;
			this.tc1.Size = new System.Drawing.Size(488, 384);
			this.tc1.TabIndex = 26;
			this.tc1.Tag = "";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.cmdRemove,
																				   this.lbxFiles,
																				   this.groupBox1});
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(480, 358);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Log Files";
			// 
			// cmdRemove
			// 
			this.cmdRemove.Location = new System.Drawing.Point(248, 208);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.Size = new System.Drawing.Size(80, 23);
			this.cmdRemove.TabIndex = 18;
			this.cmdRemove.Text = "&Remove";
			this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
			// 
			// lbxFiles
			// 
			this.lbxFiles.HorizontalScrollbar = true;
			this.lbxFiles.Location = new System.Drawing.Point(48, 56);
			this.lbxFiles.Name = "lbxFiles";
			this.lbxFiles.Size = new System.Drawing.Size(392, 147);
			this.lbxFiles.TabIndex = 17;
			this.lbxFiles.SelectedIndexChanged += new System.EventHandler(this.lbxFiles_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.cmdOpen});
			this.groupBox1.Location = new System.Drawing.Point(24, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 224);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Please Select Log Files to analyze ";
			// 
			// cmdOpen
			// 
			this.cmdOpen.Location = new System.Drawing.Point(112, 184);
			this.cmdOpen.Name = "cmdOpen";
			this.cmdOpen.Size = new System.Drawing.Size(80, 23);
			this.cmdOpen.TabIndex = 6;
			this.cmdOpen.Text = "&Add";
			this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.chbxUseDNSMapping,
																				   this.chbxUseAddressMapping,
																				   this.cmdRemoveMapping,
																				   this.lbxMap,
																				   this.groupBox2});
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(480, 358);
			this.tabPage2.TabIndex = 7;
			this.tabPage2.Text = "Address Mapping";
			// 
			// chbxUseDNSMapping
			// 
			this.chbxUseDNSMapping.Location = new System.Drawing.Point(48, 32);
			this.chbxUseDNSMapping.Name = "chbxUseDNSMapping";
			this.chbxUseDNSMapping.Size = new System.Drawing.Size(176, 24);
			this.chbxUseDNSMapping.TabIndex = 25;
			this.chbxUseDNSMapping.Text = "Enable DNS Mapping";
			this.chbxUseDNSMapping.CheckedChanged += new System.EventHandler(this.chbxUseDNSMapping_CheckedChanged);
			// 
			// chbxUseAddressMapping
			// 
			this.chbxUseAddressMapping.Location = new System.Drawing.Point(24, 8);
			this.chbxUseAddressMapping.Name = "chbxUseAddressMapping";
			this.chbxUseAddressMapping.Size = new System.Drawing.Size(152, 24);
			this.chbxUseAddressMapping.TabIndex = 24;
			this.chbxUseAddressMapping.Text = "Enable Address Mapping";
			this.chbxUseAddressMapping.CheckedChanged += new System.EventHandler(this.chbxUseAddressMapping_CheckedChanged);
			// 
			// cmdRemoveMapping
			// 
			this.cmdRemoveMapping.Location = new System.Drawing.Point(244, 248);
			this.cmdRemoveMapping.Name = "cmdRemoveMapping";
			this.cmdRemoveMapping.Size = new System.Drawing.Size(80, 23);
			this.cmdRemoveMapping.TabIndex = 22;
			this.cmdRemoveMapping.Text = "&Remove";
			this.cmdRemoveMapping.Click += new System.EventHandler(this.cmdRemoveMapping_Click);
			// 
			// lbxMap
			// 
			this.lbxMap.HorizontalScrollbar = true;
			this.lbxMap.Location = new System.Drawing.Point(44, 96);
			this.lbxMap.Name = "lbxMap";
			this.lbxMap.Size = new System.Drawing.Size(392, 147);
			this.lbxMap.TabIndex = 21;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cmdAddMapping});
			this.groupBox2.Location = new System.Drawing.Point(20, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 224);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Address Mapping Options";
			// 
			// cmdAddMapping
			// 
			this.cmdAddMapping.Location = new System.Drawing.Point(112, 192);
			this.cmdAddMapping.Name = "cmdAddMapping";
			this.cmdAddMapping.Size = new System.Drawing.Size(80, 23);
			this.cmdAddMapping.TabIndex = 6;
			this.cmdAddMapping.Text = "&Add";
			this.cmdAddMapping.Click += new System.EventHandler(this.cmdAddMapping_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.groupBox3});
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(480, 358);
			this.tabPage3.TabIndex = 8;
			this.tabPage3.Text = "Time Options";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label1,
																					this.serverOffset});
			this.groupBox3.Location = new System.Drawing.Point(20, 24);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(440, 224);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Time Options";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Server Offset";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// serverOffset
			// 
			this.serverOffset.DecimalPlaces = 1;
			this.serverOffset.Increment = new System.Decimal(new int[] {
																		   5,
																		   0,
																		   0,
																		   65536});
			this.serverOffset.Location = new System.Drawing.Point(120, 24);
			this.serverOffset.Maximum = new System.Decimal(new int[] {
																		 24,
																		 0,
																		 0,
																		 0});
			this.serverOffset.Minimum = new System.Decimal(new int[] {
																		 24,
																		 0,
																		 0,
																		 -2147483648});
			this.serverOffset.Name = "serverOffset";
			this.serverOffset.Size = new System.Drawing.Size(48, 20);
			this.serverOffset.TabIndex = 0;
			this.serverOffset.ValueChanged += new System.EventHandler(this.serverOffset_ValueChanged);
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(256, 416);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(80, 23);
			this.cmdClose.TabIndex = 8;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// options
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 453);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tc1,
																		  this.cmdClose,
																		  this.cmdOk});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "options";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.tpReportOptions.ResumeLayout(false);
			this.groupBxDisplay.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tc1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.serverOffset)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			cancel = true;
			Close();
		}

		/// <summary>
		/// If neither radio button in a pair is checked, the stored siteOrder or userOrder is left
		/// as it was.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			opt.advancedSiteInformation = chbxAdvanced.Checked;
			opt.checkBad = chbxBad.Checked;
			opt.proxy = proxy;
			opt.order = order;
			opt.showDates = this.chkShowDates.Checked;
			opt.showTotalDownloads = this.chkShowTotalDownloads.Checked;
			opt.showTime = this.chkShowTime.Checked;
			opt.showDownloadRate = this.chkDownloadRate.Checked;
			opt.showCacheHit = this.chkShowCacheHit.Checked;
			opt.showCacheDenied = chkShowDeniedRate.Checked;
			opt.showNumUsers = chkShowNumUsers.Checked;
			opt.showMSN = chkShowMSN.Checked;

			if(rbtnSiteOrderPop.Checked)
			{
				opt.siteOrder = "popularity";
			}
			
			if(rbtnSiteOrderName.Checked)
			{
				opt.siteOrder = "name";
			}
			
			if(rbtnUserOrderName.Checked)
			{
				opt.userOrder = "name";
			}

			if(rbtnUserOrderApp.Checked)
			{
				opt.userOrder = "appearance";
			}
			

			opt.useAddressMapping = chbxUseAddressMapping.Checked;
			opt.useDNSMapping = chbxUseDNSMapping.Checked;

			// Saves the decimal's text form, for example 5.5 becomes "5.5". The constructor
			// converts it back.
			opt.serverOffset = serverOffset.Value.ToString();

			opt.file = new string[lbxFiles.Items.Count];
			if(lbxFiles.Items.Count >-1)
			{
				for(int i=0; i<lbxFiles.Items.Count; i++)
				{
					// Each file name is read by selecting its row in turn, which also raises
					// lbxFiles_SelectedIndexChanged.
					lbxFiles.SelectedIndex = i;
					opt.file[i] = lbxFiles.SelectedItem.ToString();
				}
			}
			else
			{
				opt.file = new string[0];
			}
			// opt and the address map are both saved before the dialog closes. Closing with Close
			// saves neither file.
			opt.writeFile();
			map.writeFile();
			Close();
			
		}

		private void chbxAdvanced_CheckedChanged(object sender, System.EventArgs e)
		{
			opt.advancedSiteInformation = chbxAdvanced.Checked;
		}

		/// <summary>
		/// Copies the chosen log to path + "temp\\lc.log", replacing any earlier copy, and has
		/// logCheck inspect that copy. path is joined without a separator, so it must already end
		/// with one.
		/// </summary>
		private void cmdOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A cancelled dialog keeps the last file name, so only Ok adds a file.
				if(openFile.ShowDialog() == DialogResult.OK && !openFile.FileName.Equals(""))
				{
					if(!Directory.Exists(path + "temp"))
					{
						Directory.CreateDirectory(path + "temp");
					}
					if(File.Exists(path +"temp\\lc.log"))
					{
						File.Delete(path +"temp\\lc.log");
					}
					File.Copy(openFile.FileName, path + "temp\\lc.log");      
					logCheck lc = new logCheck(path + "temp\\lc.log");
					// An "Unknown" type leaves the log type and order selections as they were, but
					// the file is still added.
					if(lc.getType().Equals("Unknown"))
					{
						MessageBox.Show("The Type of file cannot be determined!\nYou can select the type of file manually on the Report Options tab\nAlthough This may not Work. Please contact us with a sample of this log at\nsupport@logreports.example and we will attempt to fix this as soon as possible.\nBest Regards\nThe Support Team");
					}
					else
					{
					// Setting these selections raises their SelectedIndexChanged handlers, which
					// update proxy, order and reset.
					lbxLogType.SelectedItem = lc.getType();
					lbxOrder.SelectedItem = lc.getOrder();
					}

					lbxFiles.Items.Add(openFile.FileName);
					reset = true;
				}	
				
		}
			catch(Exception x)
			{
				MessageBox.Show(x.Message);
				log.writeLog(x.Message);
				log.writeLog(x.StackTrace);
				log.writeLog(x.Source);
			}
		}

		/// <summary>
		/// After a successful add, the list is rebuilt from map.getMap so it matches the map's
		/// order. Any exception is ignored.
		/// </summary>
		private void cmdAddMapping_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(map.addMapping())
				{
					lbxMap.Items.Clear();
					lbxMap.Items.AddRange(map.getMap().ToArray());
					reset = true;
				}
			}
			catch{}
		}

		private void cmdRemoveMapping_Click(object sender, System.EventArgs e)
		{
			try
			{
			// When nothing is selected, SelectedIndex is -1, and that value is passed on to
			// removeMapping unchanged.
			if(map.removeMapping(lbxMap.SelectedIndex))
			{
				lbxMap.Items.Clear();
				lbxMap.Items.AddRange(map.getMap().ToArray());
				reset = true;
			}
			}
			catch{}
		}

		/// <summary>
		/// The mapping controls are enabled only while address mapping is on, matching the setup in
		/// the constructor.
		/// </summary>
		private void chbxUseAddressMapping_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdAddMapping.Enabled = chbxUseAddressMapping.Checked;
			cmdRemoveMapping.Enabled = chbxUseAddressMapping.Checked;
			chbxUseDNSMapping.Enabled = chbxUseAddressMapping.Checked;
			lbxMap.Enabled = chbxUseAddressMapping.Checked;
			reset = true;		
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.logreports.example/index.php?subPage=faqTechnical");
		}

		/// <summary>
		/// Any selection change enables Remove, including the selections that cmdOk_Click makes
		/// while it reads each row.
		/// </summary>
		private void lbxFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cmdRemove.Enabled = true;
		}

		private void serverOffset_ValueChanged(object sender, System.EventArgs e)
		{
			zero = true;
		}

		/// <summary>
		/// Both site-order radio buttons use this handler, so switching between them raises it
		/// twice: once for the button being cleared and once for the button being checked.
		/// </summary>
		private void rbtnSiteOrderPop_CheckedChanged(object sender, System.EventArgs e)
		{
			zero = true;
		}

		private void rbtnUserOrderName_CheckedChanged(object sender, System.EventArgs e)
		{
			reset = true;
		}

		private void lbxOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			order = lbxOrder.SelectedItem.ToString();
			reset = true;
		}

		private void lbxLogType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			proxy = lbxLogType.SelectedItem.ToString();
			reset = true;
		}

		private void txtFile_TextChanged(object sender, System.EventArgs e)
		{
			reset = true;
		}

		private void chbxBad_CheckedChanged(object sender, System.EventArgs e)
		{
			// The warning appears only for user changes made after construction, when popup is
			// true.
			if(chbxBad.Checked && popup)
			{
				MessageBox.Show("This will cause the program to significantly slow down");
			}
			opt.checkBad = chbxBad.Checked;
		}

		/// <summary>
		/// Needs a selected row, so Remove is disabled again once the row is gone. Removing a file
		/// also empties opt.users.
		/// </summary>
		private void cmdRemove_Click(object sender, System.EventArgs e)
		{
			lbxFiles.Items.RemoveAt(lbxFiles.SelectedIndex);
			lbxFiles.SelectedIndex = -1;
			cmdRemove.Enabled = false;
			opt.users = new System.Collections.ArrayList();
			reset = true;
		}

		/// <summary>
		/// Creates the "log analyser" folder under the user's application data folder if it does
		/// not exist, then builds a local logWriter there. That local variable hides the log field.
		/// </summary>
		private void cmdTest_Click(object sender, System.EventArgs e)
		{
						string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			appData = appData+"\\";
			if(!Directory.Exists(appData + "log analyser\\"))
			{
				Directory.CreateDirectory(appData + "log analyser\\");
			}
			appData = appData + "log analyser\\";

			logWriter log = new logWriter(appData);
		}

		private void chbxUseDNSMapping_CheckedChanged(object sender, System.EventArgs e)
		{
			reset = true;
			zero = true;
		}


	}
}
