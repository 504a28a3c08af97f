/*
 * Keeps and shows a list of WiFi stations heard on one frequency. Restore attaches NewWiFiData to
 * the IWiFi source and tunes it, and UpdateMacList merges each report into the shared
 * WiFiList.MacList under a writer lock. A one-second timer runs WatchDog to drop stale or weak
 * entries under the same lock. Choosing an entry stores its address and frequency in Settings and
 * raises Return, while the button menu offers clearing the list or going back. The Load handler
 * builds the list box and both menus, which Resize and Restore then use.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Evrafen.Kinetic;

namespace ZallaRo
{
	/// <summary>
	/// Summary description for WiFi_CHANNEL.
	/// </summary>
	public class WiFi_CHANNEL : System.Windows.Forms.UserControl
	{
		private const int DT_NONE = 0;
		private const int DT_DROPOFF = 1;

		private const int PAGE_NONE = -1;
		private const int PAGE_MAIN = 0;

		/// <summary>
		/// bm holds the five page buttons; cm holds a single button labelled with the frequency.
		/// </summary>
		ButtonMenu bm;
		ButtonMenu cm;
		IWiFi WiFiPortal;
		private System.Windows.Forms.Timer ListTimer;
		/// <summary>
		/// Guards WiFiList.MacList in UpdateMacList, WatchDog and ProcessIDPress; each acquire
		/// waits at most 1000 ms.
		/// </summary>
		private System.Threading.ReaderWriterLock rwl = new System.Threading.ReaderWriterLock();

		/// <summary>
		/// Button labels by page and slot; only row PAGE_MAIN is filled.
		/// </summary>
		private string[,] PageText = new string[50, 5];
		private int CurrentPage = PAGE_NONE;

		BarChart bc;
		KineticListBox maclist;

		/// <summary>
		/// When DataPending is set, Restore applies Settings.NewValue to the setting that DataType
		/// selects.
		/// </summary>
		int DataType;
		bool DataPending;


		private System.ComponentModel.IContainer components; // necessary to enable the Win Form designer


		public WiFi_CHANNEL(Control c, IWiFi w)
		{
			InitializeComponent();
			Parent = c;

			WiFiPortal = w;
		}

		/// <summary>
		/// Stops receiving reports and collapses the control to zero size, hidden and disabled.
		/// </summary>
		public void Hibernate()
		{
			WiFiPortal.Detach(new WiFiDataHandler(NewWiFiData));

			State.LastMacState = 13;

			Dock = DockStyle.None;
			Width = 0;
			Height = 0;

			Visible = false;
			Enabled = false;
		}

		/// <summary>
		/// Writes to cm, so it must run after Load. The shared MAC list is cleared after the source
		/// is retuned, so the list starts fresh.
		/// </summary>
		public void Restore()
		{
			WiFiPortal.Attach(new WiFiDataHandler(NewWiFiData));
			WiFiPortal.SetMode(LANRALOR.PACKET_MODE);
			WiFiPortal.SetFrequency(Settings.SingleFrequency);

			// F02 formats with two decimals, so 2412 becomes 2412.00.
			cm.UpdateButton(0, Settings.SingleFrequency.ToString("F02"));

			WiFiList.MacList.Clear();

			Dock = DockStyle.Fill;

			Visible = true;
			Enabled = true;

			if (DataPending)
			{
				switch (DataType)
				{
					case DT_DROPOFF: Settings.WiFiDropOff  = (ushort)Settings.NewValue;	break;
				}

				DataPending = false;
			}
		}

		public event ReturnEventHandler Return;
		protected virtual void OnReturn(ReturnEventArgs e)
		{
			Return(this, e);
		}

		private void NewWiFiData(object sender, WiFiData wd)
		{
			UpdateMacList(wd);
			maclist.UpdateItems();
		}

		/// <summary>
		/// An address already listed is refreshed in place. Otherwise the copy is added only if its
		/// power reaches Settings.RssiThreshold, the SSID filter is empty or matches exactly, and
		/// SecurityCheck passes.
		/// </summary>
		public void UpdateMacList(WiFiData wd)
		{
			WiFiData NewWiFiData = new WiFiData(wd);				// Create copy of new data
			bool NotFound = true;

			try
			{
				// If the lock can't be had within 1000 ms the call throws, the outer catch
				// swallows the exception, and the report is dropped.
				rwl.AcquireWriterLock(1000);

				try
				{
					foreach (WiFiData Cwd in WiFiList.MacList)
					{
						if ( Cwd.Address[1].Compare(NewWiFiData.Address[1]) )
						{
							NotFound = false;
							Cwd.Power = wd.Power;
							Cwd.SigNoise = wd.SigNoise;
							Cwd.Time = wd.Time;

							// Channel fields are copied only while the stored entry is unverified,
							// so later reports never change a verified channel.
							if ((Cwd.ChannelVerified == false))
							{
								Cwd.MHz = wd.MHz;
								Cwd.Custom = wd.Custom;
								Cwd.Channel = wd.Channel;
								Cwd.ChannelVerified = wd.ChannelVerified;
							}

							Cwd.Manufacturer = wd.Manufacturer;
							Cwd.Ap = wd.Ap;

							break;
						}
					}

					if (NotFound && NewWiFiData.Power >= Settings.RssiThreshold)
					{
						// Default to current channel.
						if (NewWiFiData.Channel == 0) 
						{ 
							// A report with channel 0 takes the current channel but stays
							// unverified, so a later report can still set it.
							NewWiFiData.Channel = (byte)FlStorage.CurrentChannel;
							NewWiFiData.ChannelVerified = false;
						}

						// Check for SSID Filter
						if (Settings.SsidFilter.Length == 0 || string.Equals(Settings.SsidFilter, NewWiFiData.SSID))
						{
							// Check SecurityList
							if (SecurityCheck(NewWiFiData)) { WiFiList.MacList.Add(NewWiFiData); }
							// SecurityCheck
						} 
						// SsidFilter
					}

					// New Mac
				}
				finally
				{
					// Sort
					WiFiList.SortList();
					// The sort above runs while the lock is still held, and it runs even when the
					// merge throws.
					rwl.ReleaseLock();
					// Release
				}

				// Try
			}
			catch (System.Exception)
			{
			}

			// New Data
		}

		/// <summary>
		/// Builds the list box and both menus; Resize and Restore use the objects made here.
		/// </summary>
		private void WiFi_CHANNEL_Load(object sender, System.EventArgs e)
		{
			// MacList Box
			maclist = new KineticListBox(this);
			maclist.Parent = this;
			maclist.Visible = true;
			maclist.Enabled = true;
			maclist.StatBox = true;
			maclist.ControlBox = true;
			maclist.ForeColor = Color.Yellow;
			maclist.BackColor = Color.Black;
			maclist.Choose += new ChooseEventHandler(maclist_Choose);

			PageText[PAGE_MAIN, 0] = "";
			PageText[PAGE_MAIN, 1] = "";
			PageText[PAGE_MAIN, 2] = "";
			PageText[PAGE_MAIN, 3] = "CLEAR LIST";
			PageText[PAGE_MAIN, 4] = "BACK";

			// Button Menu
			bm = new ButtonMenu(this);
			bm.Left = 86 * Width / 100;
			bm.Top = 10;
			bm.Width = 13 * Width / 100;
			bm.Height = Height - 20;
			bm.AddButtons(5);
			bm.BorderColor = Color.Yellow;
			bm.ForeColor = Color.Yellow;

			// Sets CurrentPage to PAGE_MAIN, which ProcessButtonPress needs to decode presses.
			LoadButtons(0);
			bm.Return += new ReturnEventHandler(bm_Return);

			cm = new ButtonMenu(this);
			cm.Left = 86 * Width / 100;		
			cm.Top = 10;
			cm.Width = 13 * Width / 100;
			cm.Height = Height - 20;
			cm.AddButtons(1);
			cm.ActiveButtons = 1;
			cm.BorderColor = Color.Yellow;
			cm.ForeColor = Color.Yellow;
			cm.Return += new ReturnEventHandler(cm_Return);
		}

		private void WiFi_CHANNEL_Resize(object sender, System.EventArgs e)
		{
			// Under Mono the font scaling in InitializeComponent resizes the screen before Load.
			if (cm == null) return;

			// Places cm at the left and bm at the right, with the list between them and 10-pixel
			// gaps.
			cm.Left = 30;		
			cm.Top = 30;
			cm.Width = 13 * Width / 100;
			cm.Height = Height - 60;

			bm.Left = 83 * Width / 100;		
			bm.Top = 30;
			bm.Width = 15 * Width / 100;
			bm.Height = Height - 60;

			maclist.Left = cm.Right + 10;
			maclist.Width = bm.Left - cm.Right - 20;
			maclist.Top = 30;
			maclist.Height = Bottom - 30 - maclist.Top;
		}

		private void maclist_Choose(object sender, ChooseEventArgs e)
		{
			// Six bytes are copied, the length of a MAC address, before Return is raised.
			Buffer.BlockCopy(e.Address, 0, Settings.SingleMAC, 0, 6);
			Settings.SingleFrequency = e.MHz;
			OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
		}

		private void bm_Return(object sender, ReturnEventArgs e)
		{
			ProcessButtonPress(e.Mode);
		}

		private void cm_Return(object sender, ReturnEventArgs e)
		{
		}


		private void ProcessButtonPress(int index)
		{
			// The code is page times 100 plus slot: on page 0, slot 3 gives 3 (clear list) and
			// slot 4 gives 4 (back). While CurrentPage is still PAGE_NONE the codes are negative
			// and match no case.
			int TransitionCode = CurrentPage * 100 + index;

			// All Others
			switch (TransitionCode)
			{
				case PAGE_MAIN * 100 + 3:	// Clear List
				{
					ClearList();
					break;
				}
			
				case PAGE_MAIN * 100 + 4:	// Back to previous Screen
				{
					OnReturn(new ReturnEventArgs(State.WIFI));
					break;
				}
				// Back to previous Screen
			}	// Transition
		}

		/// <summary>
		/// Empties the shared list and refreshes the list box.
		/// </summary>
		private void ClearList()
		{
			WiFiList.MacList.Clear();
			maclist.UpdateItems();
		}

		private void ProcessIDPress(int index)
		{
			try
			{
				rwl.AcquireReaderLock(1000);
				try
				{
					OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
				}
				finally
				{
					//End the lock
					rwl.ReleaseReaderLock();
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Labels all five buttons from one row of PageText and records that page.
		/// </summary>
		private void LoadButtons(int page)
		{
			for (int a=0; a<=4; a++)
			{
				bm.UpdateButton(a, PageText[page, a]);
			}

			CurrentPage = page;
		}

		private void ListTimer_Tick(object sender, System.EventArgs e)
		{
			WatchDog(Settings.WiFiDropOff);
		}

		/// <summary>
		/// Each pass scans the whole list and keeps the last matching entry, which is removed after
		/// the foreach ends; passes repeat until none match. An entry goes when it is older than
		/// fall_off_time seconds (values of 1 or less turn age off) or its power is under
		/// Settings.RssiThreshold. With 10, an entry last heard 12 s ago is dropped. Returns
		/// whether any entry was removed.
		/// </summary>
		public bool WatchDog(int fall_off_time)
		{	
			DateTime Now = DateTime.Now;
			TimeSpan ts;

			WiFiData DelMac = null;
			bool Remove = false;
			bool GreaterThan = false;

			try
			{
				// Remove all macs not updated within fall_off_time seconds or below the threshold
				rwl.AcquireWriterLock(1000);

				try
				{
					while (true)
					{
						foreach (WiFiData Wd in WiFiList.MacList)
						{
							ts = Now - Wd.Time;
							if ((ts.TotalSeconds > fall_off_time && fall_off_time > 1) ||
								Wd.Power < Settings.RssiThreshold)
							{
								DelMac = Wd;
								Remove = true;
								GreaterThan = true;
							}
						}

						if (Remove == true)
						{
							WiFiList.MacList.Remove(DelMac);
							Remove = false;
						}
						else break;
					}
				}
				finally
				{
					rwl.ReleaseWriterLock();
				}

				// Refreshes the list box after the lock is released, whether or not anything was
				// removed.
				maclist.UpdateItems();
			}
			catch (System.Exception)
			{
			}

			return ( GreaterThan );
		}

		/// <summary>
		/// Draws a 5-pixel yellow rounded frame, inset 20 pixels.
		/// </summary>
		private void WiFi_CHANNEL_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			{ Evrafen.Toolbox.DrawRoundRect(g, new Pen(Color.Yellow, 5), 20, 20, Width-40, Height-40, 20); }
		}

		/// <summary>
		/// When Settings.SecurityFilter is 1, an address missing from AuthList is marked
		/// unauthorized and rejected. The first time it is seen, it is also copied to UnauthList
		/// and announced, so the alert shows once per address. With any other setting every report
		/// passes.
		/// </summary>
		private bool SecurityCheck(WiFiData wnew)
		{
			bool Auth = true;

			if (Settings.SecurityFilter == 1)
			{
				bool FoundInAuthList = false;
				bool FoundInUnauthList = false;

				foreach (WiFiData wd in WiFiList.AuthList)
				{
					if ( wd.Address[1].Compare(wnew.Address[1]) )
					{
						FoundInAuthList = true;
						break;
					}
				}

				if (!FoundInAuthList)
				{
					wnew.Authorized = false;
					foreach (WiFiData wd in WiFiList.UnauthList)
					{
						if ( wd.Address[1].Compare(wnew.Address[1]) )
						{
							FoundInUnauthList = true;
							break;
						}
					}

					if ( !FoundInUnauthList )
					{
						// MessageBox.Show blocks until it is dismissed, and UpdateMacList keeps
						// the writer lock for all that time.
						MessageBox.Show("Unauthorized MAC detected! (" + wnew.Address[1].ToString() + ")");
						WiFiData TempWiFiData = new WiFiData(wnew);
						WiFiList.UnauthList.Add(TempWiFiData);
					}

					Auth = false;
				}
			}

			return Auth;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes ListTimer, which was created in that container.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ListTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ListTimer
			// 
			this.ListTimer.Enabled = true;
			this.ListTimer.Interval = 1000;
			this.ListTimer.Tick += new System.EventHandler(this.ListTimer_Tick);
			// 
			// WiFi_CHANNEL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "WiFi_CHANNEL";
			this.Size = new System.Drawing.Size(649, 462);
			this.Load += new System.EventHandler(this.WiFi_CHANNEL_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_CHANNEL_Paint);
			this.Resize += new System.EventHandler(this.WiFi_CHANNEL_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
