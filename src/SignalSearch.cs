/*
 * A panel whose only contents are a yellow frame and a Return button, which raises Return with
 * mode -2. Hibernate and Restore hide the panel or dock it to fill its parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
    public partial class SignalSearch : System.Windows.Forms.UserControl
    {
        public SignalSearch(Control c)
        {
            InitializeComponent();
            this.Parent = c;
        }
        public void Hibernate()
        {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }
        public void Restore()
        {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }
        private void SignalSearch_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(System.Drawing.Pens.Yellow, new Rectangle(10, 10, this.Width - 20, this.Height - 20));
        }
        private void btnReturn_Click(object sender, EventArgs e)
        {
            OnReturn(new ReturnEventArgs(-2));
        }

        private void SignalSearch_Resize(object sender, EventArgs e)
        {
            // The button is a fifth of the panel's width and height and sits in the bottom-right
            // corner 10 pixels in, matching the frame's inset. At 588 by 309 it is 117 by 61, at
            // left 461 and top 238.
            btnReturn.Left = this.Width - 10 - this.Width / 5;
            btnReturn.Top = this.Height - 10 - this.Height / 5;
            btnReturn.Width = this.Width / 5;
            btnReturn.Height = this.Height / 5;
        }

    }
}
