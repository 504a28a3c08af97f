/*
 * Draws a measurement display on a user control: a ten-division grid with axis labels, up to three
 * traces of pixel points, up to fifteen text lines, and marker and delta glyphs. Callers set the
 * data and grid ranges and allocate the trace buffers with SetDataRangeX. They then feed samples
 * through SetPoint or SetPointMax, which convert data values to pixels, and call Display to
 * request a repaint. Grid_Resize recomputes the pixel layout from the control size and rescales
 * the stored Y pixels. Grid_Paint renders everything into an off-screen bitmap and copies it to
 * the screen in one call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// Summary description for Grid.
	/// </summary>
	public class Grid : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Pixel span GridTop minus GridBottom. Screen Y grows downward, so it is negative once
		/// Grid_Resize puts the top above the bottom, and DataToGridY depends on that sign.
		/// </summary>
		public int GridRangeY;
		public int GridTop;
		public uint GridLeft;
		/// <summary>
		/// These defaults hold only until the first Grid_Resize; with GridTop at 0 they give that
		/// resize a positive old height of 125 to rescale from.
		/// </summary>
		public int GridBottom = 125;
		public uint GridRangeX = 200;
		public uint GridRight = 200;

		/// <summary>
		/// DataTop minus DataBottom; with the defaults set through SetDataRangeY it is -30 - (-120)
		/// = 90.
		/// </summary>
		public int DataRangeY;

        // value:  Mhz or Ms
		public uint DataRangeX;
        public uint DataLeft = 0;

        /// <summary>
        /// Sets the size of the per-trace arrays below and the trace loops in AllocateArrays,
        /// Grid_Resize and DrawData.
        /// </summary>
        public const int MAX_TRACES = 3;

		/// <summary>
		/// Used by Grid_Resize to size the top and bottom legend bands.
		/// </summary>
		public int DrawBottom = 150;
		public int DrawTop = 20;

		public bool DrawXLegend = false;

		public bool RoundBorder = true;

		/// <summary>
		/// Off-screen buffer, replaced by a control-sized bitmap on every resize with a nonzero
		/// size.
		/// </summary>
		private System.Drawing.Bitmap MemBmp = new System.Drawing.Bitmap(100, 100);
		private string[] GridString = new string[15];

		public int DataTop = -30;
		public int DataBottom = -120;
		public uint DataRight = 200;

		/// <summary>
		/// Per-trace buffers stay null until SetDataRangeX allocates them, which is why
		/// InitializePointsX and DrawData test for null.
		/// </summary>
		private short[][] Data = new short[MAX_TRACES][];
		private bool[] DataVisible = new bool[MAX_TRACES];
		/// <summary>
		/// Pixel coordinates of each trace; index n stands for data X value DataLeft + n.
		/// </summary>
		private Point[][] pts = new Point[MAX_TRACES][];
		private Pen[] TraceColor = new Pen[MAX_TRACES];

		RectangleF TopLegendRect = new RectangleF(0, 0, 100, 100);
		RectangleF BottomLegendRect = new RectangleF(0, 0, 100, 100);
		RectangleF LeftLegendRect = new RectangleF(0, 0, 100, 100);
		public string LeftLegendStr = "";
		public string TopLegendStr = "";
		public string BottomLegendStr = "";

		Pen BrightWhite = new Pen(Color.White);
		Pen BrightGreen = new Pen(Color.FromArgb(128, 255, 128));
		Pen BrightRed = new Pen(Color.FromArgb(255, 96, 96));
		Pen White = new Pen(Color.Gray);

		SolidBrush GridBrush = new System.Drawing.SolidBrush(Color.Yellow);
		SolidBrush LegendBrush = new System.Drawing.SolidBrush(Color.Yellow);

		private System.ComponentModel.IContainer components;

		Pen GridPen = new Pen(Brushes.Yellow, 1);
		Pen GridPen5 = new Pen(Brushes.Yellow, 5);
		public int YDivisions = 10;

		Point[] DiamondPoints = new Point[4];
		Point[] DeltaDiamondPoints = new Point[3];

		Color draw_color = Color.Yellow;
		Color legend_color = Color.Yellow;
		Color base_color = Color.Black;

		bool vlines = true;
		bool hlines = true;

		/// <summary>
		/// Attaches to the given parent and gives the three traces distinct pens; the trace buffers
		/// are not allocated here.
		/// </summary>
		public Grid(Control c)
		{
			InitializeComponent();
			Parent = c;
			this.Visible = true;
			this.Enabled = true;

            TraceColor[0] = new Pen(Color.Lime);
            TraceColor[1] = new Pen(Color.FromArgb(96, 96, 255));
            TraceColor[2] = new Pen(Color.FromArgb(255, 96, 96));
		}

		public void SetGridRangeX(uint left, uint right)
		{
			GridLeft = left;
			GridRight = right;
			// The subtraction is unsigned, so right is expected to be at least left.
			GridRangeX = GridRight - GridLeft;
		}

		public void SetGridRangeY(int top, int bottom)
		{
			GridTop = top;
			GridBottom = bottom;
			GridRangeY = GridTop - GridBottom;
		}

		public void SetDataRangeX(uint left, uint right)
		{
			DataLeft  = left;
			DataRight = right;
			DataRangeX = DataRight - DataLeft;
			// One slot per whole X unit with both ends included, so a range of 0..200 gives 201
			// points.
			AllocateArrays((uint)(DataRangeX + 1));
		}

		/// <summary>
		/// Replaces every trace's buffers and resets their points to the baseline, so any samples
		/// stored earlier are lost.
		/// </summary>
		private void AllocateArrays(uint size)
		{
			for (int a=0; a<MAX_TRACES; a++)
			{
				pts[a] = new Point[size];
				Data[a] = new short[size];
				InitializePoints(a);
			}
		}

		public void SetDataRangeY(int top, int bottom)
		{
			DataTop  = top;
			DataBottom = bottom;
			DataRangeY = DataTop - DataBottom;
		}

		double MinX;
		double MaxX;

		/// <summary>
		/// Feeds only the numeric labels under the vertical lines; it plays no part in the
		/// data-to-pixel mapping.
		/// </summary>
		public void SetLegendRangeX(double min, double max)
		{
			MinX = min;
			MaxX = max;
		}

		Point MarkerPoint;
		Point DeltaPoint;

		/// <summary>
		/// Stores only the pixel X. Grid_Paint draws the diamond when Settings.MarkerState is not
		/// MS_OFF.
		/// </summary>
		public void SetMarker(uint frequency)
		{
			MarkerPoint.X = (int)DataToGridX(frequency);
		}

		public void SetMarkerY(short rssi)
		{
			MarkerPoint.Y = (int)DataToGridY(rssi);
		}

		public void SetDelta(uint frequency)
		{
			DeltaPoint.X = (int)DataToGridX(frequency);
		}

		public void SetDeltaY(short rssi)
		{
			DeltaPoint.Y = (int)DataToGridY(rssi);
		}

		/// <summary>
		/// Left empty so the control is not erased. Grid_Paint fills the bitmap black and then
		/// copies it over the control.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// pos must be 0..14, the size of GridString.
		/// </summary>
		public void SetTextLine(int pos, string s)
		{
			GridString[pos] = s;
		}

		/// <summary>
		/// Resets a trace to a flat line on GridBottom, with each X taken from that index's data
		/// position. SetPointMax raises points up from this starting state.
		/// </summary>
		public void InitializePoints(int trace)
		{
			for (int a=0; a<pts[trace].Length; a++)
			{
				// Foolproof code for zero span or other stuff that looks at absolute time.
				pts[trace][a].X = (int)DataToGridX((uint)(a + DataLeft));
				pts[trace][a].Y = GridBottom;
			}
		}

		/// <summary>
		/// Recomputes only X and keeps the stored Y pixels, for use after the grid moves.
		/// </summary>
		public void InitializePointsX(int trace)
		{
			if (pts[trace] == null) return;
			for (int a=0; a<pts[trace].Length; a++)
			{
				pts[trace][a].X = (int)DataToGridX((uint)(a + DataLeft));
			}
		}

		Pen ThisPen;

		/// <summary>
		/// The drawing order puts later items on top: background and border, grid, traces, text,
		/// then markers.
		/// </summary>
		private void Grid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = Graphics.FromImage(MemBmp);

			// Clear Memory Bitmap
			ThisPen = BrightWhite;
			g.FillRectangle(Brushes.Black, ClientRectangle);
			if (RoundBorder)
			{
				{ Evrafen.Toolbox.DrawRoundRect(g, GridPen5, 10, 10, Width-20, Height-20, 20); }
			}

			DrawGrid(g);
			DrawData(g);

			// Text initial pass
			Font PosLegendFont = new Font(FontFamily.GenericMonospace, Height / 25, FontStyle.Regular, GraphicsUnit.Pixel);

			for (int a=0; a<15; a++)
			{ 
				if (GridString[a] != "")
				{
					g.DrawString(GridString[a], PosLegendFont, Brushes.White, (float)GridLeft + 5, GridTop + (a - 1) * (GridBottom - GridTop) / 10);
				}
			}

			if (Settings.MarkerState != Settings.MS_OFF) { DrawMarker(g); }
			if (Settings.DeltaState  != 0) { DrawDelta(g); }

            
			// MemBmp matches the control size only after Grid_Resize; before that it is 100 by
			// 100.
			e.Graphics.DrawImage(MemBmp, 0, 0);
			g.Dispose();
		}

		/// <summary>
		/// Draws eleven vertical and YDivisions+1 horizontal lines when they are enabled, or else
		/// two frame lines each way. It then adds the value labels and the three legend strings.
		/// </summary>
		private void DrawGrid(Graphics g)
		{
			uint gl = GridLeft;
			int gt = GridTop;
			uint gr = GridRight;
			int gb = GridBottom;
			int gh = gb - gt;

			// Large font for Legends
			Font PosLegendFont = new Font(FontFamily.GenericMonospace, Height / 25, FontStyle.Regular, GraphicsUnit.Pixel);
			StringFormat Aligner = new StringFormat();
			RectangleF LegendRect = new System.Drawing.RectangleF();

			uint x_step = (gr - gl) / 10;
			int y_step = (gb - gt) / 10;
			int x, y;

			if (vlines)
			{
				for (int a=0; a<11; a++)
				{
					x = (int)(gl + a * (gr - gl) / 10);
					g.DrawLine(GridPen, x, gt, x, gb);

					if (DrawXLegend)
					{
						switch (a)
						{
							case 0: case 5: case 10:
							{
								double val = MinX + a * (MaxX - MinX) / 10;
								LegendRect.Y = GridBottom;
								LegendRect.Width = Width / 5;

								if (a == 0) 
								{ 
									Aligner.Alignment = StringAlignment.Near; 
									LegendRect.X = GridLeft;
								}
								else if (a == 5)
								{
									Aligner.Alignment = StringAlignment.Center;
									LegendRect.X = x - LegendRect.Width / 2;
								}
								else 
								{
									LegendRect.X = GridRight - (Width * 2) / 10;
								}

								g.DrawString(val.ToString(), PosLegendFont, LegendBrush, LegendRect, Aligner);
								LegendRect.Width = Width / 10;
								Aligner.Alignment = StringAlignment.Far;
							}
							break;
						}
					}
				}
			}
			else
			{
				// With vertical lines off, only two edges are drawn, at x 10 and at 10 plus the
				// grid width, rather than at GridLeft.
				x = 10;
				g.DrawLine(GridPen, x, gt, x, gb);
				x = 10 + (int)gr - (int)gl;
				g.DrawLine(GridPen, x, gt, x, gb);
			}

			if (hlines)
			{
				// This label font scales with the grid height instead of the control height.
				Font NegLegendFont = new Font(FontFamily.GenericMonospace, gh / 25, FontStyle.Regular, GraphicsUnit.Pixel);
                Aligner.LineAlignment = StringAlignment.Near;
                Aligner.Alignment = StringAlignment.Near;

				int txtval = 0;
				for (int a=0; a<YDivisions+1; a++)
				{
					y = gt + a * (gb - gt) / YDivisions;
					g.DrawLine(GridPen, gl, y, gr, y);
					// Labels run from DataTop on the top line to DataBottom on the bottom line;
					// with -30, -120 and ten divisions, the second line reads -39.
					txtval = DataTop + a * (DataBottom - DataTop) / YDivisions;
					// Labels sit at half the left margin, raised by a fiftieth of the grid height.
					g.DrawString(txtval.ToString(), NegLegendFont, LegendBrush, GridLeft / 2, y - gh / 50, Aligner);
				}
			}
			else
			{
				y = 10;
				g.DrawLine(GridPen, gl, y, gr, y);
				y = 10 + ((int)gb - (int)gt);
				g.DrawLine(GridPen, gl, y, gr, y);
			}

			Aligner.Alignment = StringAlignment.Center;
			Aligner.LineAlignment = StringAlignment.Center;
			g.DrawString(TopLegendStr, PosLegendFont, LegendBrush, TopLegendRect, Aligner);
			g.DrawString(BottomLegendStr, PosLegendFont, LegendBrush, BottomLegendRect, Aligner);

			//LeftLegendStr
			Draw.BoxRotatedText(g, LeftLegendStr, 90, PosLegendFont, LegendBrush, LeftLegendRect);
		}

		/// <summary>
		/// Skips any trace whose Settings.Trace entry equals 4. DrawLines needs at least two
		/// points, hence the length test.
		/// </summary>
		private void DrawData(Graphics g)
		{
            for (int a=0; a<MAX_TRACES; a++)
			{
				if (Settings.Trace[a] != 4 )
				{
					if ( pts[a]!=null && pts[a].Length>1 ) { g.DrawLines(TraceColor[a], pts[a]); }
				}
			}
		}

		/// <summary>
		/// Diamond whose bottom tip is the marker point, 2h tall and 2h wide, with h a fortieth of
		/// the grid height; a 240-pixel grid gives h = 6, so the diamond reaches 12 pixels up.
		/// </summary>
		private void DrawMarker(Graphics g)
		{
			int h = Math.Abs(GridRangeY / 40);
			int h2 = h * 2;

			DiamondPoints[0].X = MarkerPoint.X;
			DiamondPoints[0].Y = MarkerPoint.Y - h2;
			DiamondPoints[1].X = MarkerPoint.X + h;
			DiamondPoints[1].Y = MarkerPoint.Y - h;
			DiamondPoints[2].X = MarkerPoint.X;
			DiamondPoints[2].Y = MarkerPoint.Y;
			DiamondPoints[3].X = MarkerPoint.X - h;
			DiamondPoints[3].Y = MarkerPoint.Y - h;

			g.FillPolygon(Brushes.White, DiamondPoints);
		}		

		/// <summary>
		/// Downward triangle with its tip on the delta point and 2h tall, its top edge reaching 75
		/// percent of 2h each side; h = 6 gives a height of 12 and a half-width of 9.
		/// </summary>
		private void DrawDelta(Graphics g)
		{
			int h = Math.Abs(GridRangeY / 40);
			int h2 = (h * 2);
			int hp = h2 * 75 / 100;

			DeltaDiamondPoints[0].X = DeltaPoint.X;
			DeltaDiamondPoints[0].Y = DeltaPoint.Y;
			DeltaDiamondPoints[1].X = DeltaPoint.X + hp;
			DeltaDiamondPoints[1].Y = DeltaPoint.Y - h2;
			DeltaDiamondPoints[2].X = DeltaPoint.X - hp;
			DeltaDiamondPoints[2].Y = DeltaPoint.Y - h2;

			g.FillPolygon(Brushes.White, DeltaDiamondPoints);
		}

		/// <summary>
		/// A zero-sized control is skipped, since a Bitmap can't be zero-sized. Otherwise the grid
		/// is laid out at 10 and 90 percent of the height and 10 and 95 percent of the width.
		/// Stored trace Y pixels are then moved onto the new grid and the legend rectangles placed.
		/// </summary>
		private void Grid_Resize(object sender, System.EventArgs e)
		{
			if (Width > 0 && Height > 0)
			{
				// The old top and height are saved before being overwritten, because the rescale
				// below needs them.
				int oldTop = GridTop, oldHeight = GridBottom - GridTop;
				MemBmp.Dispose();
				MemBmp = new Bitmap(Width, Height);
				GridTop    = Height / 10;
				GridBottom = (9 * Height) / 10;
				GridLeft = (uint)Width /10;
				GridRight  = (uint)95 * (uint)Width / 100;
				GridRangeY = GridTop - GridBottom;
				GridRangeX = GridRight - GridLeft;

				DrawTop = 0;
				DrawBottom = Height - 30;

				// X is recomputed, and the Y pixels already stored move onto the new grid.
				for (int a=0; a<MAX_TRACES; a++) { InitializePointsX(a); }
				// Y is mapped in proportion: with old top 30 and height 240, a point at 150
				// becomes 40 + 120 * 320 / 240 = 200 on a new grid from 40 to 360. The oldHeight
				// test prevents division by zero.
				for (int a=0; a<MAX_TRACES && oldHeight > 0; a++)
					for (int n=0; pts[a] != null && n<pts[a].Length; n++)
						pts[a][n].Y = GridTop + (pts[a][n].Y - oldTop) * (GridBottom - GridTop) / oldHeight;


				TopLegendRect.X = (int)GridLeft;
				TopLegendRect.Y = DrawTop;
				TopLegendRect.Width = GridRangeX;
				// The top legend fills the band between DrawTop and the grid top.
				TopLegendRect.Height = GridTop - DrawTop;
				BottomLegendRect.X = (int)GridLeft;
				// The bottom legend takes the lower half of the band between the grid bottom and
				// DrawBottom.
				BottomLegendRect.Y = (DrawBottom + GridBottom) / 2;
				BottomLegendRect.Height = (DrawBottom - GridBottom) / 2;
				BottomLegendRect.Width = GridRangeX;

				// Width takes the grid height and Height half the left margin, anchored at the
				// left edge at the grid bottom. DrawGrid draws LeftLegendStr into it turned by 90
				// degrees.
				LeftLegendRect.Width = (int)Math.Abs(GridRangeY);
				LeftLegendRect.Height = (int)GridLeft / 2;
				LeftLegendRect.X = 0;
				LeftLegendRect.Y = (int)GridBottom;
			}
		}

		/// <summary>
		/// Overwrites only the Y pixel of a point; x is ignored and the result is always 0.
		/// </summary>
		public int SetPoint( int trace, uint index, uint x, int y)
        {
            pts[trace][index].Y = DataToGridY(y);
            return 0;
		}

		/// <summary>
		/// Peak hold: a smaller pixel Y means a higher data value, so a point only rises until
		/// InitializePoints puts it back on GridBottom. X also moves to the given data X, and the
		/// result is always 0.
		/// </summary>
		public int SetPointMax( int trace, uint index, uint x, int y)
        {
            pts[trace][index].Y = Math.Min( DataToGridY(y), pts[trace][index].Y);
            pts[trace][index].X = (int)DataToGridX(x);

            return 0;
		}


		/// <summary>
		/// Invalidate only queues a repaint; Grid_Paint runs later, when the control processes the
		/// paint.
		/// </summary>
		public void Display()
		{
			Invalidate();
		}

		/// <summary>
		/// Linear map from DataLeft..DataRight onto the grid: with grid 50..475 and data 0..200, x
		/// 100 gives 425 * 100 / 200 + 50 = 262. A zero data range yields 0, and the result is
		/// clamped to 0..GridRight.
		/// </summary>
		private long DataToGridX(uint x)
		{
			int z = 0;
			if (DataRangeX > 0) { z = (int)(GridRangeX * (x - DataLeft) / DataRangeX + GridLeft); }
			return Math.Min(Math.Max(z, 0), GridRight);
		}

        /// <summary>
        /// With grid 30..270 and data -30..-120, y -75 gives -240 * -45 / 90 + 30 = 150, the
        /// middle. Values out of range are pinned to GridTop or GridBottom.
        /// </summary>
        private short DataToGridY(int y)
        {
            short z = (short)(GridRangeY * (y - DataTop) / DataRangeY + GridTop);
            return (short)Math.Min(Math.Max( z, GridTop), GridBottom);
        }

        /// <summary>
        /// Inverse of DataToGridX, clamped to DataLeft..DataRight.
        /// </summary>
        private long GridToDataX(uint x)
		{
			int z = (int)(DataRangeX * (x - GridLeft) / GridRangeX + DataLeft);
			return (Math.Min(Math.Max(z, (long)DataLeft), (long)DataRight));
		}

		/// <summary>
		/// Inverse of DataToGridY, clamped between DataBottom and DataTop.
		/// </summary>
		private long GridToDataY(uint y)
		{
			short z = (short)(DataRangeY * ((long)y - GridTop) / GridRangeY + DataTop);
			return (short)(Math.Max(Math.Min(z, DataTop), DataBottom));
		}

		/// <summary>
		/// Setting the colour rebuilds the grid pens and brush; the change shows on the next paint.
		/// </summary>
		public Color DrawColor
		{
			get { return draw_color; }
			set
			{
				draw_color = value;
				GridPen = new Pen (new SolidBrush(draw_color), 1);
				GridPen5 = new Pen(new SolidBrush(draw_color), 5);
				GridBrush =  new SolidBrush(draw_color);
			}
		}

		public Color LegendColor
		{
			get { return legend_color; }
			set
			{
				legend_color = value;
				LegendBrush =  new SolidBrush(legend_color);
			}
		}

		public Color BaseColor
		{ 
			get { return base_color; }
			set { base_color = value; }
		}

		/// <summary>
		/// Selects between the full lines and the two-line frame in DrawGrid.
		/// </summary>
		public bool VerticalLines
		{
			get { return vlines; }
			set { vlines = value; }
		}
		public bool HorizontalLines
		{
			get { return hlines; }
			set { hlines = value; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "Grid";
			this.Size = new System.Drawing.Size(542, 356);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Grid_Paint);
			this.Resize += new System.EventHandler(this.Grid_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
