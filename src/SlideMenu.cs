using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// The main menu: a row of the icons added with AddMode. Choosing one raises Return with its
	/// index, the order Main adds them (0 Spectrum ... 6 Exit).
	/// </summary>
	public class SlideMenu : UserControl
	{
		private FlowLayoutPanel Row = new FlowLayoutPanel();

		public SlideMenu(Control c)
		{
			BackColor = Color.Black;
			Row.Parent = this;
			Row.WrapContents = false;
			Row.AutoSize = true;
			Row.BackColor = Color.Black;
			Resize += new EventHandler(SlideMenu_Resize);
			Parent = c;
		}

		public event ReturnEventHandler Return;
		protected virtual void OnReturn(ReturnEventArgs e)
		{
			Return(this, e);
		}

		public void AddMode(Image image, string text)
		{
			Button b = new Button();
			b.Image = image;
			b.Text = text;
			b.TextImageRelation = TextImageRelation.ImageAboveText;
			b.Size = new Size(image.Width + 16, image.Height + 16 + (text.Length > 0 ? Font.Height : 0));
			b.FlatStyle = FlatStyle.Flat;
			b.FlatAppearance.BorderColor = Color.Yellow;
			b.ForeColor = Color.Yellow;
			b.Margin = new Padding(8);
			b.Tag = Row.Controls.Count;
			b.Click += new EventHandler(Mode_Click);
			Row.Controls.Add(b);
			SlideMenu_Resize(this, EventArgs.Empty);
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

		private void Mode_Click(object sender, EventArgs e)
		{
			OnReturn(new ReturnEventArgs((int)((Button)sender).Tag));
		}

		private void SlideMenu_Resize(object sender, EventArgs e)
		{
			// The row is centred on the screen.
			Row.Left = Math.Max(0, (Width - Row.Width) / 2);
			Row.Top = Math.Max(0, (Height - Row.Height) / 2);
		}
	}
}
