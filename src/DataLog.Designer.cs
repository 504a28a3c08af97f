namespace ZallaRo
{
    partial class DataLog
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
            this.BytesLabel = new System.Windows.Forms.Label();
            this.LogFileLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.Bytes = new System.Windows.Forms.Label();
            this.LogFile = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ModeLabel = new System.Windows.Forms.Label();
            this.Mode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BytesLabel
            // 
            this.BytesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BytesLabel.ForeColor = System.Drawing.Color.White;
            this.BytesLabel.Location = new System.Drawing.Point(16, 90);
            this.BytesLabel.Name = "BytesLabel";
            this.BytesLabel.Size = new System.Drawing.Size(149, 37);
            this.BytesLabel.TabIndex = 4;
            this.BytesLabel.Text = "Output Bytes";
            // 
            // LogFileLabel
            // 
            this.LogFileLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFileLabel.ForeColor = System.Drawing.Color.White;
            this.LogFileLabel.Location = new System.Drawing.Point(16, 40);
            this.LogFileLabel.Name = "LogFileLabel";
            this.LogFileLabel.Size = new System.Drawing.Size(147, 37);
            this.LogFileLabel.TabIndex = 5;
            this.LogFileLabel.Text = "Log File";
            // 
            // TitleLabel
            // 
            this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabel.ForeColor = System.Drawing.Color.Lime;
            this.TitleLabel.Location = new System.Drawing.Point(0, 0);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(523, 29);
            this.TitleLabel.TabIndex = 6;
            this.TitleLabel.Text = "DATA LOGS";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.ForeColor = System.Drawing.Color.White;
            this.StatusLabel.Location = new System.Drawing.Point(16, 144);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(149, 37);
            this.StatusLabel.TabIndex = 7;
            this.StatusLabel.Text = "Status";
            // 
            // Status
            // 
            this.Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status.ForeColor = System.Drawing.Color.Red;
            this.Status.Location = new System.Drawing.Point(186, 144);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(161, 37);
            this.Status.TabIndex = 8;
            this.Status.Text = "CLOSED";
            // 
            // Bytes
            // 
            this.Bytes.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bytes.ForeColor = System.Drawing.Color.Lime;
            this.Bytes.Location = new System.Drawing.Point(186, 90);
            this.Bytes.Name = "Bytes";
            this.Bytes.Size = new System.Drawing.Size(161, 37);
            this.Bytes.TabIndex = 9;
            this.Bytes.Text = "0";
            // 
            // LogFile
            // 
            this.LogFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFile.ForeColor = System.Drawing.Color.Lime;
            this.LogFile.Location = new System.Drawing.Point(186, 40);
            this.LogFile.Name = "LogFile";
            this.LogFile.Size = new System.Drawing.Size(254, 37);
            this.LogFile.TabIndex = 10;
            this.LogFile.Text = "<none selected>";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ModeLabel
            // 
            this.ModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModeLabel.ForeColor = System.Drawing.Color.White;
            this.ModeLabel.Location = new System.Drawing.Point(16, 202);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(149, 37);
            this.ModeLabel.TabIndex = 11;
            this.ModeLabel.Text = "Write Mode";
            // 
            // Mode
            // 
            this.Mode.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Mode.ForeColor = System.Drawing.Color.Lime;
            this.Mode.Location = new System.Drawing.Point(186, 202);
            this.Mode.Name = "Mode";
            this.Mode.Size = new System.Drawing.Size(161, 37);
            this.Mode.TabIndex = 12;
            this.Mode.Text = "OVERWRITE";
            // 
            // DataLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.Mode);
            this.Controls.Add(this.ModeLabel);
            this.Controls.Add(this.LogFile);
            this.Controls.Add(this.Bytes);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.LogFileLabel);
            this.Controls.Add(this.BytesLabel);
            this.Name = "DataLog";
            this.Size = new System.Drawing.Size(523, 343);
            this.Load += new System.EventHandler(this.DataLog_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DataLog_Paint);
            this.Resize += new System.EventHandler(this.DataLog_Resize);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label BytesLabel;
        private System.Windows.Forms.Label LogFileLabel;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.Label Bytes;
        private System.Windows.Forms.Label LogFile;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label ModeLabel;
        private System.Windows.Forms.Label Mode;
    }
}
