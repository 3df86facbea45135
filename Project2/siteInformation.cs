/*
 * Shows one log record's fields in read-only text boxes of a fixed tool window, with a button that
 * opens the record's URL. A caller fills the form with setValues before showing it, because the
 * Load handler reads the stored record to label the button. Time and code status text comes from
 * the record, formatted according to the program options.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Project2
{
	public class siteInformation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdGo;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblWebPage;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.Label lblRemoteHost;
		private System.Windows.Forms.Label lblBytes;
		private System.Windows.Forms.Label lblElapsed;
		private System.Windows.Forms.Label lblCodeStatus;
		private System.Windows.Forms.Label lblPeerStatusHost;
		private System.Windows.Forms.Label lblMethod;
		private System.Windows.Forms.Label lblDataType;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPage;
		private System.Windows.Forms.TextBox txtTime;
		private System.Windows.Forms.TextBox txtRemoteHost;
		private System.Windows.Forms.TextBox txtBytes;
		private System.Windows.Forms.TextBox txtElapsed;
		private System.Windows.Forms.TextBox txtCodeStatus;
		private System.Windows.Forms.TextBox txtPeerStatusHost;
		private System.Windows.Forms.TextBox txtMethod;
		private System.Windows.Forms.TextBox txtDataType;

		/// <summary>
		/// Record kept by setValues; read again by the Load handler and the button click.
		/// </summary>
		private recorddll.record data;
		private progOpt opt;

		private System.ComponentModel.Container components = null;

		public siteInformation()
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
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(siteInformation));
			this.cmdGo = new System.Windows.Forms.Button();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblWebPage = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.lblRemoteHost = new System.Windows.Forms.Label();
			this.lblBytes = new System.Windows.Forms.Label();
			this.lblElapsed = new System.Windows.Forms.Label();
			this.lblCodeStatus = new System.Windows.Forms.Label();
			this.lblPeerStatusHost = new System.Windows.Forms.Label();
			this.lblMethod = new System.Windows.Forms.Label();
			this.lblDataType = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPage = new System.Windows.Forms.TextBox();
			this.txtTime = new System.Windows.Forms.TextBox();
			this.txtRemoteHost = new System.Windows.Forms.TextBox();
			this.txtBytes = new System.Windows.Forms.TextBox();
			this.txtElapsed = new System.Windows.Forms.TextBox();
			this.txtCodeStatus = new System.Windows.Forms.TextBox();
			this.txtPeerStatusHost = new System.Windows.Forms.TextBox();
			this.txtMethod = new System.Windows.Forms.TextBox();
			this.txtDataType = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cmdGo
			// 
			this.cmdGo.Location = new System.Drawing.Point(16, 24);
			this.cmdGo.Name = "cmdGo";
			this.cmdGo.Size = new System.Drawing.Size(528, 23);
			this.cmdGo.TabIndex = 0;
			this.cmdGo.Click += new System.EventHandler(this.cmdGoTo_Click);
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(24, 64);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(120, 23);
			this.lblUser.TabIndex = 1;
			this.lblUser.Text = "User";
			this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWebPage
			// 
			this.lblWebPage.Location = new System.Drawing.Point(24, 88);
			this.lblWebPage.Name = "lblWebPage";
			this.lblWebPage.Size = new System.Drawing.Size(120, 23);
			this.lblWebPage.TabIndex = 2;
			this.lblWebPage.Text = "Web Page";
			this.lblWebPage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime
			// 
			this.lblTime.Location = new System.Drawing.Point(24, 112);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(120, 23);
			this.lblTime.TabIndex = 3;
			this.lblTime.Text = "Time Accessed";
			this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRemoteHost
			// 
			this.lblRemoteHost.Location = new System.Drawing.Point(24, 136);
			this.lblRemoteHost.Name = "lblRemoteHost";
			this.lblRemoteHost.Size = new System.Drawing.Size(120, 23);
			this.lblRemoteHost.TabIndex = 4;
			this.lblRemoteHost.Text = "IP of User";
			this.lblRemoteHost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblBytes
			// 
			this.lblBytes.Location = new System.Drawing.Point(24, 160);
			this.lblBytes.Name = "lblBytes";
			this.lblBytes.Size = new System.Drawing.Size(120, 23);
			this.lblBytes.TabIndex = 5;
			this.lblBytes.Text = "Size Of Page";
			this.lblBytes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblElapsed
			// 
			this.lblElapsed.Location = new System.Drawing.Point(24, 184);
			this.lblElapsed.Name = "lblElapsed";
			this.lblElapsed.Size = new System.Drawing.Size(120, 23);
			this.lblElapsed.TabIndex = 6;
			this.lblElapsed.Text = "Time To Download";
			this.lblElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCodeStatus
			// 
			this.lblCodeStatus.Location = new System.Drawing.Point(24, 208);
			this.lblCodeStatus.Name = "lblCodeStatus";
			this.lblCodeStatus.Size = new System.Drawing.Size(120, 23);
			this.lblCodeStatus.TabIndex = 7;
			this.lblCodeStatus.Text = "Code Status";
			this.lblCodeStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblPeerStatusHost
			// 
			this.lblPeerStatusHost.Location = new System.Drawing.Point(24, 232);
			this.lblPeerStatusHost.Name = "lblPeerStatusHost";
			this.lblPeerStatusHost.Size = new System.Drawing.Size(120, 23);
			this.lblPeerStatusHost.TabIndex = 8;
			this.lblPeerStatusHost.Text = "PeerStatus / PeerHost";
			this.lblPeerStatusHost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblMethod
			// 
			this.lblMethod.Location = new System.Drawing.Point(24, 256);
			this.lblMethod.Name = "lblMethod";
			this.lblMethod.Size = new System.Drawing.Size(120, 23);
			this.lblMethod.TabIndex = 9;
			this.lblMethod.Text = "Method Used";
			this.lblMethod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDataType
			// 
			this.lblDataType.Location = new System.Drawing.Point(24, 280);
			this.lblDataType.Name = "lblDataType";
			this.lblDataType.Size = new System.Drawing.Size(120, 23);
			this.lblDataType.TabIndex = 10;
			this.lblDataType.Text = "Data Type";
			this.lblDataType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(152, 64);
			this.txtUser.Name = "txtUser";
			this.txtUser.ReadOnly = true;
			this.txtUser.Size = new System.Drawing.Size(392, 20);
			this.txtUser.TabIndex = 11;
			this.txtUser.Text = "";
			// 
			// txtPage
			// 
			this.txtPage.Location = new System.Drawing.Point(152, 88);
			this.txtPage.Name = "txtPage";
			this.txtPage.ReadOnly = true;
			this.txtPage.Size = new System.Drawing.Size(392, 20);
			this.txtPage.TabIndex = 12;
			this.txtPage.Text = "";
			// 
			// txtTime
			// 
			this.txtTime.Location = new System.Drawing.Point(152, 112);
			this.txtTime.Name = "txtTime";
			this.txtTime.ReadOnly = true;
			this.txtTime.Size = new System.Drawing.Size(392, 20);
			this.txtTime.TabIndex = 13;
			this.txtTime.Text = "";
			// 
			// txtRemoteHost
			// 
			this.txtRemoteHost.Location = new System.Drawing.Point(152, 136);
			this.txtRemoteHost.Name = "txtRemoteHost";
			this.txtRemoteHost.ReadOnly = true;
			this.txtRemoteHost.Size = new System.Drawing.Size(392, 20);
			this.txtRemoteHost.TabIndex = 14;
			this.txtRemoteHost.Text = "";
			// 
			// txtBytes
			// 
			this.txtBytes.Location = new System.Drawing.Point(152, 160);
			this.txtBytes.Name = "txtBytes";
			this.txtBytes.ReadOnly = true;
			this.txtBytes.Size = new System.Drawing.Size(392, 20);
			this.txtBytes.TabIndex = 15;
			this.txtBytes.Text = "";
			// 
			// txtElapsed
			// 
			this.txtElapsed.Location = new System.Drawing.Point(152, 184);
			this.txtElapsed.Name = "txtElapsed";
			this.txtElapsed.ReadOnly = true;
			this.txtElapsed.Size = new System.Drawing.Size(392, 20);
			this.txtElapsed.TabIndex = 16;
			this.txtElapsed.Text = "";
			// 
			// txtCodeStatus
			// 
			this.txtCodeStatus.Location = new System.Drawing.Point(152, 208);
			this.txtCodeStatus.Name = "txtCodeStatus";
			this.txtCodeStatus.ReadOnly = true;
			this.txtCodeStatus.Size = new System.Drawing.Size(392, 20);
			this.txtCodeStatus.TabIndex = 17;
			this.txtCodeStatus.Text = "";
			// 
			// txtPeerStatusHost
			// 
			this.txtPeerStatusHost.Location = new System.Drawing.Point(152, 232);
			this.txtPeerStatusHost.Name = "txtPeerStatusHost";
			this.txtPeerStatusHost.ReadOnly = true;
			this.txtPeerStatusHost.Size = new System.Drawing.Size(392, 20);
			this.txtPeerStatusHost.TabIndex = 18;
			this.txtPeerStatusHost.Text = "";
			// 
			// txtMethod
			// 
			this.txtMethod.Location = new System.Drawing.Point(152, 256);
			this.txtMethod.Name = "txtMethod";
			this.txtMethod.ReadOnly = true;
			this.txtMethod.Size = new System.Drawing.Size(392, 20);
			this.txtMethod.TabIndex = 19;
			this.txtMethod.Text = "";
			// 
			// txtDataType
			// 
			this.txtDataType.Location = new System.Drawing.Point(152, 280);
			this.txtDataType.Name = "txtDataType";
			this.txtDataType.ReadOnly = true;
			this.txtDataType.Size = new System.Drawing.Size(392, 20);
			this.txtDataType.TabIndex = 20;
			this.txtDataType.Text = "";
			// 
			// siteInformation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 317);
			this.Controls.Add(this.txtDataType);
			this.Controls.Add(this.txtMethod);
			this.Controls.Add(this.txtPeerStatusHost);
			this.Controls.Add(this.txtCodeStatus);
			this.Controls.Add(this.txtElapsed);
			this.Controls.Add(this.txtBytes);
			this.Controls.Add(this.txtRemoteHost);
			this.Controls.Add(this.txtTime);
			this.Controls.Add(this.txtPage);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblDataType);
			this.Controls.Add(this.lblMethod);
			this.Controls.Add(this.lblPeerStatusHost);
			this.Controls.Add(this.lblCodeStatus);
			this.Controls.Add(this.lblElapsed);
			this.Controls.Add(this.lblBytes);
			this.Controls.Add(this.lblRemoteHost);
			this.Controls.Add(this.lblTime);
			this.Controls.Add(this.lblWebPage);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.cmdGo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "siteInformation";
			this.Text = "Site Information";
			this.Load += new System.EventHandler(this.siteInformation_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs when the form is first shown; if setValues has not been called, the exception is
		/// swallowed and the button keeps no text.
		/// </summary>
		private void siteInformation_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.cmdGo.Text = "Go To " + this.data.url;
			}
			catch
			{
			}
		}

		public void setValues( recorddll.record data, progOpt opt )
		{
			this.data = data;
			this.opt = opt;
			this.txtUser.Text = data.user;
			// The advanced flag, proxy and server offset options are passed to the record, which
			// returns the text shown.
			this.txtTime.Text = data.getTime( opt.advancedSiteInformation, opt.proxy, opt.serverOffset );
			this.txtElapsed.Text = data.elapsed;
			this.txtRemoteHost.Text = data.remoteHost;
			this.txtCodeStatus.Text = data.getCodeStatus( opt.advancedSiteInformation );
			this.txtBytes.Text = data.getMB();
			this.txtMethod.Text = data.method;
			this.txtPage.Text = data.url;
			this.txtPeerStatusHost.Text = data.peerstatusPeerhost;
			this.txtDataType.Text = data.dataType;
		}

		private void cmdGoTo_Click(object sender, System.EventArgs e)
		{
			try
			{
				Uri target;
				// Only an absolute http, https or ftp address is opened, through the system's
				// default handler; relative or other-scheme text does nothing, and any failure is
				// swallowed.
				if( Uri.TryCreate( data.url, UriKind.Absolute, out target ) &&
					( target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps || target.Scheme == Uri.UriSchemeFtp ) )
					System.Diagnostics.Process.Start( target.AbsoluteUri );
			}
			catch
			{
			}
		}
	}
}
