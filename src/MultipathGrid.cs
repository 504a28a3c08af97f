/*
 * Draws one trace over a labelled grid in a Windows Forms control and turns horizontal mouse drags
 * into slide events. Callers set the data and pixel ranges, allocate the point array, write
 * samples through SetPoint or SetPointMax, and call Display to repaint. Those setters convert data
 * values to pixel coordinates through DataToGridX and DataToGridY. Grid_Resize recomputes the grid
 * rectangle as fixed fractions of the control size, rebuilds the off-screen bitmap and refits the
 * fonts. Grid_Paint renders everything into that bitmap and copies it to the screen in one step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
    public class MultipathGrid : UserControl
    {
        public int GridTop;
        public int GridHeight;
        public int GridLeft;
        /// <summary>
        /// DataRangeX, DataRangeY, GridRangeX and GridRangeY are cached differences that every
        /// conversion divides by, so they must be recomputed whenever an endpoint changes, as the
        /// constructors, the Set methods and Grid_Resize do.
        /// </summary>
        public double DataRangeY;
        public double DataRangeX;
        public double DataLeft;
        private short[] Data;
        private Point[] pts;
        private StringFormat sfv;
        private int HighlightBegin;
        private int LastX, LastY;
        private int CurrentX, CurrentY;
        private bool Down;
        private int x1, y1, x2, y2;
        private IContainer components = null;
        #region public variables
        public bool DrawYLegend = true;
        public bool DrawTracker = true;
        public int GridRangeX = 200;
        /// <summary>
        /// Pixel Y grows downward while data values grow upward, so GridRangeY (GridTop -
        /// GridBottom) is negative, -125 with these defaults, while DataRangeY is positive; the
        /// opposite signs flip the axis in the Y conversions.
        /// </summary>
        public int GridRangeY = -125;
        public int GridBottom = 125;
        public int GridRight = 200;
        /// <summary>
        /// Fifteen text rows drawn over the grid by Grid_Paint; SetTextLine writes them by index,
        /// so a position outside 0 to 14 throws.
        /// </summary>
        private readonly string[] GridString = new string[15];
        public double DataTop = -30;
        public double DataBottom = -120;
        public double DataRight = 200;
        RectangleF TopLegendRect = new RectangleF(0, 0, 100, 100);
        RectangleF BottomLegendRect = new RectangleF(0, 0, 100, 100);
        RectangleF LeftLegendRect = new RectangleF(0, 0, 100, 100);
        public string LeftLegendStr = "";
        public string TopLegendStr = "";
        public string BottomLegendStr = "";
        private int HighlightEnd = 200;
        #endregion         
        private readonly Pen p = new Pen(Color.White, 3);
        /// <summary>
        /// Back buffer for Grid_Paint; Grid_Resize replaces it with one matching the control size,
        /// so the painted image covers the whole client area.
        /// </summary>
        private Bitmap MemBmp = new Bitmap(100, 100);
        private readonly Pen GridPen = new Pen(Color.DarkGreen, 1);
        private readonly Pen CrossPen = new Pen(Color.Yellow, 2);
        private readonly Pen BrightWhite = new Pen(Color.White);
        private readonly Pen BrightGreen = new Pen(Color.FromArgb(128, 255, 128));
        private readonly Pen BrightRed = new Pen(Color.FromArgb(255, 96, 96));
        private readonly Pen Gray = new Pen(Color.Gray);
        private readonly Pen LimePen = new Pen(Color.Lime);
        private readonly Pen DarkRed = new Pen(Color.DarkRed, 2);
        private readonly Pen DarkGreen = new Pen(Color.DarkGreen, 2);
        private readonly Pen DarkBlue = new Pen(Color.DarkBlue, 2);
        private readonly Pen Black = new Pen(Color.Black, 2);
        private readonly Pen FatAquaPen = new Pen(Color.Aqua, 5);
        private Font LegendFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);
        private Font TopLegendFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);
        private Font BottomLegendFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);
        private Font LeftLegendFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);
        private readonly SolidBrush BlackBrush = new SolidBrush(Color.Black);
        private readonly SolidBrush LimeBrush = new SolidBrush(Color.Lime);
        /// <summary>
        /// Outer drawing limits used only to place the top and bottom legend boxes; DrawBottom
        /// follows the height on resize.
        /// </summary>
        private int DrawTop = 25;
        private int DrawBottom = 250;

        public MultipathGrid()
        {
            InitializeComponent();
            // With the field defaults this gives DataRangeX = 200 - 0 = 200 and DataRangeY = -30 -
            // (-120) = 90.
            DataRangeX = (DataRight - DataLeft);
            DataRangeY = (DataTop - DataBottom);

            sfv = new StringFormat(StringFormatFlags.DirectionVertical)
                      {
                          LineAlignment = StringAlignment.Center,
                          Alignment = StringAlignment.Center
                      };
            // Points are laid out once here with the default grid ranges and are laid out again by
            // Grid_Resize once the real size is known.
            AllocateArrays(2000);
        }

        #region Constructor

        public MultipathGrid(Control c)
        {
            InitializeComponent();
            Parent = c;
            // GridTop and GridLeft are still 0 here, so this reproduces the initializer values,
            // -125 and 200.
            GridRangeY = (GridTop - GridBottom);
            GridRangeX = (GridRight - GridLeft);
            DataRangeX = (DataRight - DataLeft);
            DataRangeY = (DataTop - DataBottom);
            AllocateArrays(2000);
            sfv = new StringFormat(StringFormatFlags.DirectionVertical)
                      {
                          LineAlignment = StringAlignment.Center,
                          Alignment = StringAlignment.Center
                      };
        }

        #region Old constructors
        public MultipathGrid(Control c, ushort GridType)
        {
            InitializeComponent();
            Parent = c;
            GridRangeY = (GridTop - GridBottom);
            GridRangeX = (GridRight - GridLeft);
            DataRangeX = (DataRight - DataLeft);
            DataRangeY = (DataTop - DataBottom);
            AllocateArrays(2000);
        }
        #endregion
        #endregion

        #region Return Events
        public class ReturnEventArgs : EventArgs
        {
            private readonly int y;
            private readonly int x;

            public ReturnEventArgs(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public int X
            {
                get { return x; }
            }

            public int Y
            {
                get { return y; }
            }
        }
        public delegate void ReturnEventHandler(object sender, ReturnEventArgs e);
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot leave a null to invoke.
            ReturnEventHandler handler = Return;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        public void SetGridRangeX(int left, int right)
        {
            GridLeft = left;
            GridRight = right;
            // Only the range fields change; point X positions keep their old pixels until
            // InitializePoints or InitializePointsX runs, and the next resize overwrites all of
            // these values.
            GridRangeX = GridRight - GridLeft;
        }
        public void SetGridRangeY(int top, int bottom)
        {
            GridTop = top;
            GridBottom = bottom;
            GridRangeY = (GridTop - GridBottom);
            // GridHeight is the positive pixel height used for drawing, the negation of
            // GridRangeY.
            GridHeight = GridBottom - GridTop;
        }
        public void SetDataRangeX(uint left, uint right)
        {
            DataLeft = left;
            DataRight = right;
            DataRangeX = (DataRight - DataLeft);
        }
        public void AllocateArrays(uint size)
        {
            pts = new Point[size];
            Data = new short[size];
            // Reallocation discards earlier samples; every point restarts at the baseline
            // GridBottom.
            InitializePoints();
        }
        public void SetDataRangeY(int top, int bottom)
        {
            DataTop = top;
            DataBottom = bottom;
            DataRangeY = (DataTop - DataBottom);
        }

        /// <summary>
        /// Left empty so the control is not erased before each paint; Grid_Paint fills the whole
        /// buffer itself, which avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {    
        }

        public void InitializePoints()
        {
            for (uint n = 0; n < pts.Length; n++)
            {
                // Index n stands for data X value n + DataLeft, so point positions are evenly
                // spaced columns and, after clamping, every column past the right edge lands on
                // GridRight.
                pts[n].X = DataToGridX((uint)(n + DataLeft));
                // GridBottom is the lowest pixel row, so a reset trace lies flat on the bottom
                // edge and SetPointMax can only raise it.
                pts[n].Y = GridBottom;
            }
        }
        public void InitializePointsX(int trace)
        {
            // Only X is recomputed, so Y values already set keep their pixel rows across a resize.
            if (pts == null) { return;}
            for (int n = 0; n < pts.Length; n++)
            {
                pts[n].X = DataToGridX((uint)(n + DataLeft));
            }
        }
        public void SetTextLine(int pos, string s)
        {
            GridString[pos] = s;
        }

        public void MarkHighlightBegin(uint x)
        {
            HighlightBegin = DataToGridX(x);
        }

        public void MarkHighlightEnd(uint x)
        {
            HighlightEnd = DataToGridX(x);
        }
        /// <summary>
        /// Only Y is written; X keeps the column set by InitializePoints, and an index at or beyond
        /// the allocated size throws.
        /// </summary>
        public int SetPoint(uint index, uint x, int y)
        {
            pts[index].Y = DataToGridY(y);
            return 0;
        }
        public int SetPointMax(uint index, uint x, int y)
        {
            // Smaller pixel Y means a higher data value, so taking the minimum keeps the peak seen
            // at this index until the points are reset.
            pts[index].Y = Math.Min(DataToGridY(y), pts[index].Y);
            pts[index].X = DataToGridX(x);
            return 0;
        }
        public void Display()
        {
            // Invalidate only queues a repaint; drawing happens later in Grid_Paint.
            Invalidate();
        }
        private int DataToGridX(double x)
        {
            // Example with an 800-wide control (GridLeft 80, GridRight 720, GridRangeX 640) and
            // data 0 to 200: x = 100 gives 640 * 100 / 200 + 80 = 400; the result is clamped to
            // 0..GridRight.
            var a = (int)(GridRangeX * (x-DataLeft) / DataRangeX + GridLeft);
            return Math.Min(Math.Max(a, 0), GridRight);
        }
        private int DataToGridY(double y)
        {
            // Example with a 600-high control (GridTop 90, GridRangeY -420) and data -30 to -120:
            // y = -75 gives -420 * (-45) / 90 + 90 = 300, then it is clamped to
            // GridTop..GridBottom.
            var a = (int)(GridRangeY * (y - DataTop) / DataRangeY + GridTop);
            return Math.Min(Math.Max(a,GridTop), GridBottom);
        }
        private double GridToDataX(int x)
        {
            double a = DataRangeX * (x - GridLeft) / GridRangeX + DataLeft;
            return Math.Min(Math.Max(a, DataLeft), DataRight);
        }
        private double GridToDataY(int y)
        {
            var a = DataRangeY * (y - GridTop) / GridRangeY + DataTop;
            // The clamp assumes DataTop lies above DataBottom, as with the defaults.
            return Math.Max(Math.Min(a, DataTop), DataBottom);
        }

        private void Grid_Paint(object sender, PaintEventArgs e)
        {
            int x, y;
            var sfLeft = new StringFormat();
            var r = new RectangleF {X = 0, Width = Width/10, Height = Height/20};
            // All drawing goes into MemBmp and is copied to the screen in one DrawImage at the
            // end.
            Graphics g = Graphics.FromImage(MemBmp);
            g.FillRectangle(BlackBrush, ClientRectangle);
            sfLeft.Alignment = StringAlignment.Center;
            sfLeft.LineAlignment = StringAlignment.Center;
            g.DrawString(TopLegendStr, TopLegendFont, LimeBrush, TopLegendRect, sfLeft);
            g.DrawString(BottomLegendStr, BottomLegendFont, LimeBrush, BottomLegendRect, sfLeft);
            Draw.BoxRotatedText(g, LeftLegendStr, 90, LeftLegendFont, LimeBrush, LeftLegendRect);
            
            sfLeft.Alignment = StringAlignment.Far;
            // Two colour bands fill the grid height: dark red from 10% to 26% of the width, then
            // dark green for 64% more, ending at 90%, which is GridRight.
            int hold = 1000*Width/10000;
            int endpoint = 1600*Width/10000;
            g.FillRectangle(Brushes.DarkRed, hold, GridTop, endpoint, GridHeight);
            hold += endpoint;
            endpoint = 6400*Width/10000;
            g.FillRectangle(Brushes.DarkGreen, hold, GridTop, endpoint, GridHeight);

            x = 26*Width/100;
			int x_neg = x;

            sfLeft.Alignment = StringAlignment.Far;
			double v = DataTop;

			// Pass -1 draws the eleven horizontal lines and the Y labels; passes 0 to 10 draw
			// vertical lines every 8% of the width, from 10% to 90%.
			for (int i = -1; i < 11; i++)
            {
                x = Width / 10 + i * 8 * Width / 100;
                for (int j = 0; j <= 10; j++)
                {
                    y = GridTop + j * GridHeight / 10;
					if (i == -1 && DrawYLegend)
					{
						// Labels step down by a tenth of the data span; with defaults j = 3 gives
						// -30 - 3 * 90 / 10 = -57.
						v = DataTop - j*(DataTop-DataBottom)/10;
						r.X = 0;
						r.Y = y-r.Height/2f;
						// The label box is Width/10 wide, right-aligned and vertically centred on
						// the line, so the numbers end at the left edge of the grid.
						g.DrawString(v.ToString(), LegendFont, LimeBrush, r, sfLeft);
					}
                    if (i == -1)
                    {
                        g.DrawLine(Pens.Gray, Width/10, y, 9*Width/10, y);
                    }
                }
                if (i > -1)
                {
					// Lines right of the red/green boundary are green and the rest blue; for a
					// width of 800, i = 2 lands exactly on 208, so i = 0 to 2 are blue.
					if (x > x_neg)
						g.DrawLine(Pens.Green, x, GridTop, x, GridBottom);
					else
						g.DrawLine(Pens.Blue, x, GridTop, x, GridBottom);

					int pts_offset = pts.Length*100/80;
					// With 2000 points pts_offset is 2500, so labels run -2, 23, 48 and so on up
					// to 248 at i = 10.
					int value = i*pts_offset/100-2;
                    r.X = x - r.Width/2;
                    r.Y = GridBottom;
                    sfLeft.Alignment = StringAlignment.Center;
                    g.DrawString(value.ToString(), LegendFont, LimeBrush, r, sfLeft);
                    sfLeft.Alignment = StringAlignment.Far;
                }

            }
            {
                // DrawLines needs at least two points.
                if (pts != null && pts.Length >= 2)
                    g.DrawLines(Pens.White, pts);
            }

            g.DrawRectangle(Pens.Gray, new Rectangle(GridLeft, GridTop, GridRangeX, GridHeight));
            for (int n = 0; n < 15; n++)
            {
                if (GridString[n] != "")
                {
                    // Row n is placed (n - 1) tenths of the grid height below GridTop, so row 0
                    // sits one tenth above the grid and row 1 at its top edge.
                    g.DrawString(GridString[n], LegendFont, LimeBrush, (float)(GridLeft + 5), (float)(GridTop + (n - 1) * (GridBottom - GridTop) / 10));
                }
            }
            e.Graphics.DrawImage(MemBmp, 0, 0);
            g.Dispose();
            sfLeft.Dispose();
        }

        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void Grid_Resize(object sender, EventArgs e)
        {
            // A minimized or zero-sized control would make an invalid bitmap, so nothing is
            // recomputed then.
            if (Width > 0 && Height > 0)
            {
                Size size;
                MemBmp.Dispose();
                MemBmp = new Bitmap(Width, Height);
                // For 800 by 600: GridTop 90, GridBottom 510, GridLeft 80, GridRight 720, giving
                // GridRangeY -420, GridHeight 420 and GridRangeX 640.
                GridTop = 15*Height/100;
                GridBottom = 85*Height/100;
                GridLeft = 1*Width/10;
                GridRight = 9*Width/10;
                GridRangeY = (GridTop - GridBottom);
                GridHeight = GridBottom - GridTop;
                GridRangeX = (GridRight - GridLeft);
                DrawTop = 25;
                DrawBottom = Height - 30;
                for (int n = 0; n < 3; n++)
                    InitializePointsX(n);
                size = new Size(Width/10, Height/20);
                // The axis font is fitted by Toolbox.MaxFont to one label cell, Width/10 by
                // Height/20, using a nine-character sample and bounds of 8 and 24.
                LegendFont = Toolbox.MaxFont(8.0f, 24.0f, size, "XXXXXXXXX", LegendFont);
                TopLegendRect.X = GridLeft;
                TopLegendRect.Y = DrawTop;
                TopLegendRect.Width = GridRangeX;
                // The top legend takes the upper half of the gap between DrawTop and GridTop; for
                // a height of 600 that is (90 - 25) / 2 = 32 pixels.
                TopLegendRect.Height = (GridTop - DrawTop)/2;
                size = new Size((int)TopLegendRect.Width, (int)TopLegendRect.Height);
                TopLegendFont = Toolbox.MaxFont(8.0f, 24.0f, size, TopLegendStr, TopLegendFont);
                BottomLegendRect.X = GridLeft;
                // The bottom legend takes the lower half of the gap between GridBottom and
                // DrawBottom; for a height of 600 it starts at 540 and is 30 pixels high.
                BottomLegendRect.Y = (DrawBottom + GridBottom)/2;
                BottomLegendRect.Height = (DrawBottom - GridBottom)/2;
                BottomLegendRect.Width = GridRangeX;
                size = new Size((int) BottomLegendRect.Width, (int) BottomLegendRect.Height);
                BottomLegendFont = Toolbox.MaxFont(8.0f, 24.0f, size, BottomLegendStr, BottomLegendFont);
                // Width matches the grid height and height is half the left margin because
                // Grid_Paint draws this legend rotated by 90 degrees.
                LeftLegendRect.Width = Math.Abs(GridRangeY);
                LeftLegendRect.Height = GridLeft/2;
                LeftLegendRect.X = 0;
                LeftLegendRect.Y = GridBottom;
                size = new Size((int) LeftLegendRect.Width, (int) LeftLegendRect.Height);
                LeftLegendFont = Toolbox.MaxFont(8.0f, 24.0f, size, LeftLegendStr, LeftLegendFont);
            }
        }
        #region Slide Events
        public class SlideEventArgs : EventArgs
        {
            private readonly int direction;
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
        protected virtual void OnSlide(SlideEventArgs e)
        {
            SlideEventHandler handler = Slide;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        private void MultipathGrid_MouseDown(object sender, MouseEventArgs e)
        {
            Down = true;
            x1 = e.X;
            y1 = e.Y;
        }

        private void MultipathGrid_MouseUp(object sender, MouseEventArgs e)
        {
            Down = false;
            x2 = e.X;
            y2 = e.Y;
            // Only a horizontal drag of more than 50 pixels counts: right raises +1, left raises
            // -1, and exactly 50 or vertical movement raises nothing.
            if ((x2 - x1) > 50)
                OnSlide(new SlideEventArgs(+1));
            if ((x2 - x1) < -50)
                OnSlide(new SlideEventArgs(-1));
        }

        private void MultipathGrid_MouseMove(object sender, MouseEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The back buffer is owned by this control and replaced on each resize, so it is
            // released here along with the designer components.
            if (disposing) MemBmp.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.DarkSeaGreen;
            Name = "MultipathGrid";
            Paint += new PaintEventHandler(Grid_Paint);
            MouseMove += new MouseEventHandler(MultipathGrid_MouseMove);
            MouseDown += new MouseEventHandler(MultipathGrid_MouseDown);
            Resize += new EventHandler(Grid_Resize);
            MouseUp += new MouseEventHandler(MultipathGrid_MouseUp);
            ResumeLayout(false);
        }
    }
}
