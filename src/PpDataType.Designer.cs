namespace ZallaRo
{
    partial class PpDataType
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ButtonMenu bm;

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
            this.WiFi = new System.Windows.Forms.RadioButton();
            this.Spectrum = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.Yellow;
            this.Title.Location = new System.Drawing.Point(168, 32);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 1;
            this.Title.Text = "                           Data Type Selection";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Title.Resize += new System.EventHandler(this.Title_Resize);
            // 
            // WiFi
            // 
            this.WiFi.Appearance = System.Windows.Forms.Appearance.Button;
            this.WiFi.Checked = true;
            this.WiFi.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.WiFi.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.WiFi.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.WiFi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.WiFi.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WiFi.ForeColor = System.Drawing.Color.Yellow;
            this.WiFi.Location = new System.Drawing.Point(506, 181);
            this.WiFi.Name = "WiFi";
            this.WiFi.Size = new System.Drawing.Size(389, 207);
            this.WiFi.TabIndex = 10;
            this.WiFi.TabStop = true;
            this.WiFi.Text = "WiFi Data ";
            this.WiFi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.WiFi.UseVisualStyleBackColor = true;
            this.WiFi.Resize += new System.EventHandler(this.b_Resize);
            // 
            // Spectrum
            // 
            this.Spectrum.Appearance = System.Windows.Forms.Appearance.Button;
            this.Spectrum.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Spectrum.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.Spectrum.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.Spectrum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Spectrum.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Spectrum.ForeColor = System.Drawing.Color.Yellow;
            this.Spectrum.Location = new System.Drawing.Point(93, 181);
            this.Spectrum.Name = "Spectrum";
            this.Spectrum.Size = new System.Drawing.Size(336, 212);
            this.Spectrum.TabIndex = 12;
            this.Spectrum.Text = "Spectrum Data";
            this.Spectrum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Spectrum.UseVisualStyleBackColor = true;
            this.Spectrum.Resize += new System.EventHandler(this.b_Resize);
            // 
            // PpDataType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.Spectrum);
            this.Controls.Add(this.WiFi);
            this.Controls.Add(this.Title);
            this.Name = "PpDataType";
            this.Size = new System.Drawing.Size(1002, 600);
            this.Load += new System.EventHandler(this.Fields_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Fields_Paint);
            this.Resize += new System.EventHandler(this.Fields_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.RadioButton WiFi;
        private System.Windows.Forms.RadioButton Spectrum;
    }
}
