namespace ZallaRo {
    partial class PpOtherFields {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.Title = new System.Windows.Forms.Label();
            this.Time = new System.Windows.Forms.CheckBox();
            this.Date = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.Title.Location = new System.Drawing.Point(168, 32);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 1;
            this.Title.Text = "                           RTC Field Selection";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Title.Resize += new System.EventHandler(this.Title_Resize);
            // 
            // Time
            // 
            this.Time.Appearance = System.Windows.Forms.Appearance.Button;
            this.Time.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Time.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int) (((byte) (128)))), ((int) (((byte) (64)))), ((int) (((byte) (64))))));
            this.Time.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (128)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.Time.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Time.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Time.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.Time.Location = new System.Drawing.Point(292, 106);
            this.Time.Name = "Time";
            this.Time.Size = new System.Drawing.Size(229, 88);
            this.Time.TabIndex = 16;
            this.Time.Text = "Time (HH:MM:SS)";
            this.Time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Time.UseVisualStyleBackColor = true;
            this.Time.Resize += new System.EventHandler(this.b_Resize);
            // 
            // Date
            // 
            this.Date.Appearance = System.Windows.Forms.Appearance.Button;
            this.Date.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Date.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int) (((byte) (128)))), ((int) (((byte) (64)))), ((int) (((byte) (64))))));
            this.Date.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (128)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.Date.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Date.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Date.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.Date.Location = new System.Drawing.Point(52, 106);
            this.Date.Name = "Date";
            this.Date.Size = new System.Drawing.Size(221, 88);
            this.Date.TabIndex = 9;
            this.Date.Text = "Date (MM/DD/YYYY)";
            this.Date.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Date.UseVisualStyleBackColor = true;
            this.Date.Resize += new System.EventHandler(this.b_Resize);
            // 
            // PpOtherFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.Time);
            this.Controls.Add(this.Date);
            this.Controls.Add(this.Title);
            this.Name = "PpOtherFields";
            this.Size = new System.Drawing.Size(1002, 600);
            this.Load += new System.EventHandler(this.PpOtherFields_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PpOtherFields_Paint);
            this.Resize += new System.EventHandler(this.PpOtherFields_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.CheckBox Time;
        private System.Windows.Forms.CheckBox Date;
    }
}
