/*
 * A full-screen text editor with a title label, a single text box and an OK button. The child
 * controls are built in Load, so Value, Title and Restore all need Load to have run first. Restore
 * fills the box from Settings.InitString and the title from Settings.Title. OK writes the box's
 * text back to Settings.NewString and raises Return. Layout is by percentage of the panel, and
 * each child refits its own font whenever its size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
    public class TextEntry : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox lValue;
        private Label lTitle;
        private Button Exit;
        private string _Value = "";
        private string _Title = "";
        /// <summary>
        /// The 36-point bold font given to the OK button; the Add helpers each create their own
        /// font.
        /// </summary>
        private Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);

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
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
            this.Name = "TextEntry";
            this.Size = new Size(568, 341);
            this.Load += new EventHandler(TextEntry_Load);
            this.Resize += new EventHandler(TextEntry_Resize);
            this.ResumeLayout(false);
        }

        public TextEntry(Control c)
        {
            InitializeComponent();
            this.Parent = c;
        }
        /// <summary>
        /// No parent is set here. The title is kept and shown once Load creates the label from it.
        /// </summary>
        public TextEntry(string title)
        {
            InitializeComponent();
            _Title = title;
        }
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // lValue is created in Load, so this setter works only after Load has run; Title's
                // setter has the same rule for lTitle.
                lValue.Text = _Value;
            }
        }
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                lTitle.Text = _Title;
            }
        }
        private Button AddButton(string text)
        {
            Button b = null;
            Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
            b = new Button();
            b.Parent = this;
            b.Visible = true;
            b.Enabled = true;
            b.TextAlign = ContentAlignment.MiddleCenter;
            b.FlatAppearance.BorderSize = 2;
            b.FlatAppearance.BorderColor = Color.White;
            b.FlatStyle = FlatStyle.Flat;
            b.Font = f;
            b.Text = text;
            b.ForeColor = Color.White;
            b.BackColor = Color.Black;
            // Every child shares b_Resize, so its font is refit each time TextEntry_Resize changes
            // its size.
            b.Resize += new EventHandler(b_Resize);
            return b;
        }
        private Label AddLabel(string text)
        {
            Label l = null;
            Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
            l = new Label();
            l.Parent = this;
            l.Visible = true;
            l.Enabled = true;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.FlatStyle = FlatStyle.Flat;
            l.Font = f;
            l.Text = text;
            l.ForeColor = Color.White;
            l.BackColor = Color.Black;
            l.Resize += new EventHandler(b_Resize);
            return l;
        }
        private TextBox AddTextBox(string text)
        {
            TextBox t = null;
            Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
            t = new TextBox();
            t.Parent = this;
            t.Visible = true;
            t.Enabled = true;
            t.Font = f;
            t.Text = text;
            t.ForeColor = Color.White;
            t.BackColor = Color.Black;
            t.BorderStyle = BorderStyle.FixedSingle;
            // Restore calls Focus on this box again each time the panel is shown.
            t.Focus();
            t.Resize += new EventHandler(b_Resize);
            return t;
        }
        void b_Resize(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            // The font is refit on every size change, within the 8 to 72 bounds passed here, so
            // text scales with the panel. A button's text fits three quarters of its height: Mono
            // draws no button text that comes close to the full height, and OK would stay blank.
            c.Font = Toolbox.MaxFont(8, 72, new Size(c.Width, c is Button ? c.Height * 3 / 4 : c.Height), c.Text + " ", c.Font);
        }

        void TextEntry_Load(object sender, EventArgs e)
        {
            // The text box is made first, then the label, then the OK button, which is built
            // inline so it can also take the Click handler.
            lValue = AddTextBox(_Value.ToString());
            lValue.ForeColor = Color.Yellow;
            lValue.BorderStyle = BorderStyle.FixedSingle;
            lTitle = AddLabel(_Title);
            Exit = new Button();
            Exit.Parent = this;
            Exit.Visible = true;
            Exit.Enabled = true;
            Exit.TextAlign = ContentAlignment.MiddleCenter;
            Exit.FlatAppearance.BorderSize = 2;
            Exit.FlatAppearance.BorderColor = Color.White;
            Exit.FlatStyle = FlatStyle.Flat;
            Exit.Font = f;
            Exit.Text = "OK";
            Exit.ForeColor = Color.White;
            Exit.BackColor = Color.Black;
            Exit.Click +=new EventHandler(Exit_Click);
            Exit.Resize += new EventHandler(b_Resize);
            // Set last, once all three children exist, so that TextEntry_Resize never touches a
            // null control. The first layout happens at the next Resize, for example when Restore
            // docks the panel.
            Loaded = true;
        }
        void Exit_Click(object sender, EventArgs e)
        {
            // The text is stored before Return is raised, so a Return handler can already read
            // Settings.NewString.
            Settings.NewString = lValue.Text;
            OnReturn(new ReturnEventArgs(-2));
        }

        bool Loaded = false;
        void TextEntry_Resize(object sender, EventArgs e)
        {
            if (!Loaded) return;
            // Rows stack down the panel: title from 10 to 30 percent of the height, box from 32 to
            // 57 and OK from 60 to 80. Title and box span 5 to 95 percent of the width, and OK is
            // centred from 40 to 60. At 568 by 341 the box is 511 wide, at left 28 and top 109,
            // and 85 high.
            lTitle.Left = this.Width * 5 / 100;
            lTitle.Width = this.Width * 90 / 100;
            lTitle.Top = this.Height * 10 / 100;
            lTitle.Height = this.Height * 20 / 100;
            lValue.Left = this.Width * 5 / 100;
            lValue.Width = this.Width * 90 / 100;
            lValue.Top = this.Height * 32 / 100;
            lValue.Height = this.Height * 25 / 100;
            Exit.Left = this.Width * 40 / 100;
            Exit.Width = this.Width * 20 / 100;
            Exit.Top = this.Height * 60 / 100;
            Exit.Height = this.Height * 20 / 100;
        }
        public void Hibernate()
        {
            // Dock must be None first, since a Fill dock would override the zero size.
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
            // Value and Title write straight into the child controls, then the box takes focus so
            // that typing goes to it.
            Value = Settings.InitString;
            Title = Settings.Title;
            lValue.Focus();
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }
    }
}
