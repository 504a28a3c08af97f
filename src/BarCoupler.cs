/*
 * Draws a vertical level meter: ten numeric graduations from Max down to Min on the left, a bar
 * filled from the bottom in proportion to Value, a thick outline and a rotated legend. Bar[0]
 * holds the range and value used by every property and by the geometry, while Bar[StartTrace]
 * supplies only the fill colour. Callers set Value or call SetPoint, and both invalidate so the
 * Paint handler redraws; SetPoint also tracks low and high watermarks. A horizontal mouse drag of
 * more than 50 pixels raises Slide with +1 or -1.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZallaRo
{
	public class BarCoupler : System.Windows.Forms.UserControl
	{
		// class to hold bar properties.
		private class BarProps
		{
			public short Max;
			public short Min;
			public short Value;
			public Color Color;
			public string Text;
			/// <summary>
			/// Defaults span -120 to -20 with the value at the floor, so a fresh bar draws empty.
			/// </summary>
			public BarProps()
			{
				Max = -20;
				Min = -120;
				Value = -120;
				Color = Color.Green;
				Text = "";
			}
		}

		// bar state:
		private BarProps[] Bar = new BarProps[2];
		/// <summary>
		/// Index into Bar whose Color fills the bar; it must be 0 or 1, or painting throws.
		/// </summary>
		private int StartTrace;

		private Pen WhitePen1 = new Pen(Color.White, 1);
		private Pen WhitePen3 = new Pen(Color.White, 3);
		private Pen WhiteDashPen = new Pen(Color.White, 1);
		private SolidBrush WhiteBrush = new SolidBrush(Color.White);
		private Font Font10 = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold, GraphicsUnit.Point);
		private Font Font12 = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);

		private string _LeftLegendStr = "RSSI (dBm)";

		// history for watermarks:

		private Int16 LoWatermark = -20;
		/// <summary>
		/// Together with LoWatermark this starts inverted (low above high), so the first in-range
		/// reading replaces both, e.g. -70 is below -20 and above -110.
		/// </summary>
		private Int16 HiWatermark = -110;

		// mouse state.

		private int x1;
		private int y1;
		private int x2;
		private int y2;

		private System.ComponentModel.IContainer components;

		public string LeftLegendStr
		{
			get
			{
				return _LeftLegendStr;
			}
			set
			{
				_LeftLegendStr = value;
			}
		}

		/// <summary>
		/// trace_index picks the fill colour, green for 0 and red for 1; range and value still come
		/// from Bar[0].
		/// </summary>
		public BarCoupler(Control c, int traces, int trace_index)
		{
			InitializeComponent();

			Bar[0] = new BarProps();
			Bar[0].Color = Color.Green;
			Bar[1] = new BarProps();
			Bar[1].Color = Color.Red;
			StartTrace = trace_index;

			Init(c, System.Drawing.Color.White, Color.Black);
		}


		public BarCoupler(Control c, Color bar_color, Color back_color)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Bar[0] = new BarProps();
			Bar[0].Color = bar_color;
			Bar[1] = new BarProps();
			Init(c, bar_color, back_color);
		}

		private void Init(Control c, Color bar, Color back)
		{
			this.Parent = c;

			this.Visible = true;
			this.Enabled = true;

			this.BackColor = back;

			WhiteDashPen.DashStyle = DashStyle.Dash;
		}

		/// <summary>
		/// Changing Min or Max neither re-clamps Value nor invalidates; the new range appears on
		/// the next repaint.
		/// </summary>
		public Int16 Min
		{
			get
			{
				return Bar[0].Min;
			}
			set
			{
				Bar[0].Min = value;
			}
		}

		public Int16 Max
		{
			get
			{
				return Bar[0].Max;
			}
			set
			{
				Bar[0].Max = value;
			}
		}

		public Int16 Value
		{
			get
			{
				return Bar[0].Value;
			}
			set
			{
				// Clamps into [Min, Max], e.g. with the default range -5 stores -20 and -150
				// stores -120.
				Bar[0].Value = Math.Max(Math.Min(Bar[0].Max, value), Bar[0].Min);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Reads and writes Bar[0].Color, which fills the bar only when StartTrace is 0.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				return Bar[0].Color;
			}
			set
			{
				Bar[0].Color = value;
			}
		}

		/// <summary>
		/// Left empty because Bar_Paint fills the whole client area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		private void Bar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			Graphics g = e.Graphics;
			StringFormat f = new System.Drawing.StringFormat();

			f.Alignment = StringAlignment.Far;
			f.LineAlignment = StringAlignment.Center;

			// background.

			using (SolidBrush back = new SolidBrush(this.BackColor))
				g.FillRectangle(
					back,
					new Rectangle(0, 0, this.Width, this.Height));

			// draw the graduations.

			// coordinate system: the bar is 1/5 from the top of the window and bottom of the window
			// the graduations are labeled at the left of the bar.

			int BarHeight = 3 * this.Height / 5;
			int CurHeight = this.Height/5;
			int CurValue = Bar[0].Max;

			// Ten labels from Max downward but only nine lines; e.g. Height 500 gives BarHeight
			// 300 and rows every 33 px from y 100, and the default range steps labels by 100/9 =
			// 11, giving -20, -31 ... -119.
			for(int i = 0; i < 10; i++)
			{
				if(i < 9)
				{
					g.DrawLine(WhitePen1,
						2*this.Width/5, CurHeight,
						this.Width, CurHeight);
				}

				// The label box is centred vertically on its line and right-aligned within the
				// left 38% of the width, just short of the bar at 40%.
				g.DrawString(
					CurValue.ToString(), 
					Font10,
					WhiteBrush,
					new RectangleF(0, CurHeight - (BarHeight/18), (38*this.Width/100), (BarHeight / 9)),
					f);

				CurValue -= Math.Abs(Bar[0].Max - Bar[0].Min)/9;
				CurHeight += (BarHeight/9);
			}
			

			// Fill colour comes from Bar[StartTrace], the geometry from Bar[0].
			using (SolidBrush bar = new SolidBrush(Bar[StartTrace].Color))
				g.FillRectangle(bar, 
					GetBarRect());

			// draw the overlay:
			g.DrawRectangle(
				WhitePen3, 
				2 * this.Width / 5,
				this.Height / 5,
				3 * this.Width / 5, 
				3 * this.Height / 5);

			Draw.BoxRotatedText(g, _LeftLegendStr, 90,Font12, WhiteBrush, 
				new RectangleF(0, 4 * this.Height / 5, 3 * this.Height / 5, 2 * this.Width / 10));
			f.Dispose();
		}

		private Rectangle GetBarRect()
		{
			// bar is normalized:
			// point of maximum signal: 1/5 of window height.
			// point of minimum signal: 4/5 of window height.

			int HighPoint, LowPoint;
			int ret_y = 0;
			int ret_x = 0;
			int ret_width = 0;
			int ret_height = 0;
			
			HighPoint = 2 * this.Height /10;
			LowPoint = 8 * this.Height / 10;

			// now the magic.

			// Dev = Max - min
			// NormY = Mm * (value - min) + Bm

			int HighLowDiff = HighPoint - LowPoint;
			int MaxMinDiff = Bar[0].Max - Bar[0].Min;

			// Maps Min to LowPoint and Max to HighPoint, with HighLowDiff negative because y grows
			// downward; e.g. Height 500, default range, Value -70: -300*50/100 + 400 = 250, height
			// 150. Math.Max keeps the top at or below HighPoint. Max equal to Min makes the
			// divisor zero and throws.
			ret_y = Math.Max(HighPoint, 
				HighLowDiff * (Bar[0].Value - Bar[0].Min) / MaxMinDiff + LowPoint);

			// fixed, normed:
			ret_x = 2 * this.Width / 5;
			ret_width = 3 * this.Width / 5;

			// work backwards for the height.
			ret_height = LowPoint - ret_y;

			return new Rectangle(ret_x, ret_y, ret_width, ret_height);
		}

		/// <summary>
		/// Same linear mapping as GetBarRect but without the HighPoint limit, truncated to Int16.
		/// </summary>
		private Int16 NormalizeY(Int16 val)
		{
			int HighPoint = 2 * this.Height /10;
			int LowPoint = 8 * this.Height / 10;
			int HighLowDiff = HighPoint - LowPoint;
			int MaxMinDiff = Bar[0].Max - Bar[0].Min;

			return (Int16)(HighLowDiff * (val - Bar[0].Min) / MaxMinDiff + LowPoint);

		}
		public int SetPoint(Int16 y)
		{
			// Stores y without the clamp the Value setter applies, then passes the stored value to
			// the watermark tracker; always returns 0.
			Bar[0].Value = y;
			this.Invalidate();
			UpdateWatermarks(Bar[0].Value);
			return 0;
		}

		private void UpdateWatermarks(Int16 rssi)
		{
			if(rssi < LoWatermark)
			{
				// Watermarks are clamped into [Min, Max] even though the stored bar value is not.
				LoWatermark = Math.Min(Math.Max(rssi, Bar[0].Min),Bar[0].Max);
				
			}

			if(rssi > HiWatermark)
			{
				HiWatermark = Math.Min(Math.Max(rssi, Bar[0].Min),Bar[0].Max);
			}
			
		}

		public void ClearWatermarks()
		{
			// The next SetPoint below 0 sets the low mark and the next one above -120 sets the
			// high mark.
			LoWatermark = 0;
			HiWatermark = -120;
		}

		private Int16 GetHiWatermarkY()
		{
			Int16 BarTop = (Int16)(2 * this.Height / 10);

			// Returns the mapped y shifted down by a further 2*Height/10, cast back to Int16.
			return (Int16)(NormalizeY(HiWatermark) + BarTop);
		}

		private Int16 GetLoWatermarkY()
		{
			Int16 BarTop = (Int16)(2 * this.Height / 10);

			return (Int16)(NormalizeY(LoWatermark) + BarTop);
		}


		private void BarSingle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Press point kept for MouseUp to measure the drag against.
			x1 = e.X;
			y1 = e.Y;
		}

		private void BarSingle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only horizontal travel counts: more than 50 px right gives +1, more than 50 px left
			// gives -1, and shorter drags raise nothing.
			x2 = e.X;
			y2 = e.Y;
			// we need a slide event:
			if(x2 - x1 > 50)
			{
				OnSlide(new SlideEventArgs(1));
			}
			if(x2 - x1 < -50)
			{
				OnSlide(new SlideEventArgs(-1));
			}
		}

		// ================================================================
		// EVENTS:

		#region Events
		public class SlideEventArgs : EventArgs 
		{
			private int direction;

			public SlideEventArgs(int direction)
			{
				this.direction=direction;
			}
			public int Direction
			{
				get{return direction;}
			}
	
		}

		public delegate void SlideEventHandler(object sender, SlideEventArgs e);
		public event SlideEventHandler Slide;

		//The keyword protected indicates that an inherited class can 
		//call the method. The keyword virtual indicates that an inherited
		//class can override the method.
		//The keyword "protected virtual" is used instead of "protected" 
		//because you may not want inherited classes to call 
		//the method directly but just override it.
		protected virtual void OnSlide(SlideEventArgs e) 
		{
			// Copying to a local means an unsubscribe between the null check and the call cannot
			// leave the delegate null.
			SlideEventHandler handler = Slide;
			if(handler != null)
			{
				handler(this,e);
			}
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Both constructors call this first; it enables double buffering and attaches Bar_Paint
		/// and the mouse handlers, without which nothing is drawn and Slide never fires.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BarSingle
			// 
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.DoubleBuffered = true;
			this.Name = "BarSingle";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Bar_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BarSingle_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BarSingle_MouseUp);
			this.ResumeLayout(false);
		}

	}
}
