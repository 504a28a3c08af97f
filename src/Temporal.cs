using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// Scrolling time trace: each SetPoint moves a trace one step left and appends the new level,
	/// drawn on a grid the way TemporalGrid and Grid draw theirs, with the high and low watermarks
	/// since ClearWatermarks. A sideways drag raises Slide.
	/// </summary>
	public class Temporal : UserControl
	{
		/// <summary>
		/// Points per trace, as on TemporalGrid.
		/// </summary>
		private const int POINTS = 160;
		private const short NO_SIGNAL = -200;

		private short[][] Data;
		private int StartTrace;
		private short DataTop = -20;
		private short DataBottom = -110;
		private short HiWatermark;
		private short LoWatermark;
		private Pen[] TraceColor = { new Pen(Color.Yellow, 2), new Pen(Color.Cyan, 2), new Pen(Color.Red, 2) };
		private Pen GridPen = new Pen(Color.Gray, 1);
		private Pen WatermarkPen = new Pen(Color.White, 1);
		private SolidBrush LegendBrush = new SolidBrush(Color.Lime);
		private int x1;

		public string TopLegendStr = "";
		public string RightLegendStr = "";

		public Temporal(Control c, int traces, int trace_index)
		{
			StartTrace = trace_index;
			Data = new short[Math.Max(traces, trace_index + 1)][];
			for (int i = 0; i < Data.Length; i++)
			{
				Data[i] = new short[POINTS];
				for (int n = 0; n < POINTS; n++)
				{
					Data[i][n] = NO_SIGNAL;
				}
			}
			ClearWatermarks();
			BackColor = Color.Black;
			DoubleBuffered = true;
			WatermarkPen.DashStyle = DashStyle.Dash;
			Paint += new PaintEventHandler(Temporal_Paint);
			MouseDown += (s, e) => x1 = e.X;
			MouseUp += new MouseEventHandler(Temporal_MouseUp);
			Parent = c;
		}

		public class SlideEventArgs : EventArgs
		{
			private int direction;
			public SlideEventArgs(int direction)
			{
				this.direction = direction;
			}
			public int Direction
			{
				get { return direction; }
			}
		}
		public delegate void SlideEventHandler(object sender, SlideEventArgs e);
		public event SlideEventHandler Slide;

		private void Temporal_MouseUp(object sender, MouseEventArgs e)
		{
			// More than 50 px right gives +1, more than 50 px left gives -1, as on BarCoupler.
			SlideEventHandler handler = Slide;
			if (handler != null && Math.Abs(e.X - x1) > 50)
			{
				handler(this, new SlideEventArgs(e.X > x1 ? 1 : -1));
			}
		}

		/// <summary>
		/// Scrolls the trace one step and appends y, clamped to the Y range; -200 means no signal
		/// and leaves a gap.
		/// </summary>
		public int SetPoint(int trace, short y)
		{
			short[] d = Data[trace];
			Array.Copy(d, 1, d, 0, POINTS - 1);
			if (y != NO_SIGNAL)
			{
				y = Math.Max(DataBottom, Math.Min(DataTop, y));
				HiWatermark = Math.Max(HiWatermark, y);
				LoWatermark = Math.Min(LoWatermark, y);
			}
			d[POINTS - 1] = y;
			Invalidate();
			return 0;
		}

		public void ClearWatermarks()
		{
			// Low starts above and high below the range, so the next level sets both.
			HiWatermark = short.MinValue;
			LoWatermark = short.MaxValue;
		}

		public void SetYRange(int top, int bottom)
		{
			DataTop = (short)top;
			DataBottom = (short)bottom;
			Invalidate();
		}

		private Rectangle GridRect()
		{
			return new Rectangle(Width / 20, Height / 10, 8 * Width / 10, 8 * Height / 10);
		}

		private float ToY(Rectangle r, short y)
		{
			return r.Top + (float)(DataTop - y) * r.Height / (DataTop - DataBottom);
		}

		private void Temporal_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = GridRect();
			if (r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			Font f = new Font(FontFamily.GenericSansSerif, Math.Max(6, r.Height / 20), FontStyle.Bold, GraphicsUnit.Pixel);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			// Ten divisions each way; the Y labels run from DataTop down to DataBottom.
			for (int i = 0; i <= 10; i++)
			{
				int y = r.Top + i * r.Height / 10;
				int x = r.Left + i * r.Width / 10;
				g.DrawLine(GridPen, r.Left, y, r.Right, y);
				g.DrawLine(GridPen, x, r.Top, x, r.Bottom);
				g.DrawString((DataTop - i * (DataTop - DataBottom) / 10).ToString(), f, LegendBrush,
					new RectangleF(r.Right, y - f.Height, Width - r.Right, 2 * f.Height), sf);
			}
			g.DrawString(TopLegendStr, f, LegendBrush, new RectangleF(0, 0, Width, r.Top), sf);
			Draw.BoxRotatedText(g, RightLegendStr, 90, f, LegendBrush,
				new RectangleF(Width - (Width - r.Right) / 2, r.Bottom, r.Height, (Width - r.Right) / 2));

			if (HiWatermark >= LoWatermark)
			{
				g.DrawLine(WatermarkPen, r.Left, ToY(r, HiWatermark), r.Right, ToY(r, HiWatermark));
				g.DrawLine(WatermarkPen, r.Left, ToY(r, LoWatermark), r.Right, ToY(r, LoWatermark));
			}

			for (int t = 0; t < Data.Length; t++)
			{
				for (int n = 1; n < POINTS; n++)
				{
					if (Data[t][n - 1] != NO_SIGNAL && Data[t][n] != NO_SIGNAL)
					{
						g.DrawLine(TraceColor[t % TraceColor.Length],
							r.Left + (float)(n - 1) * r.Width / (POINTS - 1), ToY(r, Data[t][n - 1]),
							r.Left + (float)n * r.Width / (POINTS - 1), ToY(r, Data[t][n]));
					}
				}
			}
			f.Dispose();
		}
	}
}
