/*
 * Paints a progress bar whose filled width is proportional to Value, with the value drawn as a
 * percentage centred over it. Setting Value, Min or Max triggers a repaint. BarColor and TextColor
 * replace the brushes the paint handler uses for the bar, its outline and the text.
 */
using System.Windows.Forms;
using System.Drawing;
using Evrafen;

namespace ZallaRo
	{
	/// <summary>
	/// Summary description for ProgressBarPlus.
	/// </summary>
	public class ProgressBarPlus : System.Windows.Forms.UserControl
		{
		private System.ComponentModel.IContainer components;
		private System.Drawing.SolidBrush BlueBrush;
		private System.Drawing.SolidBrush BlackBrush;
		private System.Drawing.SolidBrush WhiteBrush;
		private ushort val;
		private ushort min;
		/// <summary>
		/// Min defaults to 0 and Max to 100; the paint divides by Max - Min, so they must differ.
		/// </summary>
		private ushort max = 100;

		private Color _barcolor = Color.Blue;
		private Color _textcolor = Color.White;

		public Color BarColor
			{
			get
				{
				return(_barcolor);
				}
			set
				{
                _barcolor = value;
                // Setting a colour builds a new brush, so the next paint uses it.
                BarBrush = new SolidBrush(_barcolor);
				}
			}
		public Color TextColor
			{
			get
				{
				return(_textcolor);
				}
			set
				{
                _textcolor = value;
                TextBrush = new SolidBrush(_textcolor);
				}
			}
		SolidBrush BarBrush = new SolidBrush(Color.Blue);
		SolidBrush TextBrush = new SolidBrush(Color.White);
		Font PercentFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold, GraphicsUnit.Point);

		public ProgressBarPlus()
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Visible = true;
			Enabled = true;

         	// Only this constructor creates these three brushes; painting uses BarBrush and
         	// TextBrush instead.
         	BlueBrush = new SolidBrush(Color.Blue);
			BlackBrush = new SolidBrush(Color.Black);
			WhiteBrush = new SolidBrush(Color.White);
			}

		public ProgressBarPlus(Control c)
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The control attaches itself to the given parent.
			Parent = c;
			Visible = true;
			Enabled = true;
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
			this.SuspendLayout();
			//
			// ProgressBarPlus
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "ProgressBarPlus";
			this.Size = new System.Drawing.Size(148, 41);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgressBarPlus_Paint);
			this.ResumeLayout(false);

			}
		#endregion
		public ushort Value
			{
			get
				{
				return(val);
				}
			set
				{
				// Each change repaints right away, so the bar tracks frequent updates.
				val = value;
				Invalidate();
				}
			}
		public ushort Min
			{
			get
				{
				return min;
				}
			set
				{
				min = value;
				Invalidate();
				}
			}
		public ushort Max
			{
			get
				{
				return max;
				}
			set
				{
				max = value;
				Invalidate();
				}
			}
		private void ProgressBarPlus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
			e.Graphics.DrawRectangle(new Pen(BarBrush,2), 0, 0, Width, Height);
			// Filled width is Width * val / (max - min) in integer math: Width 148, val 50, range
			// 0..100 gives 74 px; val itself is not offset by min.
			e.Graphics.FillRectangle(BarBrush, 0, 0, Width*val/(max-min), Height);

			// MaxFont gets limits 8 and 72, the whole control size and a 17-character sample,
			// recomputed on every paint.
			PercentFont = Toolbox.MaxFont(8, 72, Size, "XXXXXXXXXXXXXXXXX", PercentFont);
			SizeF size = e.Graphics.MeasureString(val.ToString() + "%", PercentFont);
			// Text size is measured first so the label can be centred by subtracting half its
			// width and height from the centre.
			short TextTopEdge = (short)(Height/2-size.Height/2);
			short TextLeftEdge = (short)(Width/2-size.Width/2);

			e.Graphics.DrawString(val.ToString()+"%", PercentFont, TextBrush, TextLeftEdge, TextTopEdge);
			}
		}
	}
