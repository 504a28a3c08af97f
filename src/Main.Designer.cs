namespace ZallaRo
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pHeader;
        private System.Windows.Forms.Timer timer1;
        private LANRALOR_Spectrum lanralor_spec;
        private LANRALOR_WiFi lanralor_wifi;
        private LANRALOR_GPS lanralor_gps;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel pScreen;
        private System.Windows.Forms.Timer PowerCheckTimer;
        private System.Windows.Forms.Timer StatusTimer;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private bool Connected;
        private System.Windows.Forms.Timer WatchDogTimer;
        private System.Windows.Forms.Panel pLights;
        private Led ledConnect;
        private Led ledWiFi;
        private Led ledSpectrum;
        private Led ledGPS;
        private Led ledLog;
        private Power pwr;
        private System.Windows.Forms.Timer LightTimer;
        private DataLog dl;
        private DataProcess dp;
        private Options o;
        private NumericEntry ne;
        private RangeEntry re;
        private TextEntry te;
        private Gps gps;
        private WiFi wifi;
        private WiFi_CHANNEL wific;
        private WiFi_MAC wifim;
        private WiFi_AA wifi_aa;
        private WiFi_Multipath mp;
        private WiFi_CFR wifi_cfr;
        private WiFi_HT wifi_ht;
        private WiFi_Security wifi_sec;
        private SecurityList sl;
        private FrequencyList fl;
        private FlAhChannels fla;
        private FlBgChannels flb;
        private FlCustomChannels flc;
        private OptSort opt_sort;
        private OptFilter opt_filter;
        private PpDataType pdt;
        private PpGpsFields pgf;
        private PpOtherFields pof;
        private PpSpectrumFields psf;
        private PpWiFiFields plf;
        private SlideMenu sm;
        private Spectrum sp;
        private Status st;
        private SysInfo si;
        private Traces tr;
        private Trigger t;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Main ) );
            this.pHeader = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.timer1 = new System.Windows.Forms.Timer( this.components );
            this.pScreen = new System.Windows.Forms.Panel();
            this.PowerCheckTimer = new System.Windows.Forms.Timer( this.components );
            this.StatusTimer = new System.Windows.Forms.Timer( this.components );
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.WatchDogTimer = new System.Windows.Forms.Timer( this.components );
            this.pLights = new System.Windows.Forms.Panel();
            this.LightTimer = new System.Windows.Forms.Timer( this.components );
            this.SuspendLayout();
            // 
            // pHeader
            // 
            this.pHeader.BackColor = System.Drawing.Color.Khaki;
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point( 0, 0 );
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size( 845, 44 );
            this.pHeader.TabIndex = 0;
            this.pHeader.Paint += new System.Windows.Forms.PaintEventHandler( this.pHeader_Paint );
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName( 0, "SpectrumCompact.bmp" );
            this.imageList1.Images.SetKeyName( 1, "WiFiCompact.bmp" );
            this.imageList1.Images.SetKeyName( 2, "GpsCompact.bmp" );
            this.imageList1.Images.SetKeyName( 3, "DataLogsCompact.bmp" );
            this.imageList1.Images.SetKeyName( 4, "DataProcessCompact.bmp" );
            this.imageList1.Images.SetKeyName( 5, "InfoCompact.bmp" );
            this.imageList1.Images.SetKeyName( 6, "ExitCompact.bmp" );
            this.imageList1.Images.SetKeyName( 7, "QuestionCompact.bmp" );
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler( this.timer1_Tick );
            // 
            // pScreen
            // 
            this.pScreen.BackColor = System.Drawing.Color.Khaki;
            this.pScreen.Location = new System.Drawing.Point( 0, 50 );
            this.pScreen.Name = "pScreen";
            this.pScreen.Size = new System.Drawing.Size( 845, 464 );
            this.pScreen.TabIndex = 5;
            // 
            // PowerCheckTimer
            // 
            this.PowerCheckTimer.Interval = 5000;
            this.PowerCheckTimer.Tick += new System.EventHandler( this.PowerCheckTimer_Tick );
            // 
            // StatusTimer
            // 
            this.StatusTimer.Interval = 1000;
            this.StatusTimer.Tick += new System.EventHandler( this.StatusTimer_Tick );
            // 
            // WatchDogTimer
            // 
            this.WatchDogTimer.Interval = 1000;
            this.WatchDogTimer.Tick += new System.EventHandler( this.WatchDogTimer_Tick );
            // 
            // pLights
            // 
            this.pLights.BackColor = System.Drawing.Color.Khaki;
            this.pLights.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pLights.Location = new System.Drawing.Point( 0, 520 );
            this.pLights.Name = "pLights";
            this.pLights.Size = new System.Drawing.Size( 845, 44 );
            this.pLights.TabIndex = 6;
            this.pLights.Paint += new System.Windows.Forms.PaintEventHandler( this.pLights_Paint );
            this.pLights.Resize += new System.EventHandler( this.pLights_Resize );
            // 
            // LightTimer
            // 
            this.LightTimer.Enabled = true;
            this.LightTimer.Tick += new System.EventHandler( this.LightTimer_Tick );
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.ClientSize = new System.Drawing.Size( 845, 564 );
            this.Controls.Add( this.pLights );
            this.Controls.Add( this.pScreen );
            this.Controls.Add( this.pHeader );
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "YellowJacket LTE Analyzer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler( this.Main_Load );
            this.Resize += new System.EventHandler( this.Main_Resize );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Main_KeyDown );
            this.ResumeLayout( false );

        }

        #endregion
    }
}
