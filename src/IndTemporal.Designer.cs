namespace ZallaRo
{
    partial class IndTemporal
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
            this.SuspendLayout();
            // 
            // IndSpec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "IndSpec";
            this.Size = new System.Drawing.Size(530, 349);
            this.Load += new System.EventHandler(this.IndSpec_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IndSpec_Paint);
            this.Resize += new System.EventHandler(this.IndSpec_Resize);
            this.ResumeLayout(false);
        }
    }
}
