using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// The start-up terminal: coloured status lines, those given to NewStatus and those queued
	/// with Data.NewStatus, which a UI timer moves here. Shown from creation until hibernated.
	/// </summary>
	public class Status : UserControl
	{
		private ListBox Lines = new ListBox();
		private List<Color> LineColors = new List<Color>();
		private Timer StatusTimer = new Timer();

		public Status(Control c)
		{
			BackColor = Color.Black;
			Lines.Parent = this;
			Lines.Dock = DockStyle.Fill;
			Lines.BackColor = Color.Black;
			Lines.BorderStyle = BorderStyle.None;
			Lines.Font = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold);
			Lines.DrawMode = DrawMode.OwnerDrawFixed;
			Lines.ItemHeight = Lines.Font.Height + 2;
			Lines.DrawItem += new DrawItemEventHandler(Lines_DrawItem);

			StatusTimer.Interval = 100;
			StatusTimer.Tick += new EventHandler(StatusTimer_Tick);
			StatusTimer.Enabled = true;

			Parent = c;
			Dock = DockStyle.Fill;
			Visible = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				StatusTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		public event ReturnEventHandler Return;
		protected virtual void OnReturn(ReturnEventArgs e)
		{
			Return(this, e);
		}

		public void ClearStatus()
		{
			Lines.Items.Clear();
			LineColors.Clear();
		}

		public void NewStatus(string s, Color c)
		{
			LineColors.Add(c);
			Lines.Items.Add(s);
			Lines.TopIndex = Lines.Items.Count - 1;
		}

		public void Hibernate()
		{
			StatusTimer.Enabled = false;
			Dock = DockStyle.None;
			Width = 0;
			Height = 0;
			Visible = false;
			Enabled = false;
		}

		private void StatusTimer_Tick(object sender, EventArgs e)
		{
			// The two queues are filled together, so they are emptied together.
			while (Data.StatusQ.Count > 0 && Data.ColorQ.Count > 0)
			{
				NewStatus(Data.StatusQ.Dequeue(), Data.ColorQ.Dequeue());
			}
		}

		private void Lines_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.Graphics.FillRectangle(Brushes.Black, e.Bounds);
			if (e.Index >= 0 && e.Index < LineColors.Count)
			{
				using (SolidBrush b = new SolidBrush(LineColors[e.Index]))
				{
					e.Graphics.DrawString((string)Lines.Items[e.Index], e.Font, b, e.Bounds.Location);
				}
			}
		}
	}
}
