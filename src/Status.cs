using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// The start-up terminal: coloured status lines, those given to NewStatus and those queued
	/// with Data.NewStatus, which a UI timer moves here. Shown from creation until hibernated; the
	/// newest lines that fit are drawn.
	/// </summary>
	public class Status : UserControl
	{
		private List<string> Lines = new List<string>();
		private List<Color> LineColors = new List<Color>();
		private Timer StatusTimer = new Timer();
		private Font LineFont = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold);

		public Status(Control c)
		{
			BackColor = Color.Black;
			DoubleBuffered = true;
			Paint += new PaintEventHandler(Status_Paint);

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
			Lines.Clear();
			LineColors.Clear();
			Invalidate();
		}

		public void NewStatus(string s, Color c)
		{
			Lines.Add(s);
			LineColors.Add(c);
			Invalidate();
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

		private void Status_Paint(object sender, PaintEventArgs e)
		{
			int h = LineFont.Height + 2;
			int first = Math.Max(0, Lines.Count - Height / h);
			for (int i = first; i < Lines.Count; i++)
			{
				using (SolidBrush b = new SolidBrush(LineColors[i]))
				{
					e.Graphics.DrawString(Lines[i], LineFont, b, 10, (i - first) * h);
				}
			}
		}
	}
}
