/*
 * Shows a paged list of wireless entries, five rows at a time, with a caption header above and
 * page buttons plus a range caption below. The list box stacks three panels vertically in a
 * 15/70/15 split: the header row sits in pnlStat, the rows in pnlKinetic, and the buttons in
 * pnlControl. Each row is an Item wrapping a KineticItem, and UpdateItems refills the first five
 * rows from WiFiList.MacList according to CurrentPage. The page buttons change CurrentPage and
 * then call UpdateItems. A Choose event raised by any row's control is re-raised by the list box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;

using ZallaRo;

namespace Evrafen.Kinetic
{
    public class KineticListBox : UserControl
    {
        /// <summary>
        /// Rows shown per page; UpdateItems, the caption range and the constructor all use it,
        /// though ArrangeItems and btnPageDown_Click divide by the literal 5.
        /// </summary>
        public const int ITEMS_PER_PAGE = 5;
        #region Private Members
        private IContainer components;
        private Panel pnlKinetic;
        private Panel pnlStat;
        private Panel pnlControl;
        private Button btnPageDown;
        private Button btnPageUp;
        private KineticItem ki_header;
        #endregion

        #region Public Members
        public bool StatBox = false;
        public bool ControlBox = false;
        public int MouseMoveCount;
        #endregion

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
            this.pnlKinetic = new System.Windows.Forms.Panel();
            this.pnlStat = new System.Windows.Forms.Panel();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.btnPageDown = new System.Windows.Forms.Button();
            this.btnPageUp = new System.Windows.Forms.Button();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlKinetic
            // 
            this.pnlKinetic.BackColor = System.Drawing.Color.Black;
            this.pnlKinetic.Location = new System.Drawing.Point(0, 121);
            this.pnlKinetic.Name = "pnlKinetic";
            this.pnlKinetic.Size = new System.Drawing.Size(667, 340);
            this.pnlKinetic.TabIndex = 0;
            this.pnlKinetic.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlKinetic_Paint);
            this.pnlKinetic.Resize += new System.EventHandler(this.pnlKinetic_Resize);
            // 
            // pnlStat
            // 
            this.pnlStat.BackColor = System.Drawing.Color.Yellow;
            this.pnlStat.Location = new System.Drawing.Point(0, 0);
            this.pnlStat.Name = "pnlStat";
            this.pnlStat.Size = new System.Drawing.Size(667, 100);
            this.pnlStat.TabIndex = 1;
            this.pnlStat.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlStat_Paint);
            this.pnlStat.Resize += new System.EventHandler(this.pnlStat_Resize);
            // 
            // pnlControl
            // 
            this.pnlControl.Controls.Add(this.btnPageDown);
            this.pnlControl.Controls.Add(this.btnPageUp);
            this.pnlControl.Location = new System.Drawing.Point(0, 488);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(667, 100);
            this.pnlControl.TabIndex = 2;
            this.pnlControl.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlControl_Paint);
            this.pnlControl.Resize += new System.EventHandler(this.pnlControl_Resize);
            // 
            // btnPageDown
            // 
            this.btnPageDown.BackColor = System.Drawing.Color.Maroon;
            this.btnPageDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPageDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPageDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnPageDown.Location = new System.Drawing.Point(475, 0);
            this.btnPageDown.Name = "btnPageDown";
            this.btnPageDown.Size = new System.Drawing.Size(192, 100);
            this.btnPageDown.TabIndex = 1;
            this.btnPageDown.Text = "PAGE DOWN";
            this.btnPageDown.UseVisualStyleBackColor = false;
            this.btnPageDown.Click += new System.EventHandler(this.btnPageDown_Click);
            // 
            // btnPageUp
            // 
            this.btnPageUp.BackColor = System.Drawing.Color.Maroon;
            this.btnPageUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPageUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPageUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnPageUp.Location = new System.Drawing.Point(0, 0);
            this.btnPageUp.Name = "btnPageUp";
            this.btnPageUp.Size = new System.Drawing.Size(198, 100);
            this.btnPageUp.TabIndex = 0;
            this.btnPageUp.Text = "PAGE UP";
            this.btnPageUp.UseVisualStyleBackColor = false;
            this.btnPageUp.Click += new System.EventHandler(this.btnPageUp_Click);
            // 
            // KineticListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.pnlStat);
            this.Controls.Add(this.pnlKinetic);
            this.DoubleBuffered = true;
            this.Name = "KineticListBox";
            this.Size = new System.Drawing.Size(667, 588);
            this.Resize += new System.EventHandler(this.KineticListBox_Resize);
            this.pnlControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        List<Item> ItemList = new List<Item>();
        StringFormat sf = new StringFormat();
        
        /// <summary>
        /// The parent is attached before rows are created so that the resize handlers run against a
        /// parented control; the header row is built last, which is why pnlStat_Resize checks for
        /// it.
        /// </summary>
        public KineticListBox(Control c)
        {
            InitializeComponent();
            this.Parent = c;

            ItemList.Clear();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // initialize the list with an empty set of items...
            for (int i = 0; i < ITEMS_PER_PAGE; i++)
            {
                // Creates ITEMS_PER_PAGE empty rows up front, because UpdateItems writes into
                // fixed slots 0 to 4 and does nothing until at least that many rows exist.
                AddItem(null);
            }

            ki_header = new KineticItem();
            ki_header.MAC = "MAC Address";
            ki_header.SSID = "SSID";
            ki_header.ManID = "Manufacturer";
            ki_header.Parent = pnlStat;
            ki_header.Visible = true;
            ki_header.Enabled = true;
            ki_header.SetWallColor(Color.Yellow);
            ki_header.TextColor = Color.Black;
            ki_header.BorderStyle = BorderStyle.Fixed3D;
            // -2 switches every panel of the header to its fixed column captions.
            ki_header.ItemNum = -2;
            ki_header.Invalidate();
        }

        public void AddItem(WiFiData wfd)
        {
            AddItem(wfd, Color.Black);
        }

        public void AddItem(WiFiData wfd, Color back)
        {
            // The row is given its future index in ItemList, taken before the Add below.
            Item item = new Item(pnlKinetic, ItemList.Count);

            if (wfd != null)
            {
                // Only the second entry of the data's Address array supplies the displayed MAC;
                // UpdateItems reads the same index.
                item.MAC = wfd.Address[1].ToString();
            }
            
            item.p.BackColor = back;
            // Each row's control is subscribed individually so that a click anywhere in the list
            // surfaces through this control's Choose event.
            item.p.Choose += new ChooseEventHandler(p_Choose);

            ItemList.Add(item);
            ArrangeItems();
        }
        /// <summary>
        /// Forwards a row's selection with the list box, not the row, as the sender.
        /// </summary>
        void p_Choose(object sender, ChooseEventArgs e)
        {
            OnChoose(e);
        }
        public event ChooseEventHandler Choose;
        protected virtual void OnChoose(ChooseEventArgs e)
        {
            Choose(this, e);
        }

        /// <summary>
        /// After this, UpdateItems returns immediately until five or more rows have been added
        /// again.
        /// </summary>
        public void ClearList()
        {
            ItemList.Clear();
            ArrangeItems();
        }
        
        public void UpdateItems()
        {
            if (ItemList.Count < ITEMS_PER_PAGE)
            {
                return;
            }
            // Zero-based page to list offset: with 12 entries on page 2, the offset is 10, so rows
            // 0 and 1 show items 11 and 12 and rows 2 to 4 go blank.
            int offset = CurrentPage * ITEMS_PER_PAGE;
            for (int i = 0; i < ITEMS_PER_PAGE; i++)
            {
                
                if (offset + i >= WiFiList.MacList.Count)
                {
                    // Past the end of the data, the row is marked blank so its panels draw
                    // nothing.
                    ItemList[i].ItemNum = -1;
                }
                else
                {
                    ItemList[i].ItemNum = offset + i + 1;
                    // Copies the six address bytes into the row control's existing buffer, which
                    // Choose later passes on.
                    Buffer.BlockCopy(WiFiList.MacList[offset + i].Address[1].mac, 0,
                                     ItemList[i].p.Address, 0, 6);
                    ItemList[i].MAC = WiFiList.MacList[offset + i].Address[1].ToString();
                    ItemList[i].SSID = WiFiList.MacList[offset + i].SSID;
                    ItemList[i].Rssi = WiFiList.MacList[offset + i].Power;
                    ItemList[i].Custom = WiFiList.MacList[offset + i].Custom;
                    ItemList[i].MHz = WiFiList.MacList[offset + i].MHz;
                    ItemList[i].Channel = WiFiList.MacList[offset + i].Channel;
                    ItemList[i].ChannelVerified = WiFiList.MacList[offset + i].ChannelVerified;
                    ItemList[i].Manufacturer = WiFiList.MacList[offset + i].Manufacturer;
                    ItemList[i].SigNoise = WiFiList.MacList[offset + i].SigNoise;
                    ItemList[i].Ap = WiFiList.MacList[offset + i].Ap;
                    
                }
                // Every one of the five rows is repainted, blank or not.
                ItemList[i].p.Invalidate();
            }

            // The control panel caption depends on CurrentPage and the list count, so it is
            // redrawn along with the rows.
            pnlStat.Invalidate();
            pnlControl.Invalidate();
        }

        private void ArrangeItems()
        {
            int top = 0;
            int height = 0;
            if (ItemList.Count > 0)
	            height = pnlKinetic.Height / 5;
            foreach (Item i in ItemList)
            {
                i.p.Left = 0;
                i.p.Top = top;     
                // Uses the list box width, which KineticListBox_Resize also gives to pnlKinetic.
                i.p.Width = Width;
                i.p.Height = height;
                i.p.Invalidate();
                top += height;
            }
        }

        private void KineticListBox_Resize(object sender, EventArgs e)
        {
            pnlStat.Left = 0;
            pnlStat.Top = 0;
            pnlStat.Width = Width;
            // At 588 px high: header 88 px, list 411 px from 88 to 499, and controls take the
            // remaining 89 px; integer rounding goes into the last panel.
            pnlStat.Height = (15 * Height) / 100;

            pnlKinetic.Left = 0;
            pnlKinetic.Width = Width;
            // pnlStat must be sized first because the list panel is placed at its bottom; setting
            // pnlKinetic.Height also fires pnlKinetic_Resize, which re-stacks the rows.
            pnlKinetic.Top = pnlStat.Bottom;
            pnlKinetic.Height = (70 * Height) / 100;

            pnlControl.Left = 0;
            pnlControl.Top = pnlKinetic.Bottom;
            pnlControl.Width = Width;
            pnlControl.Height = Height - pnlKinetic.Bottom;
        }

        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }
        private void pnlStat_Paint(object sender, PaintEventArgs e)
        {
            
        }

        private void pnlControl_Resize(object sender, EventArgs e)
        {
            // Each button takes a quarter of the width, and the range caption is centred in the
            // half between them.
            btnPageUp.Width = pnlControl.Width / 4;
            btnPageDown.Width = pnlControl.Width / 4;
        }

        private void pnlControl_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Font f = new Font(FontFamily.GenericMonospace, 14f, FontStyle.Bold);
            sf.Alignment = StringAlignment.Center;
            // Shows a one-based range: 12 entries on page 2 give "11 to 12 of 12"; an empty list
            // gives "0 to 0 of 0" because both ends are clamped to the count.
            int ItemStart = Math.Min(WiFiList.MacList.Count, CurrentPage * ITEMS_PER_PAGE + 1);
            int ItemEnd = Math.Min((CurrentPage * ITEMS_PER_PAGE) + ITEMS_PER_PAGE, WiFiList.MacList.Count);

            g.DrawString("<< " + ItemStart + " to " + ItemEnd + " of " + WiFiList.MacList.Count + " items >>", f, Brushes.White,
                new Rectangle(btnPageUp.Right, 0, btnPageDown.Left - btnPageUp.Right, pnlControl.Height), sf);
            // The font is created on each paint and released here.
            f.Dispose();
        }
        /// <summary>
        /// Zero-based page index read by UpdateItems and the caption; the page buttons keep it
        /// between 0 and the last page.
        /// </summary>
        public int CurrentPage = 0;
        private void pnlKinetic_Paint(object sender, PaintEventArgs e)
        {
            
        }

        private void pnlKinetic_Resize(object sender, EventArgs e)
        {
            ArrangeItems();
        }

        private void btnPageDown_Click(object sender, EventArgs e)
        {
            // The last page index is (count - 1) / 5; with 12 entries that is 2. With 0 entries,
            // C# integer division gives 0, so the page never moves past 0.
            if (((WiFiList.MacList.Count - 1) / 5) > CurrentPage)
            {
                CurrentPage++;
            }
            // Runs even when the page did not change, so the rows are refreshed from the current
            // data on every click.
            UpdateItems();
        }

        private void btnPageUp_Click(object sender, EventArgs e)
        {
            // Stops at page 0; UpdateItems still refreshes the rows.
            if (CurrentPage > 0)
            {
                CurrentPage--;
            }
            UpdateItems();
        }

        private void pnlStat_Resize(object sender, EventArgs e)
        {
            // Under Mono, joining the parent resizes the list before the header row exists.
            if (ki_header == null) return;
            // The header row fills the whole stat panel, so its columns line up with the rows
            // below, which use the same width.
            ki_header.Left = 0;
            ki_header.Top = 0;
            ki_header.Width = pnlStat.Width;
            ki_header.Height = pnlStat.Height;
        }
    }
}
