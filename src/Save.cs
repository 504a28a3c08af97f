using Microsoft.Win32;

namespace ZallaRo
{
	static class Save
	{
		static RegistryKey rk;

		/// <summary>
		/// Open, the Value() calls and Close share rk, so each such sequence runs under this lock:
		/// the link's receive thread saves settings while the screens do.
		/// </summary>
		static public readonly object Sync = new object();

		/// <summary>
		/// Open key in registry - needed for Value calls
		/// </summary>
		/// <remarks>
		/// Open the registry key then use one of the Value() calls, and call Save::Close() when finished.<br />
		///	The Write() calls open, write one key and close for safety - you don't need to do anything else.<br />
		/// If you want to write several keys, open and close the key yourself - and use the Value() calls<br />
		/// Returns 0 when key created/opened. -1 if there is a problem
		/// </remarks>
		static public short Open()
			{
			// The key is opened writable so the Value() calls can set values; it is created below
			// only when it does not exist yet.
			rk = Registry.CurrentUser.OpenSubKey("BVSYJTBK", true);
			if (rk==null)
				{
				rk = Registry.CurrentUser.CreateSubKey("BVSYJTBK");
				if (rk==null) return -1;
				}
			return 0;
			}

		/// <summary>
		/// Close key when finished with Save
		/// </summary>
		static public void Close()
			{
			// Throws if Open() was never called, because rk is still null. After this, rk still
			// holds the closed key, so a Value() call needs a new Open() first.
			rk.Close();
			}

		/// <summary>
		/// Write value to registry (buffered)
		/// </summary>
		/// <param name="name">The name of the value</param>
		/// <param name="value">The value to store</param>
		/// <remarks>
		/// The key is not written until you call the Save::Close() method<br />
		/// This allows you to set several values with opening/closing the key once<br />
		/// Returns 0<br />
		/// The key is hard-coded - it is not stored in INI file!!<br />
		/// The use of Save::Write() performs an open/write/close for safety to ensure data is saved
		/// </remarks>
		static public short Value(string name,short value)
			{
			// SetValue infers the registry kind from the boxed type. Only Int32 becomes a DWord,
			// so short, ushort and uint values are stored as strings, for example 5 becomes "5".
			rk.SetValue(name,value);
			return 0;
			}
		static public short Value(string name,ushort value)
			{
			rk.SetValue(name,value);
			return 0;
			}
		static public short Value(string name,uint value)
			{
			rk.SetValue(name,value);
			return 0;
			}
		static public short Value(string name,int value)
			{
			// int is forced to a QWord, so the stored value is 64-bit. Restore reads it back as a
			// long and narrows it with Convert.ToInt32.
			rk.SetValue(name,value,RegistryValueKind.QWord);
			return 0;
			}
		static public short Value(string name,string value)
			{
			rk.SetValue(name,value);
			return 0;
			}

		/// <summary>
		/// Write key to registry and close
		/// </summary>
		/// <param name="name">The name of the value</param>
		/// <param name="value">The value to store</param>
		/// <remarks>
		/// Returns 0 on success, -1 if problem<br />
		/// The key is hard-coded - it is not stored in INI file!!<br />
		/// Writing a value simply opens, writes the value and closes in one go so ensures all values written properly
		/// </remarks>
		static public short Write(string name,short value)
			{
			// Every Write() shares the one static key field with the Value() calls, so it takes
			// Sync and never runs in the middle of an Open()/Close() sequence.
			lock (Sync)
				{
				if (Open()==0)
					{
					Value(name,value);
					Close();
					return 0;
					}
				}
			return -1;
			}
		static public short Write(string name,ushort value)
			{
			lock (Sync)
				{
				if (Open()==0)
					{
					Value(name,value);
					Close();
					return 0;
					}
				}
			return -1;
			}
		static public short Write(string name,uint value)
			{
			lock (Sync)
				{
				if (Open()==0)
					{
					Value(name,value);
					Close();
					return 0;
					}
				}
			return -1;
			}
		static public short Write(string name,int value)
			{
			lock (Sync)
				{
				if (Open()==0)
					{
					Value(name,value);
					Close();
					return 0;
					}
				}
			return -1;
			}
		static public short Write(string name,string value)
			{
			lock (Sync)
				{
				if (Open()==0)
					{
					Value(name,value);
					Close();
					return 0;
					}
				}
			return -1;
			}
		}
}
