/*
 * Shows a fixed about text and, on each Restore, the serial number, firmware version and band text
 * read from the LANRALOR passed to the constructor. Pressing OK raises Return with MAIN_MENU so
 * the owner can switch screens, and Hibernate and Restore hide and show the screen.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace ZallaRo {
        public class SysInfo : UserControl {

        private System.ComponentModel.IContainer components = null;
        private Button btnOk;
        private TextBox tbText;
        private TextBox HardwareInfo;
        private TextBox BandInfo;

        LANRALOR lanralor;

        /// <summary>
        /// Keeps lanralor for Restore, which reads it each time the screen is shown; construction
        /// does not read it.
        /// </summary>
        public SysInfo(Control c, LANRALOR lanralor) {
            InitializeComponent();
            this.lanralor = lanralor;
            this.Parent = c;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnOk = new Button();
            this.tbText = new TextBox();
            this.HardwareInfo = new TextBox();
            this.BandInfo = new TextBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Black;
            this.btnOk.FlatAppearance.BorderColor = Color.Yellow;
            this.btnOk.FlatAppearance.MouseDownBackColor = Color.Yellow;
            this.btnOk.FlatAppearance.MouseOverBackColor = Color.Yellow;
            this.btnOk.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = Color.Yellow;
            this.btnOk.Location = new Point(292, 403);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(137, 71);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // tbText
            // 
            this.tbText.BackColor = Color.Black;
            this.tbText.BorderStyle = BorderStyle.None;
            this.tbText.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbText.ForeColor = Color.Yellow;
            this.tbText.Location = new Point(3, 13);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Size = new Size(685, 197);
            this.tbText.TabIndex = 2;
            this.tbText.Text = "YellowJacket Dormenex WiFi Analyzer\r\n@Copyright 2013\r\nContoso Instruments Ltd., All Rights Reserved\r\nVersion 6.11";
            this.tbText.TextAlign = HorizontalAlignment.Center;
            this.tbText.WordWrap = false;
            // 
            // HardwareInfo
            // 
            this.HardwareInfo.BackColor = Color.Black;
            this.HardwareInfo.BorderStyle = BorderStyle.None;
            this.HardwareInfo.Font = new Font("Microsoft Sans Serif", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.HardwareInfo.ForeColor = Color.Yellow;
            this.HardwareInfo.Location = new Point(15, 315);
            this.HardwareInfo.Multiline = true;
            this.HardwareInfo.Name = "HardwareInfo";
            this.HardwareInfo.Size = new Size(663, 51);
            this.HardwareInfo.TabIndex = 3;
            this.HardwareInfo.Text = "(hardware info not available)";
            this.HardwareInfo.TextAlign = HorizontalAlignment.Center;
            this.HardwareInfo.WordWrap = false;
            // 
            // BandInfo
            // 
            this.BandInfo.BackColor = Color.Black;
            this.BandInfo.BorderStyle = BorderStyle.None;
            this.BandInfo.Font = new Font("Microsoft Sans Serif", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.BandInfo.ForeColor = Color.Yellow;
            this.BandInfo.Location = new Point(15, 258);
            this.BandInfo.Multiline = true;
            this.BandInfo.Name = "BandInfo";
            this.BandInfo.Size = new Size(663, 51);
            this.BandInfo.TabIndex = 4;
            this.BandInfo.Text = "(RF info not available)";
            this.BandInfo.TextAlign = HorizontalAlignment.Center;
            this.BandInfo.WordWrap = false;
            // 
            // SysInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.BandInfo);
            this.Controls.Add(this.HardwareInfo);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.btnOk);
            this.ForeColor = Color.White;
            this.Name = "SysInfo";
            this.Size = new Size(691, 495);
            this.Paint += new PaintEventHandler(this.SysInfo_Paint);
            this.Resize += new EventHandler(this.SysInfo_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Collapses the control to 0×0, undocked, hidden and disabled, while another screen is
        /// active.
        /// </summary>
        public void Hibernate() {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }

        public void Restore() {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
            // Serial, firmware and band text are re-read from lanralor on every Restore, so they show
            // its current values.
            HardwareInfo.Text = "SN: " + lanralor.SerialNumber + "   FW: " + lanralor.FirmwareVersion;
            BandInfo.Text = lanralor.ToBandString();
        }

        // custom events
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }

        private void btnOk_Click(object sender, EventArgs e) {
            OnReturn(new ReturnEventArgs(State.MAIN_MENU));
        }

        private void SysInfo_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            // Draws a 5 px yellow rounded frame inset 20 px from each edge.
            using (Pen pen = new Pen(Color.Yellow, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, this.Width - 40, this.Height - 40, 20);
        }

        /// <summary>
        /// Places the text boxes by fractions of the control size. At 700×500 the about text spans
        /// y 50–200, the hardware line y 225–300 and the band line y 300–375, and OK starts at y
        /// 400, centered on its own width. This puts the hardware line above the band line, the
        /// reverse of the positions set in InitializeComponent.
        /// </summary>
        private void SysInfo_Resize(object sender, EventArgs e) {
            tbText.Left = this.Width / 10;
            tbText.Width = (8 * this.Width) / 10;
            tbText.Top = this.Height / 10;
            tbText.Height = (3 * this.Height) / 10;

            HardwareInfo.Left = this.Width / 10;
            HardwareInfo.Width = (8 * this.Width) / 10;
            HardwareInfo.Top = (45 * this.Height) / 100;
            HardwareInfo.Height = (15 * this.Height) / 100;

            BandInfo.Left = this.Width / 10;
            BandInfo.Width = (8 * this.Width) / 10;
            BandInfo.Top = (60 * this.Height) / 100;
            BandInfo.Height = (15 * this.Height) / 100;

            btnOk.Left = this.Width / 2 - btnOk.Width / 2;
            btnOk.Top = (8 * this.Height) / 10;
        }
    }
}
