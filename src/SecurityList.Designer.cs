namespace ZallaRo
{
    partial class SecurityList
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
            this.lbAuth = new System.Windows.Forms.ListBox();
            this.lbUnauth = new System.Windows.Forms.ListBox();
            this.Delete = new System.Windows.Forms.Button();
            this.ClearAuth = new System.Windows.Forms.Button();
            this.ClearUnauth = new System.Windows.Forms.Button();
            this.Authorize = new System.Windows.Forms.Button();
            this.UseSecurity = new System.Windows.Forms.CheckBox();
            this.lAuth = new System.Windows.Forms.Label();
            this.lUnauth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.LightGreen;
            this.Title.Location = new System.Drawing.Point(228, 32);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 2;
            this.Title.Text = "                           WiFi Security List";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbAuth
            // 
            this.lbAuth.BackColor = System.Drawing.Color.LightGreen;
            this.lbAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAuth.ForeColor = System.Drawing.Color.Black;
            this.lbAuth.FormattingEnabled = true;
            this.lbAuth.ItemHeight = 25;
            this.lbAuth.Location = new System.Drawing.Point(42, 253);
            this.lbAuth.Name = "lbAuth";
            this.lbAuth.Size = new System.Drawing.Size(305, 204);
            this.lbAuth.TabIndex = 3;
            // 
            // lbUnauth
            // 
            this.lbUnauth.BackColor = System.Drawing.Color.LightGreen;
            this.lbUnauth.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUnauth.ForeColor = System.Drawing.Color.Black;
            this.lbUnauth.FormattingEnabled = true;
            this.lbUnauth.ItemHeight = 25;
            this.lbUnauth.Location = new System.Drawing.Point(503, 253);
            this.lbUnauth.Name = "lbUnauth";
            this.lbUnauth.Size = new System.Drawing.Size(253, 204);
            this.lbUnauth.TabIndex = 4;
            // 
            // Delete
            // 
            this.Delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Delete.ForeColor = System.Drawing.Color.White;
            this.Delete.Location = new System.Drawing.Point(361, 386);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(112, 91);
            this.Delete.TabIndex = 6;
            this.Delete.Text = "DELETE SELECTED";
            this.Delete.UseVisualStyleBackColor = true;
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // ClearAuth
            // 
            this.ClearAuth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ClearAuth.ForeColor = System.Drawing.Color.White;
            this.ClearAuth.Location = new System.Drawing.Point(361, 253);
            this.ClearAuth.Name = "ClearAuth";
            this.ClearAuth.Size = new System.Drawing.Size(112, 91);
            this.ClearAuth.TabIndex = 7;
            this.ClearAuth.Text = "CLEAR AUTHORIZED LIST";
            this.ClearAuth.UseVisualStyleBackColor = true;
            this.ClearAuth.Click += new System.EventHandler(this.ClearAuth_Click);
            // 
            // ClearUnauth
            // 
            this.ClearUnauth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ClearUnauth.ForeColor = System.Drawing.Color.White;
            this.ClearUnauth.Location = new System.Drawing.Point(772, 253);
            this.ClearUnauth.Name = "ClearUnauth";
            this.ClearUnauth.Size = new System.Drawing.Size(112, 91);
            this.ClearUnauth.TabIndex = 8;
            this.ClearUnauth.Text = "CLEAR UNAUTHORIZED LIST";
            this.ClearUnauth.UseVisualStyleBackColor = true;
            this.ClearUnauth.Click += new System.EventHandler(this.ClearUnauth_Click);
            // 
            // Authorize
            // 
            this.Authorize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Authorize.ForeColor = System.Drawing.Color.White;
            this.Authorize.Location = new System.Drawing.Point(772, 386);
            this.Authorize.Name = "Authorize";
            this.Authorize.Size = new System.Drawing.Size(112, 91);
            this.Authorize.TabIndex = 9;
            this.Authorize.Text = "AUTHORIZE SELECTED MAC";
            this.Authorize.UseVisualStyleBackColor = true;
            this.Authorize.Click += new System.EventHandler(this.Authorize_Click);
            // 
            // UseSecurity
            // 
            this.UseSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UseSecurity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.UseSecurity.Location = new System.Drawing.Point(42, 195);
            this.UseSecurity.Name = "UseSecurity";
            this.UseSecurity.Size = new System.Drawing.Size(423, 28);
            this.UseSecurity.TabIndex = 14;
            this.UseSecurity.Text = "Alert when unauthorized MAC address found";
            this.UseSecurity.UseVisualStyleBackColor = true;
            // 
            // lAuth
            // 
            this.lAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lAuth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lAuth.Location = new System.Drawing.Point(44, 226);
            this.lAuth.Name = "lAuth";
            this.lAuth.Size = new System.Drawing.Size(227, 23);
            this.lAuth.TabIndex = 15;
            this.lAuth.Text = "AUTHORIZED MAC LIST";
            // 
            // lUnauth
            // 
            this.lUnauth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lUnauth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lUnauth.Location = new System.Drawing.Point(499, 225);
            this.lUnauth.Name = "lUnauth";
            this.lUnauth.Size = new System.Drawing.Size(257, 24);
            this.lUnauth.TabIndex = 16;
            this.lUnauth.Text = "UNAUTHORIZED MAC LIST";
            // 
            // SecurityList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lUnauth);
            this.Controls.Add(this.lAuth);
            this.Controls.Add(this.UseSecurity);
            this.Controls.Add(this.Authorize);
            this.Controls.Add(this.ClearUnauth);
            this.Controls.Add(this.ClearAuth);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.lbUnauth);
            this.Controls.Add(this.lbAuth);
            this.Controls.Add(this.Title);
            this.Name = "SecurityList";
            this.Size = new System.Drawing.Size(947, 615);
            this.Load += new System.EventHandler(this.SecurityList_Load);
            this.Resize += new System.EventHandler(this.SecurityList_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.ListBox lbAuth;
        private System.Windows.Forms.ListBox lbUnauth;
        private System.Windows.Forms.Button Delete;
        private System.Windows.Forms.Button ClearAuth;
        private System.Windows.Forms.Button ClearUnauth;
        private System.Windows.Forms.Button Authorize;
        private System.Windows.Forms.CheckBox UseSecurity;
        private System.Windows.Forms.Label lAuth;
        private System.Windows.Forms.Label lUnauth;
    }
}
