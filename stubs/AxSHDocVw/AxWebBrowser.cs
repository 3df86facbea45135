// Stand-in for Internet Explorer's ActiveX web browser control, which can't be had here. It is
// not a browser: Navigate shows the text of the local file it is given in a read-only box.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private TextBox page;

		public AxWebBrowser()
		{
			page = new TextBox();
			page.Multiline = true;
			page.ReadOnly = true;
			page.ScrollBars = ScrollBars.Both;
			page.Dock = DockStyle.Fill;
			page.Name = "page";
			Controls.Add(page);
		}

		/// <summary>
		/// The saved state of the ActiveX control; kept, not used.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			page.Text = File.ReadAllText(URL);
		}
	}
}
