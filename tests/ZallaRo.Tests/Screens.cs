using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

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
			// The pointer, which an earlier test may leave anywhere, hovers over no screen.
			Process.Start("xdotool", "mousemove 0 0").WaitForExit();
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

		/// <summary>The commands written since the last call, each as id and payload, unescaped.</summary>
		public static List<byte[]> Sent(LANRALOR l)
		{
			Queue q = (Queue)Field(l.Port, "WriteQ");
			List<byte[]> sent = new List<byte[]>();
			while (q.Count > 0)
			{
				byte[] f = (byte[])q.Dequeue();
				List<byte> body = new List<byte>();
				for (int i = 2; i < f.Length - 2; i++)
				{
					body.Add(f[i]);
					if (f[i] == 0x11) i++;
				}
				sent.Add(body.ToArray());
			}
			return sent;
		}

		/// <summary>Runs act while a timer answers the modal dialogs it opens, in turn.</summary>
		public static void Answer(Action act, params Action<Form>[] answers)
		{
			HashSet<Form> seen = new HashSet<Form>();
			Timer t = new Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && !seen.Contains(x));
				if (f != null && seen.Count < answers.Length)
				{
					seen.Add(f);
					answers[seen.Count - 1](f);
				}
			};
			t.Start();
			act();
			t.Stop();
			Assert.Equal(answers.Length, seen.Count);
		}

		/// <summary>Closes a message box.</summary>
		public static void Ok(Form f)
		{
			f.Close();
		}

		/// <summary>Answers a file dialog with this file name.</summary>
		public static Action<Form> FileName(string name)
		{
			return f =>
			{
				ComboBox box = Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
				box.Text = name;
				Press(f, f.AcceptButton as Button ?? Find<Button>(f, b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open"));
			};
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

		/// <summary>Clicks key, or the button whose Tag (or, for a string, Text) is key.</summary>
		public static void Press(Control screen, object key)
		{
			Control b = key as Control ?? Find<Button>(screen, x => key is string ? x.Text == (string)key : key.Equals(x.Tag));
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
			Pump(10);
		}

		/// <summary>The colour drawn at x, y, by default beside a check button's text, inside its border.</summary>
		public static int Drawn(Control c, int x = 5, int y = -1)
		{
			using (Bitmap bmp = new Bitmap(c.Width, c.Height))
			{
				c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
				return bmp.GetPixel(x, y < 0 ? c.Height / 2 : y).ToArgb();
			}
		}

		/// <summary>Calls o's method of that name, public or not.</summary>
		public static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
		}

		public static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}
	}
}
