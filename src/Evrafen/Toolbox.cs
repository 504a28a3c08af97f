using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Evrafen
{
	/// <summary>
	/// Drawing, font fitting and byte packing helpers shared by every screen.
	/// </summary>
	public static class Toolbox
	{
		/// <summary>
		/// The largest font of font's family and style, from min to max points, whose rendering of
		/// sample fits box.
		/// </summary>
		public static Font MaxFont(double min, double max, Size box, string sample, Font font)
		{
			float best = (float)min;
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				float lo = (float)min, hi = (float)max;
				while (hi - lo > 0.5F)
				{
					float mid = (lo + hi) / 2;
					using (Font f = new Font(font.FontFamily, mid, font.Style, GraphicsUnit.Point))
					{
						SizeF s = g.MeasureString(sample, f);
						if (s.Width <= box.Width && s.Height <= box.Height)
						{
							best = mid;
							lo = mid;
						}
						else
						{
							hi = mid;
						}
					}
				}
			}
			return new Font(font.FontFamily, best, font.Style, GraphicsUnit.Point);
		}

		/// <summary>
		/// Makes the CheckedChanged handler of a flat, button-style CheckBox: the back colour alone
		/// shows the state, checkedColor when checked. Such a box sets no FlatAppearance.CheckedBackColor,
		/// since Mono paints that colour on the focused box once the pointer is off it, checked or not.
		/// </summary>
		public static EventHandler ShowChecked(Color checkedColor)
		{
			return delegate(object sender, EventArgs e)
			{
				CheckBox cb = (CheckBox)sender;
				cb.BackColor = cb.Checked ? checkedColor : Color.Empty;
			};
		}

		/// <summary>
		/// Draws the outline of a rectangle whose corners are arcs of the given radius.
		/// </summary>
		public static void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
		{
			float d = radius * 2;
			if (width <= d || height <= d)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddArc(x, y, d, d, 180, 90);
				path.AddArc(x + width - d, y, d, d, 270, 90);
				path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
				path.AddArc(x, y + height - d, d, d, 90, 90);
				path.CloseFigure();
				g.DrawPath(p, path);
			}
		}

		/// <summary>
		/// Draws a rounded frame just outside a child control, on its parent's Graphics.
		/// </summary>
		public static void EnclosingRoundRect(Graphics g, Pen p, Control c)
		{
			float margin = p.Width + 2;
			DrawRoundRect(g, p, c.Left - margin, c.Top - margin, c.Width + 2 * margin, c.Height + 2 * margin, margin * 2);
		}

		/// <summary>
		/// Write values as a Big Endian stream of bytes at position.
		/// </summary>
		public static void ToBytes(ushort value, ref byte[] buffer, int position)
		{
			buffer[position] = (byte)(value >> 8);
			buffer[position + 1] = (byte)value;
		}

		public static void ToBytes(short value, ref byte[] buffer, int position)
		{
			ToBytes((ushort)value, ref buffer, position);
		}

		public static void ToBytes(uint value, ref byte[] buffer, int position)
		{
			ToBytes((ushort)(value >> 16), ref buffer, position);
			ToBytes((ushort)value, ref buffer, position + 2);
		}
	}
}
