namespace ZallaRo
{
    partial class OptFilter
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
            this.Title = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.White;
            this.Title.Location = new System.Drawing.Point(25, 18);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 4;
            this.Title.Text = "Filter Options__________________";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OptFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.Title);
            this.Name = "OptFilter";
            this.Size = new System.Drawing.Size(943, 556);
            this.Load += new System.EventHandler(this.OptFilter_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OptFilter_Paint);
            this.Resize += new System.EventHandler(this.OptFilter_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Title;
    }
}
