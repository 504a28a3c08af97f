/*
 * Shows a black control holding a vertical column of flat, bordered buttons, and reports which
 * button was clicked through the Return event. AddButtons disposes any earlier buttons, creates
 * new hidden ones through AddButton, marks them all active and lays them out. ArrangeModes, which
 * also runs on every resize, shares the height among the active buttons and hides the rest. Each
 * button's Tag holds its list index, and b_Click passes that index on as the event's mode.
 * MaxString keeps the longest caption so that each button's resize can size its font to fit it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZallaRo
{
	public class ButtonMenu : UserControl
	{
		private IContainer components;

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
			SuspendLayout();
			// 
			// ButtonMenu
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = Color.Black;
			Name = "ButtonMenu";
			Size = new System.Drawing.Size(508, 357);
			Paint += new PaintEventHandler(ButtonMenu_Paint);
			Resize += new EventHandler(ButtonMenu_Resize);
			ResumeLayout(false);
		}

		/// <summary>
		/// The menu attaches to c and is shown and enabled at once. It has no buttons until
		/// AddButtons or AddButton is called.
		/// </summary>
		public ButtonMenu(Control c)
		{
            InitializeComponent();
			this.Parent = c;
			this.Visible = true;
			this.Enabled = true;
		}
        private void ButtonMenu_Resize(Object sender, EventArgs e)
        {
            ArrangeModes();
        }
		private List<Button> BtnList = new List<Button>();
        /// <summary>
        /// Captions start empty and ActiveButtons becomes the new count, so every button created
        /// here is laid out and shown; AddButtons(6) shows six.
        /// </summary>
        public void AddButtons(Int32 count)
        {
            foreach (Button b in this.BtnList)
                b.Dispose();
            this.BtnList.Clear();
            for (Int32 i = 0; (i < count); i++)
            {
                this.AddButton("");
            }
            this.ActiveButtons = this.BtnList.Count;
            this.ArrangeModes();
        }
		private Color fore_color = Color.Yellow;
		private Color back_color = Color.Black;
		private Color border_color = Color.Yellow;
        /// <summary>
        /// Each color setter applies the new color to every existing button and keeps it for
        /// buttons that AddButton creates later.
        /// </summary>
        public Color DrawColor
        {
            get
            {
                return this.fore_color;
            }
            set
            {
                this.fore_color = value;
                foreach (Button b in BtnList)
                {
                    b.ForeColor = this.fore_color;
                }
            }
        }
		public Color BaseColor
		{
			get
			{
				return back_color;
			}
			set
			{
				back_color = value;
				foreach (Button b in BtnList)
				{
					b.BackColor = back_color;
				}
			}
		}
		public Color BorderColor
		{
			get
			{
				return border_color;
			}
			set
			{
				border_color = value;
				foreach (Button b in BtnList)
				{
					// Setting the border color also reapplies the stored fore color to each
					// button.
					b.FlatAppearance.BorderColor = border_color;
					b.ForeColor = fore_color;
				}
			}
		}
		private String MaxString = "X";
        private Font f = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, GraphicsUnit.Point);
		public void AddButton(String s)
		{
			Button b = new Button();

			// MaxString only ever grows. It starts as "X", so the font fitting in b_Resize always
			// measures at least one character.
			if (s.Length > this.MaxString.Length)
			{
				this.MaxString = s;
			}

			// New buttons stay hidden and disabled until ArrangeModes shows those whose index is
			// below ActiveButtons.
			b.Parent = this;
			b.Visible = false;
			b.Enabled = false;
			b.TextAlign = ContentAlignment.MiddleCenter;
			b.FlatAppearance.BorderSize = 3;
			b.FlatAppearance.BorderColor = border_color;
			b.FlatStyle = FlatStyle.Flat;
			b.Font = f;
			b.Text = s;
			b.ForeColor = fore_color;
			b.BackColor = back_color;
			b.Click += new EventHandler(b_Click);
			// The Tag is the button's zero-based position in BtnList when it was created, and
			// b_Click reports it.
			b.Tag = BtnList.Count;
            b.AutoEllipsis = true;
            b.Resize += new EventHandler(b_Resize);

			BtnList.Add(b);
		}
		private void b_Resize(Object sender, EventArgs e)
		{
            Button b = (Button) sender;
			
            // Passes the range 8 to 16, the button size, and the longest caption padded with six
            // spaces to Evrafen.Toolbox.MaxFont, and the result becomes the button's font.
            b.Font = Evrafen.Toolbox.MaxFont(8.0, 16.0, b.Size, this.MaxString + "      ", b.Font);
		}
		public void UpdateButton(Int32 index, String s)
		{
			// Indexes above 9 are ignored, which is the same limit as MAX_BUTTONS.
			if (index > 9)
			{
				return;
			}
			BtnList[(index)].Text = s;
			if (s.Length > MaxString.Length)
			{
				MaxString = s;
			}
		}
		public void UpdateButton(Int32 index, Color fc, Color bc)
		{
			if (index > 9)
			{
				return;
			}
			BtnList[(index)].ForeColor = fc;
			BtnList[(index)].BackColor = bc;
		}
		/// <summary>
		/// Only the captions are blanked; visibility, colors and MaxString stay as they were.
		/// </summary>
		public void Clear()
		{
			foreach (Button b in BtnList)
			{
				b.Text = "";
			}
		}
		private void b_Click(Object sender, EventArgs e)
		{
			Button b = (Button) sender;
			this.OnReturn(new ReturnEventArgs((Int32) b.Tag));
		}
		private const Int32 MAX_BUTTONS= 10;
        public Int32 ActiveButtons = 0;
		/// <summary>
		/// For a 357 px high menu with 6 active buttons, each button is (357-50)/6 = 51 px high
		/// after integer division. Tops fall at 25, 76, 127 and so on, and each button is the menu
		/// width less 50. With no active buttons the height stays 0 and every button is hidden.
		/// </summary>
		public void ArrangeModes()
		{
			Int32 height = 0;
			if (this.ActiveButtons >= 1)
			{
                height = (this.Height - 50) / this.ActiveButtons;
			}
			//// ALL OTHER BUTTONS
			for (Int32 i = 0; (i < BtnList.Count); i++)
			{
				if (i < this.ActiveButtons)
				{
					BtnList[(i)].Visible = true;
					BtnList[(i)].Enabled = true;
					BtnList[(i)].Left = 25;
					BtnList[(i)].Width = this.Width - 50;
					BtnList[(i)].Top = 25 + (i) * height;
					BtnList[(i)].Height = height;
				}
				else
				{
					BtnList[(i)].Visible = false;
					BtnList[(i)].Enabled = false;
				}
			}
		}

		public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }

		private void ButtonMenu_Paint(object sender, PaintEventArgs e)
		{
            Graphics g = e.Graphics;
            // Draws a frame in the border color, 5 px wide, inset 10 px from each edge, with a
            // corner radius of 20.
            Evrafen.Toolbox.DrawRoundRect(g, new Pen(this.border_color, 5), 10, 10, this.Width - 20, this.Height - 20, 20);
		}
	}
}
