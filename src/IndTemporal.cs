/*
 * A full-screen panel with a spectrum Grid on the left, a five-button ButtonMenu on the right and
 * a separate RETURN button. Load builds the menu and the grid, and Resize lays them out again at
 * each size change. Menu presses reach ProcessButtonPress through bm_Return and are keyed on the
 * current page and the button index. Hibernate and Restore hide the panel or dock it to fill its
 * parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{    
    public partial class IndTemporal : System.Windows.Forms.UserControl
    {
        private string[,] PageText = new string[50, 5];
        private double[] sp = new double[2048];

        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private ButtonMenu bm;
        /// <summary>
        /// Stays PAGE_NONE until Load calls LoadButtons, so a press before then gives a key of -100
        /// plus the index, which matches no case.
        /// </summary>
        private int CurrentPage = PAGE_NONE;
        private Grid spec;
        private Button btnReturn;

        public IndTemporal(Control c)
        {
            InitializeComponent();
            this.Parent = c;
            btnReturn = new Button();
            btnReturn.Parent = this;
            btnReturn.Enabled = true;
            btnReturn.Visible = true;
            // Placed from the 530 by 349 designer size the control has right after
            // InitializeComponent: top 279, left 212, 106 wide and 34 high. Resize never moves it.
            btnReturn.Top = this.Height * 8 / 10;
            btnReturn.Left = this.Width / 2 - this.Width/ 10;
            btnReturn.Height = this.Height / 10;
            btnReturn.Width = this.Width / 5;
            btnReturn.Text = "RETURN";
            btnReturn.ForeColor = Color.Yellow;
            btnReturn.BackColor = Color.Black;
            btnReturn.FlatStyle = FlatStyle.Standard;
            btnReturn.FlatAppearance.BorderColor = Color.Yellow;
            btnReturn.Click += new EventHandler(btnReturn_Click);
        }

        void btnReturn_Click(object sender, EventArgs e)
        {
            OnReturn(new ReturnEventArgs(-2));
        }

        public void Hibernate()
        {
            // Dock must be None first, since a Fill dock would override the zero width and height.
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }
        public void Restore()
        {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }
        void NewWiFiData(object sender, WiFiData wd)
        {
        }

        void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        private void ProcessButtonPress(int index)
        {
            // Each page owns a block of 100 keys, so page 0, button 4 gives key 4, which returns
            // to the main menu.
            int space = CurrentPage * 100 + index ;
            switch (space)
            {
                case PAGE_MAIN * 100 + 4:
                {
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    break;
                }
                case PAGE_MAIN * 100 + 0:
                {
                    break;
                }
            }
        }
        private void LoadButtons(int page)
        {
            // Covers the five slots made by AddButtons in Load, and CurrentPage is set only after
            // every caption is written.
            for (int i = 0; i <= 4; i++)
                bm.UpdateButton(i, PageText[page, i]);
            CurrentPage = page;
        }
        private void IndSpec_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The 5-pixel outline is inset 20 pixels on every side, and the pen is disposed after
            // this single draw.
            using (Pen pen = new Pen(Color.Aquamarine, 5)) Toolbox.DrawRoundRect(g, pen, 20, 20, (int)this.Width - 40, (int)this.Height - 40, 20);
        }
        private void IndSpec_Load(object sender, EventArgs e)
        {
            PageText[PAGE_MAIN, 0] = ""; 
            PageText[PAGE_MAIN, 1] = "";
            PageText[PAGE_MAIN, 2] = "";
            PageText[PAGE_MAIN, 3] = "";
            PageText[PAGE_MAIN, 4] = "RETURN";
            bm = new ButtonMenu(this);
            bm.Left = 86 * this.Width / 100;
            bm.Top = 10;
            bm.Width = 13 * this.Width / 100;
            bm.Height = this.Height - 20;
            bm.AddButtons(5);
            bm.BorderColor = Color.Aqua;
            bm.ForeColor = Color.White;
            bm.DrawColor = Color.White;
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);
            spec = new Grid(this);
            spec.Left = 5;
            spec.Top = 5;
            spec.Width = this.Width - 10;
            spec.Height = (int)this.Height / 4 - 10;
            spec.Visible = true;
            spec.Enabled = true;
            spec.TopLegendStr = "Spectrum";
            spec.BottomLegendStr = "Frequency (MHz)";
            spec.LeftLegendStr = "dB";
            // Data indices 0 to 1023 are labelled from -5.6 to 5.6 on the frequency axis, and the
            // Y data range runs from 0 down to -60 dB.
            spec.SetDataRangeX(0, 1023);
            spec.SetLegendRangeX(-5.6, 5.6);
            spec.SetDataRangeY(0, -60);
            spec.DrawColor = Color.Aqua;
            spec.LegendColor = Color.White;
            spec.DrawXLegend = true;
        }
        private void IndSpec_Resize(object sender, EventArgs e)
        {
            spec.Left = 30;
            spec.Top = 30;
            // The grid starts 30 pixels in, and its right edge lands exactly at 83 percent, where
            // the menu begins. At 530 wide, 30 + 409 = 439 and bm.Left = 439, and the
            // 79-pixel-wide menu ends at 518.
            spec.Width = 83 * this.Width / 100-30;
            spec.Height = this.Height - 60;
            bm.Left = 83 * this.Width / 100;
            bm.Top = 30;
            bm.Width = 15 * this.Width / 100;
            bm.Height = this.Height - 60;
        }
    }
}
