/*
 * Tests badList and the Like matcher it uses. A URL is flagged when a list.txt pattern matches and
 * no unblocked.txt pattern does, and yBad returns the matching pattern or "expression not
 * matched". Further tests read 1700-line lists to their end and build a badList over a folder with
 * no list files.
 */
using System.IO;
using badListdll;
using Xunit;

namespace tests
{
	/// <summary>
	/// badList's Like patterns from list.txt, cancelled by those in unblocked.txt.
	/// </summary>
	public class filterTests
	{
		[Fact]
		public void aMatchIsFlaggedUnlessAnExclusionCancelsIt()
		{
			string path = testData.folder();
			// b.png matches "*example.com/b*" but also the "*.png" exclusion.
			testData.filters(path, "*bad.example.net*\n*example.com/b*\n", "*.png\n");
			badList list = new badList(path + "list.txt", path + "unblocked.txt");

			Assert.True(list.badSite("http://bad.example.net/x"));
			Assert.Equal("*bad.example.net*", list.yBad("http://bad.example.net/x"));
			Assert.False(list.badSite("http://www.example.com/b.png"));
			// A cancelled match reports the same text as no match at all.
			Assert.Equal("expression not matched", list.yBad("http://www.example.com/b.png"));
			Assert.False(list.badSite("http://www.example.org/"));
			Assert.Equal("expression not matched", list.yBad("http://www.example.org/"));
		}

		[Fact]
		public void patternsUseTheLikeOperatorsWildcards()
		{
			likeNamespace.likedll like = new likeNamespace.likedll();
			// "?" stands for one character and "#" for one digit.
			Assert.True(like.isLike("http://a.example.com/1", "http://?.example.com/#"));
			// Brackets give a set of characters; "[!wx]" is its complement.
			Assert.True(like.isLike("x.example.com", "[wx].example.com"));
			Assert.False(like.isLike("x.example.com", "[!wx].example.com"));
			// Matching is case-sensitive.
			Assert.False(like.isLike("EXAMPLE.COM", "example.com"));
		}

		[Fact]
		public void longListsAreReadWhole()
		{
			string path = testData.folder();
			// 1700 entries in each list; checking the last one shows both files were read to the
			// end.
			string[] list = new string[1700];
			string[] unblocked = new string[1700];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = "*blocked" + i + ".example.net*";
				unblocked[i] = "*allowed" + i + "*";
			}
			File.WriteAllLines(path + "list.txt", list);
			File.WriteAllLines(path + "unblocked.txt", unblocked);
			badList lists = new badList(path + "list.txt", path + "unblocked.txt");

			Assert.Equal(1700, lists.listNumBad());
			Assert.Equal(1700, lists.UlistNumBad());
			Assert.Equal("*blocked1699.example.net*", lists.yBad("http://blocked1699.example.net/"));
			// This URL hits both blocked1699 and allowed1699, so the exclusion cancels the match.
			Assert.False(lists.badSite("http://blocked1699.example.net/allowed1699"));
		}

		[Fact]
		public void missingListsAreMadeEmpty()
		{
			string path = testData.folder();
			// Neither list file exists yet; the constructor creates unblocked.txt and starts with
			// no patterns.
			badList list = new badList(path + "list.txt", path + "unblocked.txt");
			Assert.Equal(0, list.listNumBad());
			Assert.True(File.Exists(path + "unblocked.txt"));
			Assert.False(list.badSite("http://bad.example.net/x"));
		}
	}
}
