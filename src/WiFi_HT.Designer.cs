namespace ZallaRo
{
    partial class WiFi_HT
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.lbHT = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbHT
            // 
            this.lbHT.BackColor = System.Drawing.Color.Black;
            this.lbHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHT.ForeColor = System.Drawing.Color.Yellow;
            this.lbHT.FormattingEnabled = true;
            this.lbHT.ItemHeight = 24;
            this.lbHT.Location = new System.Drawing.Point(117, 78);
            this.lbHT.Name = "lbHT";
            this.lbHT.Size = new System.Drawing.Size(440, 268);
            this.lbHT.TabIndex = 0;
            // 
            // WiFi_HT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lbHT);
            this.Name = "WiFi_HT";
            this.Size = new System.Drawing.Size(649, 462);
            this.Load += new System.EventHandler(this.WiFi_HT_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_HT_Paint);
            this.Resize += new System.EventHandler(this.WiFi_HT_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ListBox lbHT;
    }
}
