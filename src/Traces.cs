using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    public class Traces : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Traces
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "Traces";
            this.Size = new System.Drawing.Size(347, 338);
            this.Load += new System.EventHandler(this.Traces_Load);
            this.Resize += new System.EventHandler(this.Traces_Resize);
            this.ResumeLayout(false);
        }

        private Button Exit;
        private bool TracesLoaded;
        Color[] TraceColor = new Color[3];
        Button[,] Trace = new Button[3, 5];
        public Traces(Control c)
        {
            InitializeComponent();
            Parent = c;
        }

        public void Hibernate()
        {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore()
        {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
        }

        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        private void Traces_Load(object sender, EventArgs e)
        {
            TraceColor[0] = Color.Green;
            TraceColor[1] = Color.Blue;
            TraceColor[2] = Color.Red;
            for (int t = 0; t < 3; t++)
            {
                for (int v = 0; v < 5; v++)
                {
                    AddButton(t, v);
                }
            }
            Font f12 = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
            Exit = new Button();
            Exit.Parent = this;
            Exit.Visible = true;
            Exit.Enabled = true;
            Exit.TextAlign = ContentAlignment.MiddleCenter;
            Exit.Font = f12;
            Exit.Text = "OK";
            Exit.ForeColor = Color.Black;
            Exit.BackColor = Color.Silver;
            Exit.Click += new EventHandler(this.Exit_Click);
            Exit.Resize += new EventHandler(this.b_Resize);

            TracesLoaded = true;
        }

        private void AddButton(int t, int v)
        {
            Font f12 = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
            Trace[t, v] = new Button();
            Trace[t, v].Parent = this;
            Trace[t, v].Visible = true;
            Trace[t, v].Enabled = true;
            Trace[t, v].TextAlign = ContentAlignment.MiddleCenter;
            Trace[t, v].FlatAppearance.BorderSize = 2;
            Trace[t, v].FlatAppearance.BorderColor = Color.White;
            Trace[t, v].FlatStyle = FlatStyle.Flat;
            Trace[t, v].Font = f12;
            switch (v)
            {
                case 0: Trace[t, v].Text = "LIVE"; break;
                case 1: Trace[t, v].Text = "PEAK"; break;
                case 2: Trace[t, v].Text = "AVG"; break;
                case 3: Trace[t, v].Text = "FRZ"; break;
                case 4: Trace[t, v].Text = "OFF"; break;
            }
            Trace[t, v].ForeColor = Color.White;
            if (Settings.GetTrace(t) == v)
            {
                Trace[t, v].BackColor = TraceColor[t];
            }
            else
            {
                Trace[t, v].BackColor = Color.Black;
            }
            Trace[t, v].Click += new EventHandler(this.Traces_Click);
            Trace[t, v].Resize += new EventHandler(this.b_Resize);
            Trace[t, v].Tag = (int)(t * 10 + v);
        }
        private void b_Resize(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            c.Font = Evrafen.Toolbox.MaxFont(8, 48, c.Size, "PEAK ", c.Font);
        }

        private void Traces_Click(object sender, EventArgs e)
        {
            Button c = (Button)sender;
            int t = (int)c.Tag / 10;
            int v = (int)c.Tag % 10;

            Trace[t, Settings.Trace[t]].BackColor = Color.Black;
            Settings.SetTrace(t, v);
            Trace[t, v].BackColor = TraceColor[t];
        }
        private void Traces_Resize(object sender, EventArgs e)
        {
            if (TracesLoaded == false) { return; }
            int bw = (int)((Width - 20) / 3);
            int bh = (int)((Height - 20) / 6);

            for (int t = 0; t < 3; t++)
            {
                for (int v = 0; v < 5; v++)
                {
                    Trace[t, v].Left = 10 + t * bw;
                    Trace[t, v].Top = 10 + v * bh;
                    Trace[t, v].Width = bw;
                    Trace[t, v].Height = bh;
                }
            }
            Exit.Width = bw;
            Exit.Height = bh;
            Exit.Left = (Width / 2) - (bw / 2);
            Exit.Top = 10 + 5 * bh;
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            ReturnEventArgs r = new ReturnEventArgs(-2);
            OnReturn(r);
        }

    }
}
