/*
 * Combines a BarCoupler in the left fifth with a Temporal view in the remaining four fifths, and
 * feeds both from one smoothed signal level. Callers push raw readings through SetPoint into a
 * running average. While Engage is in effect, the enabled timer passes the current average to both
 * children on each tick, or -200 once ten ticks go by without a new reading. Horizontal drags over
 * this control, and Slide events from either child, are raised again as this control's own Slide
 * event. The legend and range setters forward to whichever child displays that item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace ZallaRo
{
	public class TemporalWBar : UserControl
	{
		private IContainer components;
		private Timer timer1;

		private Temporal t;
		private BarCoupler b;
		private Int32 StartTrace;
		private Int32 x1;
        private Int32 y1;
        private Int32 x2;
        private Int32 y2;

        public class SlideEventArgs : EventArgs
        {
            private Int32 direction;
            public SlideEventArgs(Int32 direction)
            {
                this.direction = direction;
            }
            public Int32 Direction
            {
                get
                {
                    return direction;
                }
            }
        }
        public delegate void SlideEventHandler(Object sender, SlideEventArgs e);
        public event SlideEventHandler Slide;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timer1 = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // TemporalWBar
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.Blue;
            Name = "TemporalWBar";
            Size = new System.Drawing.Size(510, 303);
            MouseDown += new MouseEventHandler(TemporalWBar_MouseDown);
            Resize += new EventHandler(TemporalWBar_Resize);
            MouseUp += new MouseEventHandler(TemporalWBar_MouseUp);
            ResumeLayout(false);
        }

        /// <summary>
        /// These are the latest raw readings behind the running average, and rtot holds their sum.
        /// </summary>
        public LinkedList<Int16> ravg = new LinkedList<Int16>();
        private Double alpha = 0.25;
        /// <summary>
        /// The level stays at -300 until the first SetPoint call.
        /// </summary>
        private Int16 rssi = -300;
        private Boolean FirstVal = true;

		public TemporalWBar(Control c, System.Int32 traces, System.Int32 trace_index)
		{
			InitializeComponent();
			this.StartTrace = trace_index;
			ravg.Clear();

			this.Parent = c;
			//// CENTER THE TEMPORAL (RPM) DISPLAY
			this.t = new Temporal(this, traces, trace_index);
			t.Left = (2 * this.Width) / 10;
			t.Top = 0;
			t.Width = 8 * this.Width / 10;
			t.Height = this.Height;
			t.Visible = true;
			t.Enabled = true;
			t.Slide += new Temporal.SlideEventHandler(t_Slide);

			this.b = new BarCoupler(this, traces, trace_index);
			//// LEFT THE TEMPORAL (RPM) DISPLAY
			b.Left = 0;
			b.Top = 0;
			b.Width = 2 * Width / 10;
			b.Height = this.Height;
			b.Visible = true;
			b.Enabled = true;
			// The bar starts with a range of -110 to -20 and a value of -20; SetYRange replaces
			// the range later.
			b.Min = -110;
			b.Max = -20;
			b.Value = -20;
			b.Slide += new BarCoupler.SlideEventHandler(b_Slide);
		}
		private void b_Slide(Object sender, BarCoupler.SlideEventArgs e)
		{
			// The child's direction is passed on unchanged.
			OnSlide(new SlideEventArgs(e.Direction));
		}
		private void t_Slide(Object sender, Temporal.SlideEventArgs e)
		{
			OnSlide(new SlideEventArgs(e.Direction));
		}

		private void TemporalWBar_MouseDown(Object sender, MouseEventArgs e)
		{
			this.x1 = e.X;
            this.y1 = e.Y;
		}
		private void TemporalWBar_MouseUp(Object sender, MouseEventArgs e)
		{
			this.x2 = e.X;
            this.y2 = e.Y;
			// A drag of more than 50 px to the right raises Slide with 1, and more than 50 px to
			// the left raises it with -1; shorter drags raise nothing.
			if ((this.x2 - this.x1) > 50)
			{
				OnSlide(new SlideEventArgs(1));
			}
			if ((this.x2 - this.x1) < -50)
			{
				OnSlide(new SlideEventArgs(-1));
			}
		}
		protected virtual void OnSlide(SlideEventArgs e)
		{
			if (this.Slide != null) this.Slide(this, e);
		}

		private void TemporalWBar_Resize(Object sender, EventArgs e)
		{
			if ((this.t != null))
			{
				t.Left = (2 * Width) / 10;
				t.Top = 0;
				t.Width = (8 * Width) / 10;
				t.Height = this.Height;
			}
			if ((this.b != null))
			{
				b.Left = 0;
				b.Top = 0;
				b.Width = (2 * Width) / 10;
				b.Height = this.Height;
			}
		}
		public void ClearWatermarks()
		{
			this.t.ClearWatermarks();
		}
		public void Engage()
		{
			this.t.ClearWatermarks();
			this.RunTimer = true;
		}
		public void Disengage()
		{
			this.RunTimer = false;
		}
        private Boolean PointSet = false;
		/// <summary>
		/// Averages the new reading with up to four earlier ones, truncating toward zero. For
		/// readings -60, -70, -80, -90 and -100, the fifth call gives -400/5 = -80 and then drops
		/// -60. A following -50 gives -390/5 = -78. The history is cleared only on the very first
		/// call, and the method always returns 0.
		/// </summary>
		public Int32 SetPoint(Int16 y)
		{
            if (FirstVal)
            {
                ravg.Clear();
                rtot = 0;
                FirstVal = false;
            }
            ravg.AddLast(y);
            rtot += y;
            rssi = (Int16)(rtot / ravg.Count);
            if (ravg.Count >= 5)
            {
                rtot -= ravg.First.Value;
                ravg.RemoveFirst();
            }
            this.PointSet = true;
            return 0;
		}
		private Int16 ticker = 0;
		private Boolean RunTimer = false;
		/// <summary>
		/// The ticker counts ticks without a new reading, up to 10, and resets when a reading
		/// arrives. After ten silent ticks both children receive -200 instead of the stale average.
		/// </summary>
		private void timer1_Tick(Object sender, EventArgs e)
		{
			if (!this.RunTimer)
			{
				return;
			}
			if (!this.PointSet)
			{
				if (this.ticker < 10)
				{
					this.ticker++;
				}
			}
			else
			{
				this.PointSet = false;
				this.ticker = 0;
			}
			if (this.ticker < 10)
			{
				this.t.SetPoint(this.StartTrace, this.rssi);
				this.b.SetPoint(this.rssi);
			}
			else
			{
				this.t.SetPoint(this.StartTrace, -200);
				this.b.SetPoint(-200);
			}

		}
		public void SetTopLegend(String s)
		{
			if (t != null)
			{
				t.TopLegendStr = s;
			}
		}
		public void SetLeftLegend(String s)
		{
			if (b != null)
			{
				b.LeftLegendStr = s;
			}
		}
		public void SetRightLegend(String s)
		{
			if (t != null)
			{
				t.RightLegendStr = s;
			}
		}
		public void SetYRange(Int32 top, Int32 bottom)
		{
			if (t != null)
			{
				t.SetYRange(top, bottom);
			}
			if (b != null)
			{
				// The range is cast to Int16 for the bar, while the Temporal view receives the
				// Int32 values as given.
				b.Max = (Int16)top;
				b.Min = (Int16)bottom;
			}
		}
        private Int16 rtot = 0;
    }
}
