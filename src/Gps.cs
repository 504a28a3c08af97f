/*
 * Shows live GPS readings in a WinForms control. NewGpsData receives each record from the IGPS
 * source and stores it as fields and preformatted strings. A one-second timer then rebuilds the
 * list box from that stored state, so what is shown can lag the data by up to a second. Restore
 * attaches the data handler and starts the LED, and Hibernate detaches it and collapses the
 * control. The ButtonMenu is created on Load, and Gps_Resize only lays things out once it exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Evrafen;
using System.Threading;

namespace ZallaRo
{
	public class Gps : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lbData;

		private IGPS GpsPortal;

		/// <summary>
		/// Rows are page numbers and the five columns are button captions; only row 0 is filled, in
		/// Gps_Load.
		/// </summary>
		private string[,] PageText = new string[50,5];
		private const int PAGE_NONE = -1;
		private const int PAGE_MAIN	= 0;
		/// <summary>
		/// Stays PAGE_NONE until LoadButtons runs; ProcessButtonPress builds its switch key from
		/// it.
		/// </summary>
		private int CurrentPage = PAGE_NONE;

		private ButtonMenu bm;
		/// <summary>
		/// Holds the delegates added through the Return event; OnReturn invokes it directly.
		/// </summary>
		private ReturnEventHandler ac;
		private Led ledGPS ;

		private string StatusString = "";
		private string DateString = "";
		private string TimeString = "";
		private string SatString = "";
		private string AltString = "";
		private string VelocityString = "";

		/// <summary>
		/// Counts every record handled by NewGpsData, including ones whose processing throws
		/// partway.
		/// </summary>
		private ulong RecordCount = 0 ;
		private double Latitude = 0.0 ;
		private double Longitude = 0.0 ;

		private double alt;
		private double speed;
		private double bearing;

		/// <summary>
		/// InitLeds runs after InitializeComponent so the LED is sized from the designer size,
		/// before any Resize.
		/// </summary>
		public Gps(Control c, IGPS g)
		{
			InitializeComponent();
			this.Parent = c;
			GpsPortal = g ;
			InitLeds() ;
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Copies the five captions of row page into menu buttons 0 to 4; page must lie in 0 to 49
		/// and bm must already exist.
		/// </summary>
		private void LoadButtons(int page)
		{
			for (int index=0; index<=4; index++)
			{
				bm.UpdateButton(index, PageText[page,index]);
			}
 
			CurrentPage = page;
		}
		public void Hibernate()
		{
			GpsPortal.Detach(new GpsDataHandler(NewGpsData)); 
			ledGPS.DisableTimer() ;
			// The dock is cleared first because a Fill dock would override the zero width and
			// height.
			this.Dock = DockStyle.None ;
			this.Width = 0 ;
			this.Height = 0 ;
			this.Visible = false ;
			this.Enabled = false ;


		}
		/// <summary>
		/// Width and Height are not restored here; docking to Fill sizes the control from its
		/// parent and so fires Gps_Resize.
		/// </summary>
		public void Restore()
		{
			ledGPS.EnableTimer() ;
			GpsPortal.Attach(new GpsDataHandler(NewGpsData));
			this.Dock = DockStyle.Fill ;
			this.Visible = true ;
			this.Enabled = true ;

		}
		#region Events
		public event ReturnEventHandler Return 
		{
			add { ac += value; }
			remove { ac -= value; }
		}

		protected virtual void OnReturn (ReturnEventArgs e)
		{
			ac (this, e);
		}
		#endregion
			 
		private void InitLeds()
		{

			ledGPS = new Led();
			ledGPS.Parent = this ;
			ledGPS.Enabled = true ;
			ledGPS.Visible = true ;

			// Provisional placement only; Gps_Resize replaces these values once the menu exists.
			ledGPS.Top = this.Height / 20 ;
			ledGPS.Left = 5 + 2 * this.Width / 10 ;
			ledGPS.Height = this.Height / 10;
			ledGPS.Width = this.Width / 5 ;

			ledGPS.LedText = "GPS";
			ledGPS.LitColor = Color.Green ;
			ledGPS.BorderStyle=BorderStyle.None ;
			ledGPS.Active=false ;

		}


		public void ClearStatus()
		{
		}
		

		
		/// <summary>
		/// Only updates stored state; the list box is redrawn on the next timer tick. Any exception
		/// is shown in a message box, leaving fields set before the failure updated.
		/// </summary>
		private void NewGpsData(object sender, GPSData gd)
		{
			try 
			{
				ledGPS.BlinkOnce(50);
				RecordCount ++ ;
				Latitude = gd.LatDegrees ;
				// A LatitudeSign of 1 makes the latitude negative; longitude is stored without any
				// sign handling.
				if (gd.LatitudeSign == 1) Latitude = -Latitude ; 
				Longitude = gd.LonDegrees ;

				// Date, visible-satellite count and velocity are set only when NewGPS is false;
				// otherwise their earlier strings are kept.
				if (!gd.NewGPS) DateString = "Date              = "+gd.Month+"/"+gd.Day+"/"+gd.Year ;
				TimeString = "Time              = "+gd.Hour.ToString("D02")+":"+gd.Minute.ToString("D02")+":"+gd.Second.ToString("D02");
				if (gd.NewGPS) SatString = "Satellites        = "+ gd.TrkSats + " tracked     " ;
				else		   SatString = "Satellites        = "+gd.TrkSats + " tracked     "+gd.VisSats+" visible" ;
				AltString = "Altitude          = "+gd.Altitude.ToString("F03") + " meters" ;

				if (!gd.NewGPS)
				{
					// Speed comes already scaled from its 8 fractional bits; the bearing has the
					// same fixed point, so a raw 0x5A00 shows as 90.0 degrees.
					speed = gd.Speed ;
					bearing = (double)gd.Bearing / 256.0 ;
					VelocityString = "Velocity          = "+speed.ToString("F03") + " km/h          "+bearing.ToString("F01")+" degrees from North";
				}

				// A 3D lock takes precedence over a 2D lock.
				if (gd.Lock3D) StatusString = "3D Lock";
				else if (gd.Lock2D) StatusString = "2D Lock";
				else StatusString = "No Lock";
				
			} 
			catch (Exception ef) {MessageBox.Show(ef.Message);}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lbData = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lbData
			// 
			this.lbData.BackColor = System.Drawing.Color.Black;
			this.lbData.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lbData.Font = new System.Drawing.Font("Courier New", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbData.ForeColor = System.Drawing.Color.Yellow;
			this.lbData.FormattingEnabled = true;
			this.lbData.ItemHeight = 33;
			this.lbData.Location = new System.Drawing.Point(76, 165);
			this.lbData.Name = "lbData";
			this.lbData.Size = new System.Drawing.Size(687, 363);
			this.lbData.TabIndex = 0;
			this.lbData.Resize += new System.EventHandler(this.lbData_Resize);
			// 
			// Gps
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.lbData);
			this.Name = "Gps";
			this.Size = new System.Drawing.Size(813, 589);
			this.Load += new System.EventHandler(this.Gps_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Gps_Paint);
			this.Resize += new System.EventHandler(this.Gps_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		private void Gps_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen p = new Pen(Brushes.Yellow, 5);
			Evrafen.Toolbox.EnclosingRoundRect(g, p, ledGPS) ;
			Evrafen.Toolbox.DrawRoundRect(g, new Pen(Color.Yellow, 5), 20, 20, this.Width - 40, this.Height - 40, 20) ;
		}

		private void Gps_Resize(object sender, System.EventArgs e)
		{
			// Under Mono the font scaling in InitializeComponent resizes the screen before Load.
			if (bm == null) return;

			// Proportional layout, e.g. a width of 813 puts the menu at Left 674 with Width 121
			// using integer division.
			bm.Left = 83 * this.Width / 100;
			bm.Top = 25 ;
			bm.Width = 15 * this.Width/100;
			bm.Height = this.Height - 50;

			// The LED takes the same horizontal span as lbData, above it.
			ledGPS.Top = this.Height / 10 ;
			ledGPS.Left = this.Width / 10 ;
			ledGPS.Height = this.Height / 10;
			ledGPS.Width = 7 * this.Width / 10 ;

			lbData.Left = this.Width / 10 ;
			lbData.Width = 7 * this.Width / 10 ;
			lbData.Top = 3 * this.Height / 10 ;
			lbData.Height = 6 * this.Height / 10 ;




		}


		/// <summary>
		/// Clears and refills the list on every tick. Positive coordinates get an extra space so
		/// their digits line up with negative values that carry a minus sign; zero gets no extra
		/// space.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			String item ;
			lbData.Items.Clear() ;
			item = "GPS Record Number = "+RecordCount ;
			lbData.Items.Add(item) ;
			if (Latitude > 0.0) item = "Latitude          =  "+Latitude.ToString("F06")+" degrees" ;
			else				item = "Latitude          = "+Latitude.ToString("F06")+" degrees" ;
			lbData.Items.Add(item) ;
			if (Longitude > 0.0) item = "Longitude         =  "+Longitude.ToString("F06")+" degrees" ;
			else				 item = "Longitude         = "+Longitude.ToString("F06")+" degrees" ;
			lbData.Items.Add(item) ;
			
			lbData.Items.Add(AltString) ;
			lbData.Items.Add("") ;
			lbData.Items.Add(VelocityString) ;
			lbData.Items.Add("") ;
			lbData.Items.Add(DateString) ;
			lbData.Items.Add(TimeString) ;
			lbData.Items.Add(SatString) ;
			lbData.Items.Add("") ;

			item = "Status            = "+StatusString ;
			lbData.Items.Add(item) ;






		}

		/// <summary>
		/// Only the fifth button has a caption. The Return handler is wired after LoadButtons.
		/// </summary>
		private void Gps_Load(object sender, System.EventArgs e)
		{
			PageText[0,0] = "";
			PageText[0,1] = ""; 
			PageText[0,2] = ""; 
			PageText[0,3] = "";
			PageText[0,4] = "MAIN"; 
			bm = new ButtonMenu(this) ;
			bm.Left = 86 * this.Width / 100;
			bm.Top = 10 ;
			bm.Width = 13*Width/100;
			bm.Height = this.Height-20 ;
			bm.DrawColor = Color.Yellow ;
			bm.BaseColor = Color.Black ;
			bm.BorderColor = Color.Yellow ;
			bm.AddButtons(5) ;
			LoadButtons(PAGE_MAIN); 
			bm.Return += new ReturnEventHandler (bm_Return) ;

		}

		private void bm_Return(object sender, ReturnEventArgs e)
		{


			ProcessButtonPress(e.Mode);
		}

		private void ProcessButtonPress(int index)
		{
			// Key is page times 100 plus button, e.g. page 0 button 4 gives 4. Any key without a
			// case is ignored, including all presses while CurrentPage is PAGE_NONE.
			int button_press=CurrentPage*100+index;
			switch(button_press){
				case PAGE_MAIN*100+4:
					OnReturn(new ReturnEventArgs(State.MAIN_MENU));
					break;
			}
		}

		


 


		private void lbData_Resize(object sender, System.EventArgs e)
		{
			ListBox l = (ListBox)sender ;
			// Recomputes the font from the list box size on every resize, passing the limits 8.0
			// and 14.0 and a 27-character sample.
			l.Font = Toolbox.MaxFont(8.0, 14.0, l.Size,"XXXXXXXXXXXXXXXXXXXXXXXXXXX",l.Font) ;

		}


			

		}
	}
