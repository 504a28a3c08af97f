using System;
using System.Collections.Generic;
using System.IO;

namespace ZallaRo
{
	/// <summary>
	/// Looks up the manufacturer of a MAC address in the IEEE OUI list, read once per process.
	/// </summary>
	public class ManID
	{
		private const string OuiFile = "/usr/share/ieee-data/oui.txt";
		private static Dictionary<uint, string> names;
		private static readonly object sync = new object();

		/// <summary>
		/// mac holds the address's first three bytes (a fourth is ignored); "" when unknown.
		/// </summary>
		public string Lookup(byte[] mac)
		{
			string name;
			if (Names().TryGetValue((uint)(mac[0] << 16 | mac[1] << 8 | mac[2]), out name))
			{
				return name;
			}
			return "";
		}

		private static Dictionary<uint, string> Names()
		{
			lock (sync)
			{
				if (names == null)
				{
					names = new Dictionary<uint, string>();
					if (File.Exists(OuiFile))
					{
						// Lines read "00-22-72   (hex)		Name".
						foreach (string line in File.ReadLines(OuiFile))
						{
							int hex = line.IndexOf("(hex)");
							if (hex < 8)
							{
								continue;
							}
							names[Convert.ToUInt32(line.Substring(0, 8).Replace("-", ""), 16)] = line.Substring(hex + 5).Trim();
						}
					}
				}
				return names;
			}
		}
	}
}
