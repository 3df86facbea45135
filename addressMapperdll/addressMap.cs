using System;
using System.Collections;
using System.IO;
using Microsoft.VisualBasic;
using logWriterdll;

namespace addressMapperdll
{
	/// <summary>
	/// Maps client addresses to names. The file holds one mapping a line, as address=name.
	/// </summary>
	public class addressMap
	{
		private string file;
		private logWriter log;
		/// <summary>
		/// addresses and names are parallel lists: the name at a given index belongs to the
		/// address at the same index.
		/// </summary>
		private ArrayList addresses;
		private ArrayList names;

		public addressMap(string file, ref logWriter log)
		{
			this.file = file;
			this.log = log;
			addresses = new ArrayList();
			names = new ArrayList();
			// No file means no mappings.
			if (File.Exists(file))
			{
				StreamReader sr = new StreamReader(file);
				string line = sr.ReadLine();
				while (line != null)
				{
					int split = line.IndexOf('=');
					if (split > 0)
					{
						addresses.Add(line.Substring(0, split));
						names.Add(line.Substring(split + 1));
					}
					line = sr.ReadLine();
				}
				sr.Close();
			}
		}

		/// <summary>
		/// The mapped name, or the address unchanged when it has none.
		/// </summary>
		public string getMatch(string address)
		{
			int index = addresses.IndexOf(address);
			if (index < 0)
				return address;
			return (string)names[index];
		}

		/// <summary>
		/// One display line a mapping, in mapping order.
		/// </summary>
		public ArrayList getMap()
		{
			ArrayList map = new ArrayList();
			for (int i = 0; i < addresses.Count; i++)
			{
				map.Add(addresses[i] + " = " + names[i]);
			}
			return map;
		}

		/// <summary>
		/// Asks for an address and a name; false when either is cancelled or left empty.
		/// </summary>
		public bool addMapping()
		{
			string address = Interaction.InputBox("Client address", "Add Mapping", "", -1, -1).Trim();
			if (address == "")
				return false;
			string name = Interaction.InputBox("Name for " + address, "Add Mapping", "", -1, -1).Trim();
			if (name == "")
				return false;
			addresses.Add(address);
			names.Add(name);
			log.writeLog("Address mapping added: " + address + " = " + name);
			return true;
		}

		/// <summary>
		/// index is the mapping's place in getMap(); -1 (no selection) removes nothing.
		/// </summary>
		public bool removeMapping(int index)
		{
			if (index < 0)
				return false;
			addresses.RemoveAt(index);
			names.RemoveAt(index);
			return true;
		}

		public void writeFile()
		{
			StreamWriter sw = new StreamWriter(file);
			for (int i = 0; i < addresses.Count; i++)
			{
				sw.WriteLine(addresses[i] + "=" + names[i]);
			}
			sw.Close();
		}
	}
}
