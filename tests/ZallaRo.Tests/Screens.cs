using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZallaRo.Tests
{
	/// <summary>
	/// Hosts screens on a shown Form (under Xvfb) and reads what the program sent the instrument.
	/// </summary>
	static class Screens
	{
		/// <summary>A shown form with the screen panel Main gives every screen, and clean settings.</summary>
		public static Panel Host()
		{
			Registry.CurrentUser.DeleteSubKeyTree("BVSYJTBK", false);
			Settings.Init();
			Form f = new Form { Width = 845, Height = 500 };
			Panel p = new Panel { Dock = DockStyle.Fill };
			f.Controls.Add(p);
			f.Show();
			Pump(50);
			return p;
		}

		/// <summary>A link that frames its commands into Parser.RecordOut without a device.</summary>
		public static LANRALOR Link()
		{
			LANRALOR l = new LANRALOR();
			l.Port = new Portal();
			Records.Feed(l, LANRALOR.rspGetBandData, Records.Bands());
			return l;
		}

		public static void Pump(int ms)
		{
			Stopwatch w = Stopwatch.StartNew();
			do
			{
				Application.DoEvents();
			} while (w.ElapsedMilliseconds < ms);
		}

		/// <summary>The last command written: id and payload, unescaped.</summary>
		public static byte[] LastCommand()
		{
			byte[] f = Parser.RecordOut.Take((int)Parser.RecordOutLength).ToArray();
			byte[] body = new byte[f.Length];
			int n = 0;
			for (int i = 2; i < f.Length - 2; i++)
			{
				body[n++] = f[i];
				if (f[i] == 0x11) i++;
			}
			return body.Take(n).ToArray();
		}

		public static int BE(byte[] b, int pos, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = v << 8 | b[pos + i];
			return count == 2 ? (short)v : v;
		}

		public static T Find<T>(Control c, Func<T, bool> match = null) where T : Control
		{
			foreach (Control child in c.Controls)
			{
				T t = child as T;
				if (t != null && (match == null || match(t))) return t;
				t = Find(child, match);
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>Clicks the button whose Tag (or, for a null tag, Text) is key.</summary>
		public static void Press(Control screen, object key)
		{
			Button b = Find<Button>(screen, x => key is string ? x.Text == (string)key : key.Equals(x.Tag));
			typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
			Pump(10);
		}

		public static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}
	}
}
