/*
 * Drives the options form on a new folder: it sets each control, presses Ok, then reads the folder
 * back through a new progOpt to check every setting and the address map were written. The form
 * shares the progOpt passed by ref, so some handlers change it before Ok.
 */
using System.IO;
using System.Windows.Forms;
using Project2;
using Xunit;

namespace tests
{
	public class optionsTests
	{
		[Fact]
		public void okSavesTheOptionsThatANewProgOptReadsBack()
		{
			string path = testData.folder();
			// A separate variable because the form takes the folder by ref.
			string folder = path;
			progOpt opt = new progOpt(path);
			logWriterdll.logWriter log = new logWriterdll.logWriter(path);
			// The map is written before the form is built, so the form lists it on opening.
			File.WriteAllText(opt.addressMappingFile, "192.0.2.1=Front Desk\n");
			options frm = new options(ref folder, ref log, ref opt, 0);
			frm.Show();

			// Items added straight to the list box are what Ok saves as the file list.
			testData.control<ListBox>(frm, "lbxFiles").Items.Add("/var/log/squid/access.log");
			testData.control<ListBox>(frm, "lbxLogType").SelectedItem = "RouterOS 2.9";
			testData.control<ListBox>(frm, "lbxOrder").SelectedItem = "IP Address";
			testData.control<RadioButton>(frm, "rbtnSiteOrderName").Checked = true;
			testData.control<RadioButton>(frm, "rbtnUserOrderName").Checked = true;
			testData.control<CheckBox>(frm, "chkShowMSN").Checked = false;
			testData.control<CheckBox>(frm, "chbxAdvanced").Checked = true;
			// Its handler changes the shared options at once, before Ok.
			Assert.True(opt.advancedSiteInformation);
			testData.control<CheckBox>(frm, "chbxUseAddressMapping").Checked = true;
			testData.control<NumericUpDown>(frm, "serverOffset").Value = -3.5m;
			ListBox map = testData.control<ListBox>(frm, "lbxMap");
			Assert.Equal(1, map.Items.Count);
			// The form shows each entry as "address = name" with spaces.
			Assert.Equal("192.0.2.1 = Front Desk", map.Items[0]);
			testData.control<Button>(frm, "cmdOk").PerformClick();

			Assert.False(frm.cancel);
			progOpt saved = new progOpt(path);
			Assert.Equal(new[] { "/var/log/squid/access.log" }, saved.file);
			Assert.Equal("RouterOS 2.9", saved.proxy);
			Assert.Equal("IP Address", saved.order);
			Assert.Equal("name", saved.siteOrder);
			Assert.Equal("name", saved.userOrder);
			Assert.False(saved.showMSN);
			Assert.True(saved.showDates);
			Assert.True(saved.advancedSiteInformation);
			Assert.False(saved.checkBad);
			Assert.True(saved.useAddressMapping);
			Assert.False(saved.useDNSMapping);
			// The offset is saved as the string "-3.5".
			Assert.Equal("-3.5", saved.serverOffset);
			// The map file keeps the "address=name" form without spaces.
			Assert.Equal("192.0.2.1=Front Desk", File.ReadAllText(opt.addressMappingFile).Trim());
		}
	}
}
