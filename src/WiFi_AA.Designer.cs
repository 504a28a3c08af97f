namespace ZallaRo
{
    partial class WiFi_AA
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private ButtonMenu bm;
        private ButtonMenu cm;
        private Meter t;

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
            this.SuspendLayout();
            // 
            // WiFi_AA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "WiFi_AA";
            this.Size = new System.Drawing.Size(649, 462);
            this.Load += new System.EventHandler(this.WiFi_AA_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_AA_Paint);
            this.Resize += new System.EventHandler(this.WiFi_AA_Resize);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
