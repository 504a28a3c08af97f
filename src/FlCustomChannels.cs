/*
 * Lets the user edit a custom list of frequencies, shown in a ListBox beside a six-button
 * ButtonMenu. Load builds the menu and its captions from row 0 of PageText. Clicks come back as
 * button indexes through bm_Return into ProcessButtonPress, which can delete, clear, save to a
 * .flf file, restore from one, or hand control to another screen through Return. Restore runs each
 * time the screen is shown: it normally reloads the list from FlStorage, but after ADD it only
 * appends the value entered on the numeric entry screen. BACK writes the list back to FlStorage,
 * and Hibernate collapses and hides the control between uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
namespace ZallaRo
{
	public class FlCustomChannels : UserControl
	{
		private IContainer components;
		private ListBox lbFrequencies;
		private ButtonMenu bm;
		/// <summary>
		/// ADD sets this flag and the next Restore clears it; it decides whether Restore appends
		/// one value or reloads the whole list.
		/// </summary>
		private Boolean WaitingOnAdd;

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
			lbFrequencies = new System.Windows.Forms.ListBox();
			SuspendLayout();
			// 
			// lbFrequencies
			// 
			lbFrequencies.BackColor = Color.Khaki;
			lbFrequencies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			lbFrequencies.Font = new System.Drawing.Font("Microsoft Sans Serif", 29F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			lbFrequencies.ForeColor = Color.FromArgb(64, 64, 0);
			lbFrequencies.FormattingEnabled = true;
			lbFrequencies.ItemHeight = 33;
			lbFrequencies.Location = new System.Drawing.Point(37, 48);
			lbFrequencies.Name = "lbFrequencies";
			lbFrequencies.Size = new System.Drawing.Size(381, 332);
			lbFrequencies.TabIndex = 0;
			// 
			// FrequencyList
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = Color.DarkKhaki;
			Controls.Add(lbFrequencies);
			Name = "FrequencyList";
			Size = new System.Drawing.Size(709, 445);
			Load += new EventHandler(FlCustomChannels_Load);
			Paint += new PaintEventHandler(FlCustomChannels_Paint);
			Resize += new EventHandler(FlCustomChannels_Resize);
			ResumeLayout(false);
		}

		public FlCustomChannels(Control c)
		{
			InitializeComponent();
			this.Parent = c;
		}

		/// <summary>
		/// Docking is turned off and the size set to zero, so the hidden screen takes up no room;
		/// Restore docks it back to Fill.
		/// </summary>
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
			// Returning from ADD appends the new value without reloading, so unsaved edits stay.
			// Settings.NewValue is divided by 1,000,000 and shown with two decimals: 751000000
			// gives "751.00". EXIT on the keypad cancels the add, and the cancel is cleared as
			// Spectrum clears it.
			if (WaitingOnAdd)
			{
				if (!Settings.Cancelled)
				{
					System.Double freq = Settings.NewValue / 1000000.0;
					this.lbFrequencies.Items.Add(freq.ToString("F02"));
				}
				Settings.Cancelled = false;
				WaitingOnAdd = false;
			}
			else
			{
				this.lbFrequencies.Items.Clear();
				Int32 c = FlStorage.GetCustomFrequencyCount();
				for (Int32 i = 0; (i < c); i++)
				{
					// Stored frequencies are listed with one decimal place, while values appended
					// after ADD use two.
					this.lbFrequencies.Items.Add(FlStorage.GetCustomFrequency(i).ToString("F01"));
				}
			}
		}
		private const Int32 BUTTONS_PER_MENU = 6;
		private const Int32 PAGE_NONE = -1;
		private const Int32 PAGE_MAIN = 0;
		/// <summary>
		/// Rows are pages and columns are button captions; Load fills row 0.
		/// </summary>
		private String[,] PageText = new String[5, BUTTONS_PER_MENU];
		/// <summary>
		/// Holds PAGE_NONE until Load calls LoadButtons with PAGE_MAIN.
		/// </summary>
		private Int32 CurrentPage = PAGE_NONE;
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }
		private void FlCustomChannels_Load(object sender, EventArgs e)
		{
			PageText[0, 0] = "ADD";
			PageText[0, 1] = "DELETE";
			PageText[0, 2] = "CLEAR";
			PageText[0, 3] = "SAVE";
			PageText[0, 4] = "RESTORE";
			PageText[0, 5] = "BACK";
			this.bm = new ButtonMenu(this);
			// This first placement puts the menu 61% across and 35% wide; on a 709 px wide screen
			// it starts at 432 and is 248 wide. The Resize handler later uses 62% and 34%.
			this.bm.Left = 61 * this.Width / 100;
			this.bm.Top = 10;
			this.bm.Width = 35 * this.Width / 100;
			this.bm.Height = this.Height - 20;
			this.bm.AddButtons(BUTTONS_PER_MENU);
			// The colors are set after AddButtons so that the BorderColor setter reaches all six
			// buttons. ForeColor and BackColor here are the menu's own control properties, not
			// DrawColor or BaseColor.
			this.bm.BorderColor = Color.Khaki; 
			this.bm.ForeColor = Color.Khaki;
			this.bm.BackColor = Color.DarkKhaki;
			this.LoadButtons(PAGE_MAIN);
			this.bm.Return += new ReturnEventHandler(bm_Return);
		}
		private void bm_Return(object sender, ReturnEventArgs e)
		{
			this.ProcessButtonPress(e.Mode);
		}
		private const Int32 CH_ADD = 0;
		private void ProcessButtonPress(Int32 index)
		{
			String fn = "";
			// The state is page times 100 plus the button index, so on page 0 the index alone
			// picks the case; button 3 gives 3, which is SAVE.
			Int32 state = this.CurrentPage * 100 + index;
			switch (state) {
				case CH_ADD:
					// The next Restore appends Settings.NewValue, which the numeric entry screen
					// collects.
					WaitingOnAdd = true;
					OnReturn(new ReturnEventArgs(State.NUMERIC_ENTRY));
					break;
				case 1:
					if (this.lbFrequencies.SelectedIndex >= 0)
					{
						this.lbFrequencies.Items.RemoveAt(this.lbFrequencies.SelectedIndex);
					}
					else
					{
                        MessageBox.Show("Select a frequency to delete.");
					}
					break;
				case 2:
					this.lbFrequencies.Items.Clear();
					break;
				case 3:
					if (Utilities.SaveFile("Save Frequency List", "Frequency List Files", "flf", out fn))
					{
						using (StreamWriter sw = new StreamWriter(fn))
						{
							// The file format is a header line, then the item count, then one list
							// item per line, written as displayed.
							sw.WriteLine("EVRAFEN YellowJacket LTE Frequency List");
							sw.WriteLine(this.lbFrequencies.Items.Count.ToString());
							for (Int32 i = 0; (i < this.lbFrequencies.Items.Count); i++)
							{
								sw.WriteLine(this.lbFrequencies.Items[i]);
							}
						}
					}
					break;
				case 4:
					if (Utilities.RestoreFile("Restore Frequency List", "Frequency List Files", "flf", out fn))
					{
						using (StreamReader sr = new StreamReader(fn))
						{
							// The header is skipped unread, and the count must fit UInt16; a bad count
							// line leaves the list as it was, and a list cut short ends with its file.
							sr.ReadLine();
							UInt16 c;
							// This break leaves the switch from inside the using block, so the
							// reader is still disposed.
							if (!UInt16.TryParse(sr.ReadLine(), out c)) break;
							this.lbFrequencies.Items.Clear();
							for (Int32 i = 0; (i < c); i++)
							{
								string line = sr.ReadLine();
								if (line == null) break;
								this.lbFrequencies.Items.Add(line);
							}
						}
					}
					break;
				case 5:
					// BACK replaces storage with the list, and every item must parse as Double.
					// The frequency list is returned to only after all items are stored.
					FlStorage.ClearCustomFrequencies();
					for (Int32 i = 0; (i < this.lbFrequencies.Items.Count); i++)
					{
						FlStorage.AddCustomFrequency(Double.Parse((String) this.lbFrequencies.Items[i]));
					}
					this.OnReturn(new ReturnEventArgs(State.FREQUENCY_LIST));
					break;
			}
		}
		private void LoadButtons(Int32 page)
		{
			for (Int32 i = 0; (i < BUTTONS_PER_MENU); i++)
			{
				this.bm.UpdateButton(i, this.PageText[page, i]);
			}
			this.CurrentPage = page;
		}

		private void FlCustomChannels_Resize(object sender, EventArgs e)
		{
			// Under Mono the font scaling in InitializeComponent resizes the screen before Load.
			if (bm == null) return;

			// On a 709 by 445 screen, the menu sits at left 439 and top 44 and is 241 by 356. The
			// list sits at left 70 and is 354 wide and 356 high.
			this.bm.Left = 62 * this.Width / 100;
			this.bm.Top = this.Height / 10;
			this.bm.Width = 34 * this.Width / 100;
			this.bm.Height = 8 * this.Height / 10;
			this.lbFrequencies.Left = this.Width / 10;
			this.lbFrequencies.Top = this.Height / 10;
			this.lbFrequencies.Width = 50 * this.Width / 100;
			this.lbFrequencies.Height = 8 * this.Height / 10;
			// The font is rebuilt only when the list is taller than 10 px, and its size is at
			// least 20 px; a 356 px list gets 356/15 = 23 px.
			if (lbFrequencies.Height > 10)
			{
				Font f = new Font(FontFamily.GenericMonospace, (float) Math.Max(this.lbFrequencies.Height / 15, 20), FontStyle.Regular, GraphicsUnit.Pixel);
				this.lbFrequencies.Font = f;
			}
		}
		
		private void FlCustomChannels_Paint(object sender, PaintEventArgs e)
		{
            Graphics g = e.Graphics;
            // The pen is disposed after drawing a black frame inset 20 px with a corner radius of
            // 20.
            using (Pen pen = new Pen(Color.Black, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, this.Width - 40, this.Height - 40, 20);
        }
	}
}
