/*
 * Draws a scrolling trace over a fixed background image, with new samples entering at the right
 * edge. SetPoint maps each value to a pixel row with NormalizeY and shifts the older rows left.
 * Display only invalidates; the Paint handler copies the background from an image list into an
 * off-screen bitmap, draws each visible trace with DrawLines and copies the bitmap to the screen.
 * Grid fields are pixel coordinates and data fields are value coordinates, and the Normalize
 * methods map values to pixels. The Set methods recompute each range field from its ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo {
    public class TemporalGrid : UserControl {
        public const int GT_NORMAL = 0;        // normal oscilloscope-like grid
        public const int GT_SMALL = 1;        // smaller display

        private System.ComponentModel.IContainer components = null;
        private ImageList imageList1;
        private ImageList imageList2;

        /// <summary>
        /// Holds the pixel-row span, GridTop minus GridBottom. It is negative by default (0 - 120 =
        /// -120) because the top of the grid has the smaller row number.
        /// </summary>
        public short GridRangeY;

        public short GridRangeX = 160;
        public short GridTop;
        public short GridBottom = 120;
        public short GridLeft = 0;
        public short GridRight = 161;
        private short GridType = GT_NORMAL;
        private string[] GridString = new string[15];

        /// <summary>
        /// Holds the value span, DataTop minus DataBottom; by default -30 - (-110) = 80.
        /// </summary>
        public short DataRangeY;
        public short DataTop = -30;
        public short DataBottom = -110;
        public short DataRangeX = 160;
        public short DataLeft = 0;
        public short DataRight = 160;

        /// <summary>
        /// Per-trace storage for three traces; AllocateArrays fills only index 0.
        /// </summary>
        private short[][] Data = new short[3][];
        private bool[] DataVisible = new bool[3];
        private Point[][] pts = new Point[3][];

        private Pen[] TraceColor = new Pen[3];
        private Pen p = new Pen(Color.White);
        /// <summary>
        /// Off-screen bitmaps that match the two background sizes: 161×120 for the normal grid and
        /// 152×64 for GT_SMALL.
        /// </summary>
        private Bitmap MemBmp = new Bitmap(161, 120);
        private Bitmap MemBmp2 = new Bitmap(152, 64);

        /// <summary>
        /// Sets up the normal grid, 161×120 pixels for 160 samples, with only trace 0 shown. Ranges
        /// are computed before AllocateArrays because InitializePoints divides by DataRangeX.
        /// </summary>
        public TemporalGrid(Control c) {
            InitializeComponent();
            this.Parent = c;
            GridRangeY = (short)(GridTop - GridBottom);
            GridRangeX = (short)(GridRight - GridLeft);
            DataRangeX = (short)(DataRight - DataLeft);
            DataRangeY = (short)(DataTop - DataBottom);
            DataVisible[0] = true;
            DataVisible[1] = false;
            DataVisible[2] = false;
            AllocateArrays(160);
            TraceColor[0] = new Pen(Color.FromArgb(0, 0, 192));
            TraceColor[1] = new Pen(Color.FromArgb(96, 96, 255));
            TraceColor[2] = new Pen(Color.FromArgb(255, 96, 96));
        }
        
        /// <summary>
        /// Moves the grid edges to 151 and 63 and sizes the control to 152×64 to match the smaller
        /// background, then sets up the rest as for the normal grid.
        /// </summary>
        public TemporalGrid(Control c, short type) {
            InitializeComponent();
            this.Parent = c;
            GridType = type;
            GridBottom = 64-1;
            GridRight = 152-1;
            this.Height = 64;
            this.Width = 152;
            GridRangeY = (short)(GridTop - GridBottom);
            GridRangeX = (short)(GridRight - GridLeft);
            DataRangeX = (short)(DataRight - DataLeft);
            DataRangeY = (short)(DataTop - DataBottom);
            DataVisible[0] = true;
            DataVisible[1] = false;
            DataVisible[2] = false;
            AllocateArrays(160);
            TraceColor[0] = new Pen(Color.FromArgb(0, 0, 192));
            TraceColor[1] = new Pen(Color.FromArgb(96, 96, 255));
            TraceColor[2] = new Pen(Color.FromArgb(255, 96, 96));
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemporalGrid));
            this.imageList1 = new ImageList();
            this.imageList2 = new ImageList();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new Size(161, 120);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add((Image)resources.GetObject("resource"));
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new Size(152, 64);
            this.imageList2.Images.Clear();
            this.imageList2.Images.Add((Image)resources.GetObject("resource1"));
            // 
            // TemporalGrid
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Name = "TemporalGrid";
            this.Size = new Size(161, 120);
            this.Paint += new PaintEventHandler(this.TemporalGrid_Paint);
            this.ResumeLayout(false);
        }
        
        // set the trace and data value
        public int SetPoint(int trace, short y) {
            // Scrolls only the Y values of trace 0 one place left; X positions stay fixed and the
            // newest sample lands at the last index.
            int last = pts[0].Length - 1;
            for (int i = 0; i < last; i++) {
                pts[0][i].Y = pts[0][i + 1].Y;
            }
            pts[0][last].Y = NormalizeY(y);
            return 0;
        }

        /// <summary>
        /// Changes only the mapping. Existing point X values are recomputed only by SetDataRangeX,
        /// so call this before it.
        /// </summary>
        public void SetGridRangeX(short left, short right) {
            GridLeft = left;
            GridRight = right;
            GridRangeX = (short)(GridRight - GridLeft);
        }

        /// <summary>
        /// Rows already stored keep their old Y. Only samples added later by SetPoint use the new
        /// range, and InitializePoints reads GridBottom for the empty trace.
        /// </summary>
        public void SetGridRangeY(short top, short bottom) {
            GridTop = top;
            GridBottom = bottom;
            GridRangeY = (short)(GridTop - GridBottom);
        }

        /// <summary>
        /// DataRangeX is set before reallocation because InitializePoints divides by it. The new
        /// arrays hold one point per value starting at DataLeft, and earlier samples are dropped.
        /// </summary>
        public void SetDataRangeX(short left, short right) {
            DataLeft = left;
            DataRight = right;
            DataRangeX = (short)(DataRight - DataLeft);
            AllocateArrays(DataRangeX);
        }

        // allocate Data[] and pts[] arrays
        private void AllocateArrays(short size) {
            pts[0] = new Point[size];
            Data[0] = new short[size];
            InitializePoints(0);
        }

        public void SetDataRangeY(short top, short bottom) {
            DataTop = top;
            DataBottom = bottom;
            DataRangeY = (short)(DataTop - DataBottom);
        }

        // convert the data value location to point on the grid
        public void InitializePoints(int trace) {
            // Each point gets its fixed column and starts on GridBottom, so an empty trace draws
            // as a flat line along the bottom row.
            for (int i = 0; i < pts[trace].Length; i++) {
                pts[trace][i].X = NormalizeX((short)(i + DataLeft));
                pts[trace][i].Y = GridBottom;
            }
        }

        // trigger paint event
        public void Display() {
            this.Invalidate();
        }

        // normalized to normal grid dimensions
        private short NormalizeX(short x) {
            // With the defaults, x = 80 gives (161 * 80) / 160 + 0 = 80 after integer division.
            // The result is then clamped to 0..GridRight.
            int temp = (GridRangeX * (x - DataLeft)) / DataRangeX + GridLeft;
            return (short)Math.Min(Math.Max(temp, 0), GridRight);
        }

        private short NormalizeY(short y) {
            // Not clamped, so values beyond DataTop or DataBottom map outside the grid rows. With
            // the defaults, y = -30 gives row 0, y = -110 gives row 120 and y = -70 gives (-120 *
            // (-40)) / 80 = 60.
            int temp = (GridRangeY * (y - DataTop)) / DataRangeY + GridTop;
            return (short)temp;
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            // no paint so double buffering does not flicker
            // screen drawing is done on mem bitmap and flipped to screen during the paint event
        }

        private void TemporalGrid_Paint(object sender, PaintEventArgs e) {
            Graphics gImage;

            // The grid type picks both the background image and the bitmap it is drawn into; the
            // 152×64 pair is used only for GT_SMALL.
            if (this.GridType == TemporalGrid.GT_SMALL) {
                gImage = Graphics.FromImage(MemBmp2);
                gImage.DrawImage(imageList2.Images[0], new Point(0, 0));
            } else {
                gImage = Graphics.FromImage(MemBmp);
                gImage.DrawImage(imageList1.Images[0], new Point(0, 0));
            }

            // Traces are drawn in index order, so a later trace covers an earlier one where they
            // cross.
            for (int i = 0; i < 3; i++) {
                if (DataVisible[i]) {
                    gImage.DrawLines(TraceColor[i], pts[i]);
                }
            }
            if(this.GridType == TemporalGrid.GT_SMALL) { // blit the mem bitmap to the screen
                e.Graphics.DrawImage(MemBmp2, 0, 0);
            } else {
                e.Graphics.DrawImage(MemBmp, 0, 0);
            }
            // The Graphics on the bitmap is created on every paint and released here, while the
            // bitmaps themselves are reused.
            gImage.Dispose();
        }
    }
}
