/*
 * Loads a list of URL patterns and a second list of exceptions from two text files, one pattern
 * per line, and tells whether a URL matches a pattern that no exception overrides. The file
 * constructor reads both files into arrays and keeps their filled counts in numList and numUlist.
 * badSite and yBad then compare the URL to each pattern through likedll.isLike. listBad, UlistBad
 * and their count methods hand out copies of the lists, and writeChanges takes edited lists back,
 * replaces the fields and rewrites both files. The database constructor stores only dBase, leaving
 * both lists null with zero counts.
 */
using System;
using DatabaseAccess;
using System.Windows.Forms;
using System.IO;


namespace badListdll
{
    /// <summary>
    /// Class for monitoring access to bad web sites
    /// </summary>
    public class badList
    {
        /// <summary>
        /// Patterns read from file, one per line; only the first numList slots are filled.
        /// </summary>
        string[] list;
        int numList;
			string [] Ulist;	// list of EXCEPTIONS to the bad list
			int numUlist;
			string file;
			string file2;	// unBadList file
        DatabaseAccess.Database dBase;

        ////////////////////////////////////////////////////////////////////////
        // constructor
        public badList(String file, String file2)
        {
            this.file = file;
			this.file2 = file2;

            // k starts at 1500 and sets the capacity of both arrays.
            int k = 1500;
            // k grows to the longer of the two files, so every line has a slot.
            if (File.Exists(file)) k = Math.Max(k, File.ReadAllLines(file).Length);
            if (File.Exists(file2)) k = Math.Max(k, File.ReadAllLines(file2).Length);
            // Locals shadow the fields and are copied to them only at the end; each array has 100
            // slots more than k.
            string[] list = new string[k + 100];
            string[] Ulist = new string[k + 100];
            string line;
            if (!File.Exists(file))
            {
                // A missing file is created empty so the reader below can open it; an empty file
                // leaves numList at 0.
                StreamWriter creator = File.CreateText(file);
                creator.Close();
            }
            StreamReader sr = new StreamReader(file);

            numList = 0;
            line = sr.ReadLine();
            while (line != null)
            {
                if (numList > k)
                {
                    // A line read after the count passes k is shown in a message box and still
                    // stored.
                    MessageBox.Show(line);
                }
                list[numList] = line;
                numList = numList + 1;
                line = sr.ReadLine();
            }
            sr.Close();

            if (!File.Exists(file2))
            {
                StreamWriter creator = File.CreateText(file2);
                creator.Close();
            }
            // numUlist is the field, which starts at zero for a new object, so it counts lines of
            // file2 from the first one.
            sr = new StreamReader(file2);

            // file 2 has exceptions to file
            line = sr.ReadLine();
            while (line != null)
            {
                if (numUlist < k)
                {
                     Ulist[numUlist] = line;
                     line = sr.ReadLine();
                }
                numUlist = numUlist + 1;
            }
            if(numUlist > k)
                {
                sr.Close();
                sr = new StreamReader(file2);
                // file 2 has exceptions to file
                line = sr.ReadLine();
                k = numUlist + 1;
                numUlist = 0;
                while (line != "")
                    {
                        if (numUlist < k)
                        {
                            Ulist[numUlist] = line;
                            line = sr.ReadLine();
                        }
                        numUlist = numUlist + 1;
                    }
                }
            sr.Close();

            // The fields point at the local arrays only after both files have been read.
            this.list = list;
            this.Ulist = Ulist;
        }
        /// <summary>
        /// Only stores the database; list and Ulist stay null and both counts stay 0, so badSite
        /// returns false and yBad returns "expression not matched" for any URL.
        /// </summary>
        public badList(ref DatabaseAccess.Database dBase)
        {
            this.dBase = dBase;
        }


        ////////////////////////////////////////////////////////////////////////
        public bool badSite(string url)
        {
            bool ret = false;
            likeNamespace.likedll lk = new likeNamespace.likedll();

            int i;
            int j=0;
            int n=0;
            bool Unot = false;
            // A URL counts as bad when it is like some pattern and like no exception. The
            // exception scan does not depend on i, so one matching exception clears every pattern
            // match. Example: a URL like list[0] and list[3] and like no exception gives n = 2 and
            // a result of true.
            for (i = 0; i < numList; i++)
            {
                Unot = false;
                if (lk.isLike(url, list[i]))
                {
                    // then check EXCLUSIONS
                    for (j = 0; j < numUlist; j++)
                    {
                        if (lk.isLike(url, Ulist[j])) Unot = true;
                    }
                    // if we pass, count the match
                    if (Unot == false) n = n + 1;
                }
            }
            if(n>0)ret = true;
            return ret;
        }




        public string yBad(string url)
        {
            likeNamespace.likedll lk = new likeNamespace.likedll();
            string retS = "expression not matched";

            int i;
            int j = 0;
            bool Unot = false;
            // Each later match overwrites retS, so the last matching pattern in list order is
            // returned.
            for (i = 0; i < numList; i++)
            {
                Unot = false;
                if (lk.isLike(url, list[i]))
                {
                    // then check EXCLUSIONS
                    for (j = 0; j < numUlist; j++)
                    {
                        if (lk.isLike(url, Ulist[j])) Unot = true;
                    }
                    // if we pass, remember the matching expression
                    if (Unot == false) retS = list[i];
                }
            }
            return retS;
        }



        public string[] listBad()
        {
            // The copy has numList + 100 slots, and the slots past numList are null.
            string[] retList = new string[numList + 100];
            for (int i = 0; i < numList; i++)
            {
                retList[i] = list[i];
            }
            return retList;
        }

        public int listNumBad()
        {
            return numList;
        }


        ///////////////////////////////////////////////////////////////////////////
		///  exceptions for list
   
        public string[] UlistBad()
        {
            // As in listBad, the slots past numUlist in the copy are null.
            string[] retUlist = new string[numUlist + 100];
            for (int i = 0; i < numUlist; i++)
            {
                retUlist[i] = Ulist[i];
            }
            return retUlist;
        }


        public int UlistNumBad()
        {
            return numUlist;
        }


        public void writeChanges(string[] list, string[] Ulist, int numList, int numUlist)
        {
            // The passed arrays become the fields themselves, so later changes the caller makes to
            // them also change what badSite sees. Each file is then overwritten with only the
            // first numList or numUlist entries.
            this.list = list;
            this.Ulist = Ulist;
            this.numList = numList;
            this.numUlist = numUlist;
            StreamWriter sw = new StreamWriter(file);
            for (int i = 0; i < numList; i++)
            {
                sw.WriteLine(list[i]);
            }
            sw.Close();

            sw = new StreamWriter(file2);
            for (int i = 0; i < numUlist; i++)
            {
                sw.WriteLine(Ulist[i]);
            }
            sw.Close();

        }


    }
}
