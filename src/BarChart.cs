/*
 * Draws a bar chart of indexed, coloured bars on a black panel, with a titled grid and numeric
 * y-axis labels. Callers add, replace or remove bars by index through methods that take a writer
 * lock on the shared DataPoints list. Painting copies that list under a reader lock and maps each
 * bar from data to pixel coordinates by linear scaling with clamping. It draws grid and bars into
 * an off-screen bitmap, then copies that bitmap to the screen. Resize recomputes the grid bounds
 * and the bitmap, and a one-second timer drops bars whose last packet is older than the configured
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using Evrafen;

namespace ZallaRo
	{
	/// <summary>
	/// Summary description for BarChart.
	/// </summary>
	public class BarChart : System.Windows.Forms.UserControl
		{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created with components as its container, so disposing components in Dispose also
		/// disposes this timer; it runs from construction with a 1000 ms interval and calls
		/// WatchDog.
		/// </summary>
		private System.Windows.Forms.Timer WatchDogTimer;

		public BarChart(Control c)
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The control attaches itself to the given parent here, so callers do not need to add
			// it to a Controls collection.
			Parent = c;
     		Visible = true;
	   		Enabled = true;

	   		// sf centres text both ways inside a rectangle; DrawGrid uses it for the title and
	   		// DrawData for each bar's label box.
	   		sf.LineAlignment = StringAlignment.Center;
	   		sf.Alignment = StringAlignment.Center;
			}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			if( disposing )
				{
				if (components != null)
					{
					// components holds WatchDogTimer, so this also stops the watchdog ticks.
					components.Dispose();
					}
				}
			base.Dispose( disposing );
			}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			this.WatchDogTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// WatchDogTimer
			//
			this.WatchDogTimer.Enabled = true;
			this.WatchDogTimer.Interval = 1000;
			this.WatchDogTimer.Tick += new System.EventHandler(this.WatchDogTimer_Tick);
			//
			// BarChart
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ForeColor = System.Drawing.Color.Lime;
			this.Name = "BarChart";
			this.Size = new System.Drawing.Size(726, 520);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BarChart_Paint);
			this.Resize += new System.EventHandler(this.BarChart_Resize);
			this.ResumeLayout(false);

			}
		#endregion
//***************************************************************************************************************
//	Add a bar
//***************************************************************************************************************
		public void AddBar(int index, int value, Color color)
			{
			DataPoint dp;
			try
				{
  				// The acquire sits outside the inner try, so a lock timeout, which
  				// ReaderWriterLock reports as an exception, skips the release of a lock never
  				// held; the outer catch swallows it and the bar is not added.
  				rwl.AcquireWriterLock(1000);
				try
					{
					// IndexMatch reads this field, so it must be set right before FindIndex while
					// the lock is held.
					IndexToMatch = index;
					// FindIndex returns -1 when no bar has this index, so bars stay unique by X:
					// adding index 5 twice replaces the first bar's value and colour instead of
					// adding a second bar.
					int match_index = DataPoints.FindIndex(IndexMatch);
					if(match_index >= 0)
						{
						DataPoints[match_index] = new DataPoint(index,   value, color);
						}
					else
						{
						// A new bar is appended, so list order is arrival order; DrawData draws in
						// this order, and later bars cover earlier ones where they overlap.
						dp = new DataPoint(index,   value, color);
						DataPoints.Add(dp);
						}
					}
				finally
					{
	    			rwl.ReleaseWriterLock();
	      			}
				}

			catch(Exception e)
				{
				}
			}
//***************************************************************************************************************
//	Clear bars
//***************************************************************************************************************
		public void ClearBars()
			{
			try
				{
				// Same locking pattern as AddBar: if the lock is not obtained within 1000 ms,
				// nothing is cleared and no error reaches the caller.
				rwl.AcquireWriterLock(1000);
				try
					{
					DataPoints.Clear();
					}
				finally
					{
					rwl.ReleaseWriterLock();
					}
				}

			catch (Exception e)
				{
				}
			}
//***************************************************************************************************************
//	Remove a point
//***************************************************************************************************************
		public void RemoveBar(int index)
			{
			int point_index;
			try
				{
				rwl.AcquireWriterLock(1000);
				try
					{
					IndexToMatch = index;
					// An index with no matching bar leaves the list unchanged.
					point_index = DataPoints.FindIndex(IndexMatch);
					if(point_index>=0)
					   	{
					   	DataPoints.RemoveAt(point_index);
					   	}
					}
				finally
					{
	    			rwl.ReleaseWriterLock();
	      			}
				}

			catch(Exception e)
				{
				}
			}
//***************************************************************************************************************
//	Find index match
//***************************************************************************************************************
		private bool IndexMatch(DataPoint dp)
		   	{
		   	// A bar's index is stored as the X of its point, so matching is on p.X against the
		   	// field set by the caller.
		   	if( IndexToMatch == dp.p.X )
		   	   	return true;
		   	else
		   	   	return false;
		   	}
//***************************************************************************************************************
//	Set the Grid Range X
//***************************************************************************************************************
		public void SetGridRangeX(uint left, uint right)
			{
     		GridLeft = left;
     		GridRight = right;
     		// The difference is unsigned, so right must be at least left for GridRangeX to be a
     		// usable width.
     		GridRangeX = GridRight - GridLeft;
			}
//***************************************************************************************************************
//	Set the Grid Range Y
//***************************************************************************************************************
		public void SetGridRangeY(int top, int bottom)
			{
     		GridTop = top;
     		GridBottom = bottom;
     		// In screen coordinates top is the smaller y, so GridRangeY is negative, for example
     		// 52 - 468 = -416; that sign is what puts DataTop at the top of the grid.
     		GridRangeY = GridTop - GridBottom;
			}
//***************************************************************************************************************
//	Set the Data Range X
//***************************************************************************************************************
		public void SetDataRangeX(uint left, uint right)
			{
     		DataLeft = left;
     		DataRight = right;
     		// DataToGridX skips scaling while this is 0, so every bar lands at x = 0 until a
     		// non-empty range is set.
     		DataRangeX = DataRight - DataLeft;
			}
//***************************************************************************************************************
//	Set the Data Range Y
//***************************************************************************************************************
		public void SetDataRangeY(int top, int bottom)
			{
     		DataTop = top;
     		DataBottom = bottom;
     		// With the defaults -30 and -120 this gives 90; DataToGridY divides by it, so it must
     		// be nonzero before bars are drawn.
     		DataRangeY = DataTop - DataBottom;
			}
//***************************************************************************************************************
//	Override default paint event so we don't have to mess with the windows background refresh
//***************************************************************************************************************
		protected override void OnPaintBackground(PaintEventArgs e)
			{
			}
//***************************************************************************************************************
//	Convert a data structure point to screen coordinates
//***************************************************************************************************************
		private short Normalize(double y)
			{
			short y2;

	        // Same linear map as DataToGridY, but it takes a double so fractional data values
	        // scale before the result is truncated.
	        y2 = (short)(GridTop + (short)(GridRangeY * (y-DataTop) / DataRangeY));

			return((short) Math.Min(Math.Max(y2, GridTop), GridBottom));
			}
//***************************************************************************************************************
//	Normal paint overridden event.
//***************************************************************************************************************
		private void BarChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
			Graphics baseg; 		//	this is the main graphics object for the drawing destination

    		// All drawing goes into MemBmp first and reaches the screen in one DrawImage, which
    		// together with the empty OnPaintBackground keeps the panel from flickering.
    		baseg = Graphics.FromImage(MemBmp);
      		ThisPen = BrightWhite;

    		// Background painting is suppressed, so the whole client area has to be cleared here,
    		// or old bars would remain on the bitmap.
    		baseg.FillRectangle(new SolidBrush(Color.Black), this.ClientRectangle);
    		baseg.DrawRectangle(White, this.ClientRectangle);
      		DrawGrid(baseg);
 			DrawData(baseg);

 			// MemBmp has the control's size after any Resize; before the first one it is 100 by
 			// 100 and only that corner is drawn.
 			e.Graphics.DrawImage(MemBmp, 0, 0);

			baseg.Dispose();
 			}
//***************************************************************************************************************
//	The actual expression of our graphics screen.  The parent will be doing the painting.
//***************************************************************************************************************
		private void DrawGrid(Graphics g)
			{
     		int 	x,
		   			y,
		   			step,
		   			i;

     		int		offset;

     		// Local copies of the bounds set by BarChart_Resize: with a 726 by 520 control they
     		// are 72, 52, 716 and 468.
     		int X0 = (int)GridLeft;
     		int Y0 = GridTop;
     		int X1 = (int)GridRight;
     		int Y1 = GridBottom;
     		// Unlike GridRangeY, this span is positive (468 - 52 = 416), which the font and label
     		// offsets below need.
     		int rangeY = GridBottom-GridTop;

     		g.DrawString(TopTitle, topfont, Brushes.Lime, toprect, sf);

     		// Eleven vertical lines at integer steps: 644 / 10 = 64, so lines fall at 72, 136, ...
     		// 712, and the last one sits a few pixels left of X1.
     		step   = (X1 - X0) / 10;

     		if(VerticalLines == true)
       		for( i = 0; i <= 10; i++ )
	  			{
	   			x = X0 + (i * step);
	   			g.DrawLine(GridPen, x, Y0, x, Y1);
	   			}
     		else
	 			{
				x = X0;
	  			g.DrawLine(GridPen, x, Y0, x, Y1);
				x = X1;
	  			g.DrawLine(GridPen, x, Y0, x, Y1);
	  			}

     		if(HorizontalLines == true)
	 			{
		  		Font nf = new Font(FontFamily.GenericMonospace,
							   		rangeY / 25,
							   		FontStyle.Regular,
							   		GraphicsUnit.Pixel);

	  			// The starting font is rangeY / 25 pixels; Toolbox.MaxFont gets a box as wide as
	  			// the left margin minus 10 and a tenth of the grid height, with sample text
	  			// "XXXXX", and its result replaces nf.
	  			nf = Toolbox.MaxFont(4, 72,  new Size((int)(GridLeft-10), rangeY/10), "XXXXX", nf );

       			offset = 0;
		   		for( i = 0; i <= 10; i+=2 )
					{
					// i steps by 2, so six lines are drawn at 0%, 20%, ... 100% of the grid
					// height.
					y = Y0 + (i * (Y1 - Y0)/ 10);
					g.DrawLine(GridPen, X0, y, X1, y);
					// Labels run from DataTop to DataBottom: with -30 and -120 they read -30, -48,
					// -66, -84, -102 and -120 from top to bottom.
					offset = DataTop + i * (DataBottom - DataTop) / 10;
					// Each label starts 10 px from the left edge and is lifted by rangeY / 20,
					// half its row's box height, so the text is roughly centred on its line.
					g.DrawString(String.Format("{0:D02}",offset), nf, Brushes.Lime, 10, y-rangeY/20);
		    		}
 		 		}
 		 	else
				{
				// Without horizontal lines only two lines are drawn, at y = 10 and 10 pixels below
				// the grid height, measured from the top of the control rather than from GridTop.
				y = 10;
				g.DrawLine(GridPen, X0, y, X1, y);
				y = 10+(Y1 - Y0);
				g.DrawLine(GridPen, X0, y, X1, y);
				}

			}
//***************************************************************************************************************
//	Plot the data
//***************************************************************************************************************
		private void DrawData(Graphics g)
			{
			int x, y;
			string s = "";
			Rectangle r;
			int l = GridTop, b = GridBottom;
			SolidBrush color_brush = null;
			Pen color_pen = null;

			try
				{
				rwl.AcquireReaderLock(1000);
				List<DataPoint>	dps;
				try
					{
					// The list is copied while the reader lock is held and drawing uses the copy,
					// so AddBar and the watchdog are blocked only for the copy, not for the whole
					// paint.
					dps = new List<DataPoint>(DataPoints);
					}
				finally
					{
					rwl.ReleaseReaderLock();
					}

				foreach(DataPoint dp in dps)
					{
					color_brush = new SolidBrush(dp.color);
					x = (int)(DataToGridX((uint)dp.p.X));
					y = (int)(DataToGridY(dp.p.Y));
					// Each bar is 5 px wide and runs from its mapped top down to the grid bottom;
					// a value at or below DataBottom gets zero height.
					g.FillRectangle(color_brush, x, y, 5, b-y);
					// The label box is a twentieth of the control width, centred on the bar, and
					// sits just above the bar's top: for 726 by 520 it is 36 by 52, starting 18 px
					// left and 52 px above.
					r = new Rectangle(x-this.Width/40, y-this.Height/10, this.Width/20, this.Height/10);
					g.FillRectangle(Brushes.Black, r);
					color_pen = new Pen(Brushes.Lime, 2);
					g.DrawRectangle(color_pen, r);
					// The starting font is 40% of the box height; MaxFont gets limits 4 and 14,
					// the box size and "XXXXX", and its result becomes ThisFont for this label.
					using (Font fit = new Font(FontFamily.GenericMonospace, 4*r.Height/10, FontStyle.Regular, GraphicsUnit.Pixel))
						ThisFont = Toolbox.MaxFont(4, 14, r.Size, "XXXXX", fit);
					s = dp.p.X.ToString();
					g.DrawString(s, ThisFont, Brushes.Lime, r, sf);
					// Brush, pen and label font are made fresh for each bar and freed here; an
					// exception anywhere in the loop ends drawing of the remaining bars without
					// reporting it.
					color_brush.Dispose(); color_pen.Dispose(); ThisFont.Dispose();
					}
				}
			catch(Exception e)
				{
				}
			}
//***************************************************************************************************************
//	Convert simple data coordinates to screen coordinates.
//***************************************************************************************************************
		private long DataToGridX(uint x)
    		{
	    	int r;

			r = 0;
    	    // Example: GridLeft 72, GridRangeX 644, DataLeft 0, DataRangeX 200; x = 100 gives 644
    	    // * 100 / 200 + 72 = 394.
    	    if(DataRangeX != 0)
     		   {
       		   r = (int)((GridRangeX * (x-DataLeft))/ DataRangeX + GridLeft);
              }

     		// The lower clamp is 0 rather than GridLeft, so only the right side is held inside the
     		// grid.
     		return (long)(Math.Min((long)(Math.Max(r,0)), (long)(GridRight)));
    		}
//***************************************************************************************************************
//	Convert simple data coordinates to screen coordinates.
//***************************************************************************************************************
		private  Int16 DataToGridY(int y)
    		{
     		short r;

    		// Example with grid 52..468 and data -30..-120: y = -75 gives (-416 * -45) / 90 + 52 =
    		// 260; -30 maps to 52 and -120 to 468.
    		r = (short)((GridRangeY * (y - DataTop)) / DataRangeY + GridTop);

    		// Clamping to [GridTop, GridBottom] assumes GridTop is not above GridBottom in value,
    		// which BarChart_Resize keeps.
    		return((short) Math.Min(Math.Max(r, GridTop), GridBottom));
    		}
//***************************************************************************************************************
//	Convert screen coordinates to simple data coordinates
//***************************************************************************************************************
		private  long GridToDataX(uint x)
    		{
    		// Inverse of DataToGridX: pixel x is scaled back into the data range and held to
    		// [DataLeft, DataRight].
    		return(Math.Min( Math.Max( (int)((DataRangeX * (x - GridLeft))/ GridRangeX + DataLeft),
							 (long)DataLeft), (long)DataRight));
			}
//***************************************************************************************************************
//	Convert screen coordinates to simple data coordinates
//***************************************************************************************************************
		private  long GridToDataY(uint y)
    		{
		    // Inverse of DataToGridY; the Min with DataTop then Max with DataBottom keeps the
		    // result between them while DataTop is the larger value, for example within -120..-30.
		    return( (short)Math.Max(Math.Min( (short)((DataRangeY * (y - GridTop)) / GridRangeY + DataTop),
                             DataTop), DataBottom) );
    		}
//***************************************************************************************************************
//	Public members
//***************************************************************************************************************
		public Color ForeColor
			{
	    	get
				{
				return fore_color;
				}
	    	set
				{
				fore_color = value;
				// InitializeComponent sets ForeColor to Lime through this property, after the
				// field initialisers run, so the grid pen is Lime rather than the initial Yellow
				// unless changed later.
				GridPen = new Pen(new SolidBrush(fore_color),1);
				}
			}

		public Color BackColor
			{
      		get
				{
  				return back_color;
				}
      		set
				{
  				// The value is only stored and returned; BarChart_Paint fills with Color.Black.
  				back_color = value;
				}
			}
		public bool VerticalLines
			{
			get
				{
				return vlines;
				}
			set
				{
   				// Read by DrawGrid; the setter does not invalidate, so a change shows on the next
   				// paint.
   				vlines = value;
				}
			}

		public bool HorizontalLines
			{
			get
				{
   				return hlines;
				}
			set
				{
  				// Read by DrawGrid to choose the labelled lines or the two fixed lines; like
  				// VerticalLines, it needs a later repaint to take effect.
  				hlines = value;
				}
			}
//***************************************************************************************************************
//	Private definitions and methods
//***************************************************************************************************************
		private Bitmap MemBmp = new Bitmap(100, 100);
    	/// <summary>
    	/// These fields are public and are also set by BarChart_Resize and the range setters;
    	/// setting a bound directly leaves its stored range unchanged.
    	/// </summary>
    	public  uint GridRangeX = 200;
 		public  int GridRangeY;
 		public  int GridTop;
 		public  uint GridLeft;
 		public  int GridBottom = 125;
 		public  uint GridRight = 200;
		private RectangleF toprect = new RectangleF(0,0,0,0);
		private Font topfont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold, GraphicsUnit.Point);
		public	string TopTitle = "";

		string[] GridString = new string[15];

 		/// <summary>
 		/// DataRangeY and DataRangeX stay 0 until SetDataRangeY and SetDataRangeX are called.
 		/// </summary>
 		public int DataTop = -30;
 		public int DataRangeY;
 		public int DataBottom = -120;
 		/// <summary>
 		/// Scratch input for IndexMatch, written only while the writer lock is held.
 		/// </summary>
 		private int IndexToMatch;
 		public uint DataRangeX;
 		public uint DataRight = 200;
 		public uint DataLeft;

 		private Pen ThisPen;
		private short[][] Data = new short[3][];
		private bool[] DataVisible = new bool[3];
		private Point[][] pts = new Point[3][];

    	private Pen[] TraceColor = new Pen[3];

		private Pen BrightWhite  = new Pen(Color.White);
		private Pen BrightGreen  = new Pen(Color.FromArgb(128,255,128));
		private Pen BrightRed    = new Pen(Color.FromArgb(255,96,96));

		private Pen White  = new Pen(Color.White, 2);
		private HatchBrush SemiRed = new HatchBrush(HatchStyle.Percent20, Color.FromArgb(255, 0, 0));
		private HatchBrush SemiGreen = new HatchBrush(HatchStyle.Percent20, Color.FromArgb(255, 255, 255));
		private HatchBrush SemiBlue = new HatchBrush(HatchStyle.Percent20, Color.FromArgb(0, 0, 255));

		private Pen GridPen = new Pen(Brushes.Yellow, 1);

		/// <summary>
		/// Shared between callers and painting; every read or write goes through rwl.
		/// </summary>
		private List<DataPoint> DataPoints = new List<DataPoint>();
		private Font ThisFont = new Font(FontFamily.GenericSerif, 18, FontStyle.Bold);
		private StringFormat sf = new StringFormat();

		private ReaderWriterLock rwl = new ReaderWriterLock();

		private Color fore_color = Color.Yellow;
		private Color  back_color = Color.Black;
		private bool   vlines = true;
		private bool   hlines = true;
		private void BarChart_Resize(object sender, System.EventArgs e)
			{
			// A zero width or height would make the Bitmap constructor throw, as can happen while
			// the control is minimised or collapsed.
			if(Width > 0 && Height > 0)
				{
     			MemBmp.Dispose();
     			MemBmp = new Bitmap(Width,Height);
     			// The grid takes the middle 80% of the height; the left 10% of the width holds the
     			// y labels, and 10 px stays free on the right.
     			GridTop = Height/10;
     			GridBottom = 9*Height/10;
     			GridLeft = (uint)(Width/10);
     			GridRight = (uint)(Width-10);
     			GridRangeY = GridTop - GridBottom;
     			GridRangeX = GridRight - GridLeft;
		   		// The title box lies directly above the grid and spans its width.
		   		toprect.X = GridLeft;
		   		toprect.Width = GridRangeX;
		   		toprect.Y = 0;
		   		toprect.Height = GridTop;
		   		// The title font gets limits 8 and 20 for the title box, so changing TopTitle only
		   		// affects the font size after the next resize.
		   		topfont = Toolbox.MaxFont(8, 20,  new Size((int)GridRangeX, GridTop), TopTitle, topfont );
				}
			}
//***************************************************************************************************************
//	Remove any data points that haven't been updated in a while
//***************************************************************************************************************
		public bool WatchDog(int fall_off_time)
			{
			// Taken once, so every point is measured against the same instant.
			DateTime now = DateTime.Now;
			TimeSpan delta;
			DataPoint dp_remove = null;
			bool remove = false;
			bool need_update = false;

			try
				{
   				rwl.AcquireWriterLock(1000);
   				try
      				{
      				// A List cannot be changed while foreach enumerates it, so each pass only
      				// records a stale point, the last one found, and removes it after the pass;
      				// the scan repeats until a pass finds none, taking n + 1 passes for n stale
      				// points.
      				while(true)
         				{
         				foreach(DataPoint dp in DataPoints)
            				{
          		  			delta = now - dp.last_packet;
        					if(delta.TotalSeconds > fall_off_time)
            					{
            					dp_remove = dp;
            					remove = true;
            					need_update = true;
            					}
            				}

        				if(remove == false) break;

       					DataPoints.Remove(dp_remove);
       					remove = false;
       					}
      				}
   				finally
      				{
      				rwl.ReleaseWriterLock();
      				}
      			}
			catch(Exception e)
				{
				}
   			// True when at least one point was removed; false also when the lock times out, since
   			// nothing was scanned.
   			return(need_update);
   			}

		private void WatchDogTimer_Tick(object sender, EventArgs e)
			{
   			// A setting of 0 turns the timeout off; any other value is the allowed age in seconds.
   			if(Settings.WiFiDropOff != 0)
      			{
	   			if(WatchDog(Settings.WiFiDropOff) == true)
		  			{
	      			Invalidate();
		   			}
				}
			}
		}
	}
