/*
 * A form that hosts the ActiveX WebBrowser control. setValues navigates it to a given URL, and the
 * form has no other behaviour.
 */
namespace Project2
{
    /// <summary>
    /// Summary description for browserWindow.
    /// </summary>
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Resources;
	public class browserWindow : System.Windows.Forms.Form
	{
		private AxSHDocVw.AxWebBrowser wb1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
		
		public browserWindow()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(browserWindow));
            this.wb1 = new AxSHDocVw.AxWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.wb1)).BeginInit();
            this.SuspendLayout();
            // 
            // wb1
            // 
            this.wb1.Enabled = true;
            this.wb1.Location = new System.Drawing.Point(8, 8);
            this.wb1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wb1.OcxState")));
            this.wb1.Size = new System.Drawing.Size(816, 576);
            this.wb1.TabIndex = 0;
            // 
            // browserWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(832, 589);
            this.Controls.Add(this.wb1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "browserWindow";
            this.Text = "Browser Window";
            ((System.ComponentModel.ISupportInitialize)(this.wb1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        public void setValues(string url)
		{
			// Navigate takes its flags, target frame, post data and headers as ref objects. Zero
			// passes no flags, and the same empty string is passed for the other three.
			object o=0; string s="";
			object sNull=s;
			wb1.Navigate(url,ref o,ref sNull,ref sNull,ref sNull);
		}
	}
}
