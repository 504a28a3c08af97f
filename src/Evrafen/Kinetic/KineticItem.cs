/*
 * Draws one row of a wireless scan list as five left-docked panels: item number with an
 * access-point mark, channel, a three-line MAC/SSID/manufacturer block, RSSI, and signal-to-noise.
 * The public fields hold the row's data, and the panel paint handlers read them whenever a panel
 * is invalidated, so a caller sets the fields and then invalidates the row. ItemNum picks the mode
 * for every panel: -2 draws fixed column captions, -1 draws nothing, and any other value draws the
 * data. A click on any panel or on the row itself raises Choose with the row's frequency, custom
 * flag, channel and address.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Evrafen.Kinetic
{
    public class KineticItem : System.Windows.Forms.UserControl
    {
        #region Public members
        public double MHz;
        public bool Custom;
        public int Channel;
        public bool ChannelVerified;
        public bool Ap;
        /// <summary>
        /// Sentinel values: -2 turns the row into a caption header and -1 leaves it blank; any
        /// other value is shown as the item number and enables data drawing.
        /// </summary>
        public int ItemNum = -1;
        public int Rssi = -200;
        /// <summary>
        /// -130 is treated as "no reading" by pnlSn_Paint, which then leaves the S/N column empty.
        /// Rssi has no such check, so its default of -200 is drawn if left unset.
        /// </summary>
        public int SigNoise = -130;
        /// <summary>
        /// Six-byte buffer that a list owner can fill in place; the same array is handed to Choose
        /// handlers.
        /// </summary>
        public byte[] Address = new byte[6];
        public string MAC = "";
        public string SSID = "";
        public string ManID = "";
        public System.Drawing.Color TextColor = System.Drawing.Color.White;
        #endregion


        /// <summary>
        /// Replaced on every resize by the Toolbox.MaxFont result, which is passed this current
        /// font as its last argument.
        /// </summary>
        private Font f = new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Bold);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlItem;
        private System.Windows.Forms.Panel pnlChannel;
        private System.Windows.Forms.Panel pnlMac;
        private System.Windows.Forms.Panel pnlRssi;
        private System.Windows.Forms.Panel pnlSn;
        #region constructor
        public KineticItem()
        {
            InitializeComponent();
        }
         
        #endregion

        /// <summary>
        /// Sets only the five panels; the control's own background stays as set in the designer.
        /// </summary>
        public void SetWallColor(Color c)
        {
            pnlItem.BackColor = c;
            pnlChannel.BackColor = c;
            pnlMac.BackColor = c;
            pnlRssi.BackColor = c;
            pnlSn.BackColor = c;
        }

        /// <summary>
        /// Repainting the row repaints its child panels too, so their handlers pick up any changed
        /// field values.
        /// </summary>
        private void KineticItem_Paint(object sender, PaintEventArgs e)
        {
            pnlItem.Invalidate();
            pnlChannel.Invalidate();
            pnlMac.Invalidate();
            pnlRssi.Invalidate();
            pnlSn.Invalidate();
        }

        private void KineticItem_Resize(object sender, EventArgs e)
        {
            // Widths are 10%, 10%, 50%, 15% and 15% of the row, with integer division: at 733 px
            // that gives 73, 73, 366, 109 and 109, leaving 3 px uncovered on the right.
            pnlItem.Width = Width / 10;

            pnlChannel.Width = Width / 10;
            
            pnlMac.Width = Width / 2;
            
            pnlRssi.Width = (15 * Width) / 100;
            
            pnlSn.Width = (15 * Width) / 100;

            // The font is sized against a box one tenth of the row wide and one quarter high,
            // using a sixteen-character sample string.
            f = Toolbox.MaxFont(8, 24, new Size(Width / 10, Height / 4), "XXXXXXXXXXXXXXXX", f);
        }

        private void pnlItem_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ItemNum == -2)
            {
                g.DrawString("Item#", f, new SolidBrush(TextColor), 0, 0);
                // Second text line starts a third of the way down; all panels dock left at full
                // height, so pnlMac's height serves for this panel too.
                g.DrawString("AP?", f, new SolidBrush(TextColor), 0, pnlMac.Height / 3);
            }
            else
            {
                if (ItemNum != -1)
                {
                    g.DrawString(ItemNum.ToString(), f, new SolidBrush(TextColor), 0, 0);
                    if (Ap)
                    {
                        g.DrawString("AP", f, new SolidBrush(TextColor), 0, pnlMac.Height / 3);
                    }
                    
                }
            }

        }

        private void pnlChannel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ItemNum == -2)
            {
                g.DrawString("Ch#", f, new SolidBrush(TextColor), 0, 0);
            }
            else
            {
                if (ItemNum != -1)
                {
                    // An unverified channel is drawn in parentheses, for example 6 becomes "(6)".
                    if(!ChannelVerified)
                        g.DrawString("(" + Channel.ToString() + ")", f, new SolidBrush(TextColor), 0, 0);
                    else
                        g.DrawString(Channel.ToString(), f, new SolidBrush(TextColor), 0, 0);
                }
            }
        }

        private void pnlMac_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ItemNum == -2)
            {
                g.DrawString("MAC Address", f, new SolidBrush(TextColor), 0, 0);
                g.DrawString("SSID", f, new SolidBrush(TextColor), 0, pnlMac.Height / 3);
                g.DrawString("Manufacturer", f, new SolidBrush(TextColor), 0, 2 * pnlMac.Height / 3);
            }
            else
            {
                if (ItemNum != -1)
                {
                    // Three text lines at 0, 1/3 and 2/3 of the panel height.
                    g.DrawString(MAC, f, new SolidBrush(TextColor), 0, 0);
                    g.DrawString(SSID, f, new SolidBrush(TextColor), 0, pnlMac.Height / 3);
                    g.DrawString(ManID, f, new SolidBrush(TextColor), 0, 2 * pnlMac.Height / 3);
                }
             }
        }

        private void pnlRssi_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ItemNum == -2)
            {
                g.DrawString("RSSI", f, new SolidBrush(TextColor), 0, 0);
                g.DrawString("(dBm)", f, new SolidBrush(TextColor), 0, pnlRssi.Height / 3);
            }
            else
            {
                if (ItemNum != -1)
                {
                    g.DrawString(Rssi.ToString(), f, new SolidBrush(TextColor), 0, 0);
                }
            }
        }

        private void pnlSn_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ItemNum == -2)
            {
                g.DrawString("S/N", f, new SolidBrush(TextColor), 0, 0);
            }
            else
            {
                if (ItemNum != -1)
                {
                    if (SigNoise != -130)
                    {
                        g.DrawString(SigNoise.ToString(), f, new SolidBrush(TextColor), 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Only a blank row (-1) is ignored; every panel's Click and the row's own Click are routed
        /// here.
        /// </summary>
        private void pnlItem_Click(object sender, EventArgs e)
        {
            if (ItemNum != -1)
                OnChoose(new ChooseEventArgs(MHz, Custom, Channel, Address));
        }
        public event ChooseEventHandler Choose;
        protected virtual void OnChoose(ChooseEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            ChooseEventHandler handler = Choose;
            if (handler != null)
                handler(this, e);
        }

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlItem = new System.Windows.Forms.Panel();
            this.pnlChannel = new System.Windows.Forms.Panel();
            this.pnlMac = new System.Windows.Forms.Panel();
            this.pnlRssi = new System.Windows.Forms.Panel();
            this.pnlSn = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlItem
            // 
            this.pnlItem.BackColor = System.Drawing.Color.Black;
            this.pnlItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlItem.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlItem.Location = new System.Drawing.Point(0, 0);
            this.pnlItem.Name = "pnlItem";
            this.pnlItem.Size = new System.Drawing.Size(68, 149);
            this.pnlItem.TabIndex = 0;
            this.pnlItem.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlItem_Paint);
            this.pnlItem.Click += new System.EventHandler(this.pnlItem_Click);
            // 
            // pnlChannel
            // 
            this.pnlChannel.BackColor = System.Drawing.Color.Black;
            this.pnlChannel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlChannel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlChannel.Location = new System.Drawing.Point(68, 0);
            this.pnlChannel.Name = "pnlChannel";
            this.pnlChannel.Size = new System.Drawing.Size(93, 149);
            this.pnlChannel.TabIndex = 1;
            this.pnlChannel.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlChannel_Paint);
            this.pnlChannel.Click += new System.EventHandler(this.pnlItem_Click);
            // 
            // pnlMac
            // 
            this.pnlMac.BackColor = System.Drawing.Color.Black;
            this.pnlMac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMac.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMac.Location = new System.Drawing.Point(161, 0);
            this.pnlMac.Name = "pnlMac";
            this.pnlMac.Size = new System.Drawing.Size(93, 149);
            this.pnlMac.TabIndex = 2;
            this.pnlMac.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMac_Paint);
            this.pnlMac.Click += new System.EventHandler(this.pnlItem_Click);
            // 
            // pnlRssi
            // 
            this.pnlRssi.BackColor = System.Drawing.Color.Black;
            this.pnlRssi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRssi.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRssi.Location = new System.Drawing.Point(254, 0);
            this.pnlRssi.Name = "pnlRssi";
            this.pnlRssi.Size = new System.Drawing.Size(93, 149);
            this.pnlRssi.TabIndex = 3;
            this.pnlRssi.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRssi_Paint);
            this.pnlRssi.Click += new System.EventHandler(this.pnlItem_Click);
            // 
            // pnlSn
            // 
            this.pnlSn.BackColor = System.Drawing.Color.Black;
            this.pnlSn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlSn.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSn.Location = new System.Drawing.Point(347, 0);
            this.pnlSn.Name = "pnlSn";
            this.pnlSn.Size = new System.Drawing.Size(93, 149);
            this.pnlSn.TabIndex = 4;
            this.pnlSn.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSn_Paint);
            this.pnlSn.Click += new System.EventHandler(this.pnlItem_Click);
            // 
            // KineticItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pnlSn);
            this.Controls.Add(this.pnlRssi);
            this.Controls.Add(this.pnlMac);
            this.Controls.Add(this.pnlChannel);
            this.Controls.Add(this.pnlItem);
            this.Name = "KineticItem";
            this.Size = new System.Drawing.Size(733, 149);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.KineticItem_Paint);
            this.Click += new System.EventHandler(this.pnlItem_Click);
            this.Resize += new System.EventHandler(this.KineticItem_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
