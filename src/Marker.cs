/*
 * Shows a 3-by-5 panel of selection buttons, one column per trace and one row each for LIVE, PEAK,
 * AVG, FRZ and OFF, plus an OK button. The buttons are built on Load, and the current choice for
 * each trace comes from Settings and is shown in that trace's colour. A click stores the new
 * choice through Settings.SetTrace and moves the highlight. Resize lays out the grid and OK
 * button, each button fits its font to its width, and OK raises Return with -2.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;

namespace ZallaRo
	{
	/// <summary>
	/// Summary description for Marker.
	/// </summary>
	public class Marker : System.Windows.Forms.UserControl
		{
		/// <summary>
		/// Highlight colour per column, filled in Marker_Load before any button uses it.
		/// </summary>
		System.Drawing.Color[]  TraceColor = new Color[3];
		/// <summary>
		/// Indexed [trace, mode]; the mode index j matches the value kept by Settings for that
		/// trace.
		/// </summary>
		System.Windows.Forms.Button[,]     Trace = new Button[3,5];
		System.Windows.Forms.Button     Exit;

		public event ReturnEventHandler Return;
		bool TracesLoaded = false;
		private System.ComponentModel.IContainer components;

		public Marker(Control c)
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Parent = c;
			}
//***************************************************************************************************************
//	Hibernate
//***************************************************************************************************************
		public void Hibernate()
    		{
	   		// Dock is cleared first, because while docked to Fill the layout would override the
	   		// zero size.
	   		this.Dock = DockStyle.None;
	   		this.Width = 0;
	   		this.Height = 0;
	   		this.Visible = false;
	   		this.Enabled = false;
    		}
//***************************************************************************************************************
//	Restore
//***************************************************************************************************************
		public void Restore()
    		{
	   		// Docking to Fill resizes the control to its parent, which fires Marker_Resize and
	   		// lays the buttons out again.
	   		this.Dock = DockStyle.Fill;
	   		this.Visible = true;
	   		this.Enabled = true;
    		}
#region Component Designer generated code
//***************************************************************************************************************
//	event handler
//***************************************************************************************************************
		protected virtual void OnReturn(ReturnEventArgs e)
			{
			// Raises Return with this control as sender.
			Return(this, e);
			}
//***************************************************************************************************************
//	Trace form
//***************************************************************************************************************
		private void Marker_Load(object sender, System.EventArgs e)
			{
			// Column 0 is green, 1 blue and 2 red; AddButton and Traces_Click read these.
			TraceColor[0] = Color.Green;
			TraceColor[1] = Color.Blue;
			TraceColor[2] = Color.Red;

			int i, j;

			// TraceColor is set above this loop because AddButton uses it to highlight the current
			// choice.
			for (i=0;i<3;i++)
				{
				for (j=0;j<5;j++)
			   		{
			   		AddButton(i,j);
			   		}
				}

			Font ThisFont = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
			Exit = new Button();
			Exit.Parent = this;
			Exit.Visible = true;
			Exit.Enabled = true;
			Exit.TextAlign = ContentAlignment.MiddleCenter;
			Exit.Font = ThisFont;
			Exit.Text = "OK";
			Exit.ForeColor = Color.Black;
			Exit.BackColor = Color.Silver;
			Exit.Click += new System.EventHandler(Exit_Click);
			// Exit gets the same width-based font fitting as the trace buttons.
			Exit.Resize += new System.EventHandler(b_Resize);

			// Marker_Resize does nothing until this is set, since resize events can arrive before
			// the buttons and Exit exist.
			TracesLoaded = true;
			}

		private void AddButton(int i, int j)
			{
	   		Font ThisFont = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
			Trace[i,j] = new Button();
	   		Trace[i,j].Parent = this;
	   		Trace[i,j].Visible = true;
	   		Trace[i,j].Enabled = true;
	   		Trace[i,j].TextAlign = ContentAlignment.MiddleCenter;
	   		Trace[i,j].FlatAppearance.BorderSize  = 2;
	   		Trace[i,j].FlatAppearance.BorderColor = Color.White;
	   		Trace[i,j].FlatStyle = FlatStyle.Flat;
	   		Trace[i,j].Font = ThisFont;
	   		switch(j)
	      		{
	      		case 0:
				    Trace[i,j].Text = "LIVE";
				    break;
	      		case 1:
				    Trace[i,j].Text = "PEAK";
				    break;
	      		case 2:
				    Trace[i,j].Text = "AVG";
				    break;
	      		case 3:
				    Trace[i,j].Text = "FRZ";
				    break;
	      		case 4:
				    Trace[i,j].Text = "OFF";
				    break;
				}
	   		Trace[i,j].ForeColor = Color.White;
	   		// Only the button whose row equals the stored mode for this trace is highlighted; all
	   		// others start black.
	   		if(Settings.GetTrace(i) == j)
	      		Trace[i,j].BackColor = TraceColor[i];
	   		else
	      		Trace[i,j].BackColor = Color.Black;
	   		Trace[i,j].Click += new System.EventHandler(Traces_Click);
			Trace[i,j].Resize += new System.EventHandler(b_Resize);

			// Row and column are packed into one number for Traces_Click: trace 2, mode AVG gives
			// 22; this works because j is below 10.
			Trace[i,j].Tag = i*10+j;   //   2 digits
			}
//***************************************************************************************************************
//	Make the font size automatically adjustable with button size
//***************************************************************************************************************
		private void b_Resize(object sender, System.EventArgs e)
			{
			Button b = (Button)sender;
			int font_size = 72;

			Font ThisFont = new Font(FontFamily.GenericSansSerif, font_size, FontStyle.Bold, GraphicsUnit.Point);
			// Fitting starts at 72 pt and measures five wide characters, so labels of up to five
			// letters fit the width.
			Size s = TextRenderer.MeasureText("XXXXX", ThisFont);

			while(s.Width > b.Width)
				{
				font_size -= 2;
				// Stepping by 2 from 72 reaches 0 after 2 pt, so the loop leaves the 2 pt font in
				// place as the smallest size; height is never checked.
				if(font_size <= 0) break;
				ThisFont.Dispose();
				ThisFont = new Font(FontFamily.GenericSansSerif, font_size, FontStyle.Bold, GraphicsUnit.Point);
				s = TextRenderer.MeasureText("XXXXX", ThisFont);
				}
			b.Font = ThisFont;
			}
//***************************************************************************************************************
//	User touched trace button
//***************************************************************************************************************
		private void Traces_Click(object sender, System.EventArgs e)
			{
			int i, j;
			Button b = (Button)sender;
			i =  (int)(b.Tag)/10;
			j = (int)(b.Tag)%10;

    		// The old highlight is cleared using the stored choice before SetTrace overwrites it,
    		// so the order of these two steps matters.
    		Trace[i,Settings.Trace[i]].BackColor = Color.Black;
    		Settings.SetTrace(i,j);
    		Trace[i,j].BackColor = TraceColor[i];
			}
//***************************************************************************************************************
//	Traces resized event
//***************************************************************************************************************
		private void Marker_Resize(object sender, System.EventArgs e)
			{
			int i, j, wide, high;
			if(TracesLoaded == false) return;

			// Three columns and six rows inside a 10 px margin; the sixth row holds OK. At 347 by
			// 338 each cell is 109 by 53.
			wide = (Width-20)/3;
			high = (Height-20)/6;

			for (i=0;i<3;i++)
				{
				for (j=0;j<5;j++)
			   		{
					if(Trace[i,j] == null) continue;
					Trace[i,j].Left = 10+i*wide;
					Trace[i,j].Top = 10 + j*high;
					Trace[i,j].Width = wide;
					Trace[i,j].Height = high;
			   		}
				}

			Exit.Width = wide;
			Exit.Height = high;
			Exit.Left = Width/2 - wide/2;
			// OK is centred under the grid in the sixth row: at 347 by 338 it sits at left 119,
			// top 275.
			Exit.Top = 10 + 5*high;
			}
//***************************************************************************************************************
//	Return to minimum panel
//***************************************************************************************************************
		private void Exit_Click(object sender, System.EventArgs e)
			{
    		// -2 is the value this control sends to its Return subscribers when OK is pressed.
    		OnReturn(new ReturnEventArgs(-2));
    		}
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
			// Traces
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "Traces";
			this.Size = new System.Drawing.Size(347, 338);
			this.Load += new System.EventHandler(this.Marker_Load);
			this.Resize += new System.EventHandler(this.Marker_Resize);
			this.ResumeLayout(false);

			}
		#endregion
		}
	}
