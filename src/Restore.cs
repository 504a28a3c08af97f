using System;
using Microsoft.Win32;

namespace ZallaRo
{
	static class Restore
	{
		static RegistryKey rk;
		static object s;

		/// <summary>
		/// Opens registry for backup (don't bother with this)
		/// </summary>
		static public short Open()
			{
			// The key is opened read-only and is never created here. A missing key gives -1, and
			// Read() then returns the caller's default.
			rk = Registry.CurrentUser.OpenSubKey("BVSYJTBK", false);
			if (rk==null) return -1;
			return 0;
			}

		/// <summary>
		/// Closes the registry (don't bother with this)
		/// </summary>
		static public void Close()
			{
			rk.Close();
			}

		/// <summary>
		/// Reads value in registry (don't bother with this)
		/// </summary>
		static public short Value(string name,short def)
			{
			// GetValue returns the default only when the name is absent. A stored string such as
			// "5" is parsed by Convert, and text that does not parse, or a number outside the
			// range, throws.
			s = rk.GetValue(name,def);
			return Convert.ToInt16(s);
			}
		static public ushort Value(string name,ushort def)
			{
			s = rk.GetValue(name,def);
			return Convert.ToUInt16(s);
			}
		static public uint Value(string name,uint def)
			{
			s = rk.GetValue(name,def);
			return Convert.ToUInt32(s);
			}
		static public int Value(string name,int def)
			{
			// Values written by Save.Write(int) come back as a long from the QWord, and this
			// narrows them to int.
			s = rk.GetValue(name,def);
			return Convert.ToInt32(s);
			}
		static public string Value(string name,string value)
			{
			// The cast needs a stored string-kind value. Any other kind under this name makes the
			// cast throw.
			return (string)rk.GetValue(name,value);
			}

		/// <summary>
		/// Open, reads value and closes registry
		/// </summary>
		/// <param name="name">Name of key in registry to read</param>
		/// <param name="value">Value to return if key not in registry</param>
		/// <returns>The value read from registry or if not in registry the value passed in parameter</returns>
		/// <remarks>
		/// Returns the value read or the value itself if it does not exist<br />
		/// This makes it easy to read and provide defaults in a single, simple statement<br />
		/// The registry key is hard-coded<br />
		/// It is not stored in INI file - as it will share that with other users/machines<br />
		/// </remarks>
		static public short Read(string name,short value)
			{
			short r = value;
			// r starts as the default, so a missing key or failed open returns it unchanged.
			if (Open()==0)
				{
				r = Value(name,value);
				Close();
				}
			return r;
			}
		static public ushort Read(string name,ushort value)
			{
			ushort r = value;
			if (Open()==0)
				{
				r = Value(name,value);
				Close();
				}
			return r;
			}
		static public uint Read(string name,uint value)
			{
			uint r = value;
			if (Open()==0)
				{
				r = Value(name,value);
				Close();
				}
			return r;
			}
		static public int Read(string name,int value)
			{
			int r = value;
			if (Open()==0)
				{
				r = Value(name,value);
				Close();
				}
			return r;
			}
		static public string Read(string name,string value)
			{
			string r = value;
			if (Open()==0)
				{
				r = Value(name,value);
				Close();
				}
			return r;
			}
		}
}
