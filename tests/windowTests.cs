/*
 * Tests the program's forms: mainWindow built on a saved folder, its Reports menu, the smaller
 * forms filled through setValues, and alter editing the filter lists. savedFolder writes the
 * options and a filter list so a new mainWindow or progOpt on the folder loads the Squid sample
 * itself. opened finds a form the program opened without the test holding a reference to it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Project2;
using Xunit;

namespace tests
{
	/// <summary>
	/// The forms as the main window joins them, shown without a modal dialog.
	/// </summary>
	public class windowTests
	{
		/// <summary>
		/// A data folder whose saved options name the Squid sample, as a user leaves it.
		/// </summary>
		private static string savedFolder()
		{
			string path = testData.folder();
			testData.filters(path, "*bad.example.net*\n", "");
			// writeFile saves these options into the folder for the forms to read back.
			testData.options(path, "squid.log", "Squid Native", "User").writeFile();
			return path;
		}

		private static T opened<T>() where T : Form
		{
			// Searching from the newest form finds the last one of the type, such as the second
			// browserWindow after the second menu click.
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			{
				if (Application.OpenForms[i] is T)
					return (T)Application.OpenForms[i];
			}
			// With no such form open, the test fails naming the missing type.
			throw new InvalidOperationException(typeof(T).Name + " was not opened");
		}

		private static object[] items(ListBox list)
		{
			object[] all = new object[list.Items.Count];
			// Copied into an array so Assert.Equal compares contents.
			list.Items.CopyTo(all, 0);
			return all;
		}

		[Fact]
		public void theMainWindowListsTheUsersAndTheSelectedUsersSites()
		{
			mainWindow main = new mainWindow(savedFolder());
			main.Show();
			ListBox users = testData.control<ListBox>(main, "lbxUsers");
			// The window shows the user "-" as "Unknown User".
			Assert.Equal(new object[] { "alice", "Unknown User" }, items(users));

			// Selecting a user fills lbxSites with that user's sites in popularity order.
			users.SelectedIndex = 0;
			Assert.Equal(new object[] { "www.example.com", "bad.example.net", "gateway.messenger.hotmail.com" }, items(testData.control<ListBox>(main, "lbxSites")));
			users.SelectedIndex = 1;
			Assert.Equal(new object[] { "www.example.org" }, items(testData.control<ListBox>(main, "lbxSites")));
			main.Close();
		}

		[Fact]
		public void aNewDataFolderStartsWithNoUsers()
		{
			string path = testData.folder();
			mainWindow main = new mainWindow(path);
			main.Show();
			Assert.Empty(testData.control<ListBox>(main, "lbxUsers").Items);
			// A new folder has no users, and the log still records the data store in use.
			Assert.Contains("Using arrays for data store", File.ReadAllText(path + "log.txt"));
			main.Close();
		}

		[Fact]
		public void reportMenusShowTheReportsInTheBrowserWindow()
		{
			mainWindow main = new mainWindow(savedFolder());
			main.Show();
			testData.control<ListBox>(main, "lbxUsers").SelectedIndex = 0;
			// The second menu; its first three items give the user report, the proxy report and
			// the filtered users.
			MenuItem reports = main.Menu.MenuItems[1];

			reports.MenuItems[0].PerformClick();
			// The user report is for alice, the user selected above.
			Assert.Contains("<td>Total Downloads:</td><td>2 MB</td>", testData.control<TextBox>(opened<browserWindow>(), "page").Text);
			reports.MenuItems[1].PerformClick();
			Assert.Contains("Total Number Of Users:</td><td>2</td>", testData.control<TextBox>(opened<browserWindow>(), "page").Text);

			reports.MenuItems[2].PerformClick();
			badUsers filtered = opened<badUsers>();
			ListBox bad = testData.control<ListBox>(filtered, "lbxBad");
			Assert.Equal(new object[] { "alice" }, items(bad));
			bad.SelectedIndex = 0;
			// Selecting a flagged user lists that user's flagged URLs.
			Assert.Equal(new object[] { "http://bad.example.net/x" }, items(testData.control<ListBox>(filtered, "lbxBadSites")));
			main.Close();
		}

		[Fact]
		public void itemsAccessedListsTheItemsOfASite()
		{
			string path = savedFolder();
			progOpt opt = new progOpt(path);
			loader loadD = testData.load(opt, path);
			itemsAccessed frm = new itemsAccessed();
			// Values come through setValues, called before Show.
			frm.setValues(loadD, "www.example.com", "alice", opt);
			frm.Show();
			Assert.Equal(new object[] { "http://www.example.com/a.html", "http://www.example.com/b.png" }, items(testData.control<ListBox>(frm, "lbxSiteItems")));
			frm.Close();
		}

		[Fact]
		public void listBadSitesListsTheUsersFlaggedUrls()
		{
			string path = savedFolder();
			progOpt opt = new progOpt(path);
			loader loadD = testData.load(opt, path);
			listBadSites frm = new listBadSites();
			// The bad users and their count both come from the same loader.
			frm.setValues(loadD.getBadUsers(), loadD.numBadGlobal, opt, "alice", loadD);
			frm.Show();
			Assert.Equal(new object[] { "http://bad.example.net/x" }, items(testData.control<ListBox>(frm, "lbxBad")));
			frm.Close();
		}

		[Fact]
		public void siteInformationShowsTheTimeWithTheOffsetAndTheCodeInWords()
		{
			string path = savedFolder();
			progOpt opt = new progOpt(path);
			opt.serverOffset = "1";
			loader loadD = testData.load(opt, path);
			siteInformation frm = new siteInformation();
			// Item 1 is b.png, a TCP_HIT of 524288 bytes, which shows as 0.5 MB.
			frm.setValues(loadD.getItems("alice", "www.example.com")[1], opt);
			frm.Show();
			// The offset of 1 hour adds 3600 seconds to the record's time.
			Assert.Equal(Convert.ToString(new DateTime(1970, 1, 1).AddSeconds(1000000060 + 3600)), testData.control<TextBox>(frm, "txtTime").Text);
			Assert.Equal("A valid copy of the requested object was in the cache. OK", testData.control<TextBox>(frm, "txtCodeStatus").Text);
			Assert.Equal("0.5 MB", testData.control<TextBox>(frm, "txtBytes").Text);
			frm.Close();
		}

		[Fact]
		public void alterSavesTheEditedListsOnCloseAndDropsThemOnCancel()
		{
			string path = testData.folder();
			// The list starts as *one*, *two*; the exclusions as *keep*.
			testData.filters(path, "*one*\n*two*\n", "*keep*\n");
			alter frm = new alter();
			frm.path = path;
			frm.Show();
			testData.control<TextBox>(frm, "txtAdd").Text = "*three*";
			testData.control<Button>(frm, "cmdAdd").PerformClick();
			testData.control<TextBox>(frm, "txtFind").Text = "*two*";
			testData.control<Button>(frm, "cmdFind").PerformClick();
			// Find selects *two*, so Delete removes it; then *one* at index 0 is edited to
			// *first*, leaving *first*, *three*.
			testData.control<Button>(frm, "cmdDelete").PerformClick();
			testData.control<ListBox>(frm, "lbxList").SelectedIndex = 0;
			testData.control<TextBox>(frm, "txtEdit").Text = "*first*";
			testData.control<Button>(frm, "cmdEdit").PerformClick();
			testData.control<TextBox>(frm, "txtUAdd").Text = "*also*";
			testData.control<Button>(frm, "cmdUadd").PerformClick();
			// The form flags through zeroCache that the lists were changed.
			Assert.True(frm.zeroCache);
			// Close writes both lists to their files.
			testData.control<Button>(frm, "cmdClose").PerformClick();
			Assert.Equal(new[] { "*first*", "*three*" }, File.ReadAllLines(path + "list.txt"));
			Assert.Equal(new[] { "*keep*", "*also*" }, File.ReadAllLines(path + "unblocked.txt"));

			frm = new alter();
			frm.path = path;
			frm.Show();
			testData.control<Button>(frm, "cmdDelete").PerformClick();
			// Cancel discards the delete, so the file is unchanged.
			testData.control<Button>(frm, "cmdCancel").PerformClick();
			Assert.Equal(new[] { "*first*", "*three*" }, File.ReadAllLines(path + "list.txt"));

			// Edit on an empty list has no entry to replace.
			testData.filters(path, "", "");
			frm = new alter();
			frm.path = path;
			frm.Show();
			testData.control<Button>(frm, "cmdEdit").PerformClick();
			testData.control<Button>(frm, "cmdUEdit").PerformClick();
			// Closing still writes both files, empty.
			testData.control<Button>(frm, "cmdClose").PerformClick();
			Assert.Empty(File.ReadAllLines(path + "list.txt"));
			Assert.Empty(File.ReadAllLines(path + "unblocked.txt"));
		}
	}
}
