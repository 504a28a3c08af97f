namespace ZallaRo
{
    partial class WiFi_Security
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lbSecurity = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbSecurity
            // 
            this.lbSecurity.BackColor = System.Drawing.Color.Black;
            this.lbSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSecurity.ForeColor = System.Drawing.Color.Yellow;
            this.lbSecurity.FormattingEnabled = true;
            this.lbSecurity.ItemHeight = 24;
            this.lbSecurity.Location = new System.Drawing.Point(104, 97);
            this.lbSecurity.Name = "lbSecurity";
            this.lbSecurity.Size = new System.Drawing.Size(440, 268);
            this.lbSecurity.TabIndex = 1;
            // 
            // WiFi_Security
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lbSecurity);
            this.Name = "WiFi_Security";
            this.Size = new System.Drawing.Size(649, 462);
            this.Load += new System.EventHandler(this.WiFi_Security_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_Security_Paint);
            this.Resize += new System.EventHandler(this.WiFi_Security_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ListBox lbSecurity;
    }
}
