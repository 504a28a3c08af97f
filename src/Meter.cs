using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// Horizontal level meter with a peak-hold mark, for antenna alignment. The scale runs from
	/// Min to Max dBm, as BarCoupler's does.
	/// </summary>
	public class Meter : UserControl
	{
		private const short Min = -110;
		private const short Max = -20;

		private short Value = Min;
		private short Peak = Min;
		private SolidBrush WhiteBrush = new SolidBrush(Color.White);
		private Pen WhitePen3 = new Pen(Color.White, 3);
		private Pen PeakPen = new Pen(Color.Red, 5);

		public string TopLegendStr = "";

		public Meter(Control c)
		{
			BackColor = Color.Black;
			DoubleBuffered = true;
			Paint += new PaintEventHandler(Meter_Paint);
			Parent = c;
		}

		/// <summary>
		/// The level now; a level above the peak also moves the peak.
		/// </summary>
		public void SetValue(short dBm)
		{
			Value = dBm;
			Peak = Math.Max(Peak, dBm);
			Invalidate();
		}

		public void SetPeak(short dBm)
		{
			Peak = dBm;
			Invalidate();
		}

		private float ToX(Rectangle r, short dBm)
		{
			dBm = Math.Max(Min, Math.Min(Max, dBm));
			return r.Left + (float)(dBm - Min) * r.Width / (Max - Min);
		}

		/// <summary>
		/// Legend on the top fifth, the bar in the middle, the scale and readings below it.
		/// </summary>
		private void Meter_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = new Rectangle(Width / 20, Height / 5, 9 * Width / 10, 2 * Height / 5);
			if (r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			Font f = new Font(FontFamily.GenericSansSerif, Math.Max(6, Math.Min(Height / 12, Width / 45)), FontStyle.Bold, GraphicsUnit.Pixel);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			g.DrawString(TopLegendStr, f, WhiteBrush, new RectangleF(0, 0, Width, r.Top), sf);
			g.FillRectangle(Brushes.Green, r.Left, r.Top, ToX(r, Value) - r.Left, r.Height);
			g.DrawRectangle(WhitePen3, r);
			g.DrawLine(PeakPen, ToX(r, Peak), r.Top, ToX(r, Peak), r.Bottom);
			for (short dBm = Min; dBm <= Max; dBm += 10)
			{
				g.DrawLine(Pens.White, ToX(r, dBm), r.Bottom, ToX(r, dBm), r.Bottom + Height / 20);
				g.DrawString(dBm.ToString(), f, WhiteBrush, new RectangleF(ToX(r, dBm) - Width / 20, r.Bottom + Height / 20, Width / 10, f.Height), sf);
			}
			g.DrawString(Value.ToString() + " dBm     Peak: " + Peak.ToString() + " dBm", f, WhiteBrush,
				new RectangleF(0, r.Bottom + Height / 20 + f.Height, Width, Height - r.Bottom - Height / 20 - f.Height), sf);
			f.Dispose();
		}
	}
}
