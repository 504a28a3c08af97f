/*
 * Shows the WiFi stations heard by a scanning radio portal in a list, while stepping the portal
 * through the stored frequency table. The portal calls NewWiFiData for each packet. That merges
 * the packet into the shared WiFiList.MacList under a writer lock and redraws the list box, and a
 * one-second timer prunes stale or weak entries under the same lock. A 750 ms timer walks the
 * frequency table, shows it ten entries per page on the channel menu and tunes the portal. Menu
 * presses and list choices leave through the Return event, and Hibernate and Restore detach and
 * reattach the portal and stop and restart the scan.
 */
namespace ZallaRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Threading;
    using Evrafen;
    using Evrafen.Kinetic;

    public class WiFi : UserControl
    {
        const Int32 DT_NONE = 0;
        const Int32 DT_DROPOFF = 1;
        const Int32 PAGE_NONE = -1;
        const Int32 PAGE_MAIN = 0;

        private IContainer components;
        /// <summary>
        /// Button captions indexed by page and button slot; only row 0 (PAGE_MAIN) is filled, in
        /// WiFi_Load, and LoadButtons copies one row of five into bm.
        /// </summary>
        private String[,] PageText = new string[50, 5];
        private System.Windows.Forms.Timer ChannelChangeTimer;
        private System.Windows.Forms.Timer ListTimer;
        /// <summary>
        /// Five-button page menu whose presses reach ProcessButtonPress.
        /// </summary>
        private ButtonMenu bm;
        /// <summary>
        /// Channel menu whose buttons carry frequencies; presses reach ProcessFrequencyPress.
        /// </summary>
        private ButtonMenu cm;
        private IWiFi WiFiPortal;
        /// <summary>
        /// Guards WiFiList.MacList between UpdateMacList and WatchDog; both take it as a writer
        /// with a 1000 ms timeout.
        /// </summary>
        ReaderWriterLock rwl = new ReaderWriterLock();
        KineticListBox maclist;
        /// <summary>
        /// Added to the button slot in ProcessButtonPress; stays PAGE_NONE until WiFi_Load calls
        /// LoadButtons(PAGE_MAIN).
        /// </summary>
        private Int32 CurrentPage = PAGE_NONE;
        private Int32 DataType = DT_NONE;
        private Boolean DataPending = false;

        private String[] AliasString = new String[512];


        public WiFi(Control c, IWiFi l)
        {
            // Runs first so the timers, their Tick handlers and the Load handler exist before the
            // portal can deliver data.
            this.InitializeComponent();

            this.Parent = c;
            this.WiFiPortal = l;
            // Attached here and again in Restore; Hibernate detaches it.
            this.WiFiPortal.Attach(new WiFiDataHandler(this.NewWiFiData));

            // Only these two of the 512 slots are set.
            this.AliasString[75] = "Bth #485";
            this.AliasString[300] = "Lobby";
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        public void Hibernate()
        {            
            // Remove closed delegates.
            this.WiFiPortal.Detach(new WiFiDataHandler(this.NewWiFiData));
            // Records State.WIFI as the last MAC view before the control is hidden.
            State.LastMacState = State.WIFI;


            // Formatting.
            this.Dock = DockStyle.None;
            // Zero size with Dock None takes the control out of the parent's layout while it
            // sleeps.
            this.Width = 0;
            this.Height = 0;


            // Control.
            this.Visible = false;
            
            // Disable all functions.
            this.Enabled = false;
            
            // Disable timer.
            this.ChannelChangeTimer.Enabled = false;

        }


        public void Restore()
        {

            // Reverses Hibernate: reattaches the handler and sets LANRALOR.PACKET_MODE, reloads
            // the buttons for the page ChannelPage still holds, then re-enables the scan timer so
            // scanning resumes from the kept position.
            this.WiFiPortal.Attach(new WiFiDataHandler(this.NewWiFiData));
            this.WiFiPortal.SetMode(LANRALOR.PACKET_MODE);
            
            // Formatting.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
 

            // Control.
            this.Visible = true;

            // Enable.
            this.Enabled = true;

            // Define valid channels.
            this.LoadChannels(ChannelPage * 10);

            // Enable.
            this.ChannelChangeTimer.Enabled = true;


        }

        #region Event Handling.


        public event ReturnEventHandler Return;


        protected virtual void OnReturn(ReturnEventArgs e)
        {
            // Invokes Return with no null check, so a subscriber must be attached before any menu
            // press or list choice reaches here.
            this.Return(this, e);
        }
        #endregion


#region Wifi Interface.
        // Method definition to handle data received.
        private void NewWiFiData(Object sender, WiFiData wd)
        {
            // The merge runs under the lock first; only then is the list box asked to redraw from
            // WiFiList.MacList.
            this.UpdateMacList(wd);
            this.maclist.UpdateItems();

        }


        public void UpdateMacList(WiFiData wd)
        {
            // Init variables.
            WiFiData wnew = new WiFiData(wd);
            // Stays true only if no listed entry has the same Address[1].
            Boolean Insert = true;
            

            // Acquire writer lock to update list with new entry.

            try
            {
                // Get exclusive write lock.
                this.rwl.AcquireWriterLock(1000);


                try
                {
                    // Process current list to determine if nic is on it.
                    foreach (WiFiData witem in WiFiList.MacList)
                    {
                        // Entries match on Address[1] alone; a match refreshes power, noise, time,
                        // manufacturer and AP fields from wd.
                        if (witem.Address[1].Compare(wnew.Address[1]))
                        {
                            // Setup variables and exit loop.
                            Insert = false;
                            witem.Power = wd.Power;
                            witem.SigNoise = wd.SigNoise;
                            witem.Time = wd.Time;
                            // Once an entry's channel is verified, later packets no longer
                            // overwrite its MHz, custom and channel fields; an unverified entry
                            // takes them along with wd's verification flag.
                            if (witem.ChannelVerified == false)
                            {
                                witem.MHz = wd.MHz;
                                witem.Custom = wd.Custom;
                                witem.Channel = wd.Channel;
                                witem.ChannelVerified = wd.ChannelVerified;
                            }
                            witem.Manufacturer = wd.Manufacturer;
                            witem.Ap = wd.Ap;
                            break;
                        }
                    }

                    // A station not yet listed is added only if it reaches Settings.RssiThreshold,
                    // matches the SSID filter (an empty filter lets any SSID pass) and passes
                    // SecurityCheck; the stored object is the copy wnew.
                    if (Insert && wnew.Power >= Settings.RssiThreshold)
                    {
                        //are we filtering on the SSID
                        if (Settings.SsidFilter.Length == 0 || String.Equals(Settings.SsidFilter, wnew.SSID))
                        {
                            // Save if it wasn't on list and passes the security check.
                            if (this.SecurityCheck(wnew) == true)
                            {
                                WiFiList.MacList.Add(wnew);
                            }
                        }
                    }
                }
                finally
                {
                    // Release if we have it.                    
                    WiFiList.SortList();
                    // This finally runs only after the lock was obtained; a timeout in
                    // AcquireWriterLock throws to the outer catch, and that packet's data is
                    // dropped.
                    this.rwl.ReleaseLock();
                }
            }
            catch (Exception e)
            {
            }
        }

#endregion


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ChannelChangeTimer = new System.Windows.Forms.Timer(this.components);
            this.ListTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ChannelChangeTimer
            // 
            this.ChannelChangeTimer.Interval = 750;
            this.ChannelChangeTimer.Tick += new System.EventHandler(this.ChannelChangeTimer_Tick);
            // 
            // ListTimer
            // 
            this.ListTimer.Enabled = true;
            this.ListTimer.Interval = 1000;
            this.ListTimer.Tick += new System.EventHandler(this.ListTimer_Tick);
            // 
            // WiFi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "WiFi";
            this.Size = new System.Drawing.Size(649, 462);
            this.Load += new System.EventHandler(this.WiFi_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_Paint);
            this.Resize += new System.EventHandler(this.WiFi_Resize);
            this.ResumeLayout(false);

        }


#region Page Methods.
        private void WiFi_Load(object sender, System.EventArgs e)
        {
            // Mac text field.
            this.maclist = new KineticListBox(this);
            this.maclist.Parent = this;
            this.maclist.Visible = true;
            this.maclist.Enabled = true;
            this.maclist.StatBox = true;
            this.maclist.ControlBox = true;

            this.maclist.ForeColor = Color.Yellow;
            this.maclist.BackColor = Color.Black;


            // Set graphic handlers.
            maclist.Choose += new ChooseEventHandler(this.maclist_Choose);


            // Row 0 holds the main page captions in slot order 0 to 4, matching the cases in
            // ProcessButtonPress.
            this.PageText[0, 0] = "CHANNEL LIST";
            this.PageText[0, 1] = "SORT";
            this.PageText[0, 2] = "FILTER";
            this.PageText[0, 3] = "CLEAR";
            this.PageText[0, 4] = "MAIN";


            // Parent Button Menu.
            this.bm = new ButtonMenu(this);
            // Placed from the width at load time; a 649-pixel width gives Left 558 and Width 84.
            // WiFi_Resize later sets new positions.
            this.bm.Left = (86 * this.Width) / 100;
            this.bm.Top = 10;
            this.bm.Width = (13 * this.Width) / 100;
            this.bm.Height = this.Height - 20;
            this.bm.AddButtons(5);
            this.bm.BorderColor = Color.Yellow;
            this.bm.ForeColor = Color.Yellow;

            // Load text.
            this.LoadButtons(PAGE_MAIN);

            // Set graphic handlers.
            this.bm.Return += new ReturnEventHandler(this.bm_Return);


            // Channel Button Menu.
            this.cm = new ButtonMenu(this);
            this.cm.Left = (86 * this.Width) / 100;
            this.cm.Top = 10;
            this.cm.Width = (13 * this.Width) / 100;
            this.cm.Height = this.Height - 20;
            // Sixteen buttons are created, but none are active until LoadChannels sets
            // ActiveButtons to at most ten.
            this.cm.AddButtons(16);
            this.cm.ActiveButtons = 0;
            this.cm.BorderColor = Color.Yellow;
            this.cm.ForeColor = Color.Yellow;

            // Set graphic handlers.
            this.cm.Return += new ReturnEventHandler(this.cm_Return);
        }

        /// <summary>
        /// Copies the first six bytes of the chosen address into Settings.SingleMAC and the chosen
        /// MHz into Settings.SingleFrequency, then asks the owner to switch to the single-MAC view.
        /// </summary>
        private void maclist_Choose(object sender, ChooseEventArgs e)
        {
            // set the single fequency tracking
            Buffer.BlockCopy(e.Address, 0, Settings.SingleMAC, 0, 6);

            // set the current single frequency
            Settings.SingleFrequency = e.MHz;

            // track the one we are analyzing.
            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
        }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            this.ProcessButtonPress(e.Mode);
        }
        private void cm_Return(object sender, ReturnEventArgs e)
        {
            this.ProcessFrequencyPress(e.Mode);
        }
        private void ProcessButtonPress(Int32 index)
        {
            Int32 ExitState;


            // Page times 100 plus slot gives one code per button; on PAGE_MAIN slot 3 gives 3 and
            // clears the list. While CurrentPage is still PAGE_NONE the codes are -100 to -96, and
            // no case matches.
            ExitState = (CurrentPage * 100) + index;
            switch (ExitState)
            {
                case 0:
                    this.OnReturn(new ReturnEventArgs(State.FREQUENCY_LIST));
                    break;
                case 1:
                    OnReturn(new ReturnEventArgs(State.OPTIONS_SORT));
                    break;
                case 2:
                    OnReturn(new ReturnEventArgs(State.OPTIONS_FILTER));
                    break;
                case 3:
                    this.ClearList();
                    break;
                case 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    break;
            }
        }

        private void ProcessFrequencyPress(Int32 index)
        {
            // Buttons show ten frequencies per page, so page 2, button 3 selects table entry 23.
            int pos = ChannelPage * 10 + index;
            Settings.SingleFrequency = FlStorage.GetFrequency(pos);
            FlStorage.CurrentMHz = Settings.SingleFrequency;
            // As the scan step does, so the frequency acknowledgement makes this entry current.
            FlStorage.PendingChannel = FlStorage.GetChannel(pos);
            FlStorage.PendingMHz = Settings.SingleFrequency;
            // These are the same three pending values the scan timer publishes for each step.
            FlStorage.PendingCustom = FlStorage.IsCustom(pos);

            // track the one we are analyzing.
            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_FREQUENCY));
        }


        private void LoadButtons(Int32 page)
        {
            // Format and load data.
            for (Int32 i = 0; i <= 4; i++)
            {
                this.bm.UpdateButton(i, this.PageText[page, i]);
            }

            // Set current page number.
            this.CurrentPage = page;

        }

        private void LoadChannels(Int32 start)
        {
            Int32 Count;

            // Determine number of buttons to load.
            Count = Math.Min((FlStorage.GetFrequencyCount() - start), 10);

            // Process buttons.
            for (Int32 x = start; x < start + Count; x++)
            {
                // Captions show the frequency with one decimal place.
                this.cm.UpdateButton(x - start, FlStorage.GetFrequency(x).ToString("F01"));
            }

            // Define channels.
            this.cm.ActiveButtons = Count;

            // Set channel access.
            this.cm.ArrangeModes();
        }

        private void ClearList()
        {
            // Empties the shared list and redraws the list box at once, without waiting for the
            // next packet or prune.
            WiFiList.MacList.Clear();
            this.maclist.UpdateItems();
        }
#endregion


        /// <summary>
        /// Draws a 5-pixel yellow rounded border inset 20 pixels on each side.
        /// </summary>
        private void WiFi_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Init graphics object.
            Graphics gr = e.Graphics;

            // Border.
            Toolbox.DrawRoundRect(gr, new Pen(Color.Yellow, 5), 20.0F, 20.0F, this.Width - 40, this.Height - 40, 20.0F);


        }
        private void WiFi_Resize(object sender, System.EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the control before Load
            // has created the menus and the list.
            if (this.cm == null) return;

            // Channel button formatting.
            this.cm.Left = 30;
            this.cm.Top = 30;
            this.cm.Width = (13 * this.Width) / 100;
            this.cm.Height = this.Height - 60;

            // Parent button formatting.
            this.bm.Left = (83 * this.Width) / 100;
            this.bm.Top = 30;
            this.bm.Width = (15 * this.Width) / 100;
            this.bm.Height = this.Height - 60;

            // text board formatting.
            this.maclist.Left = this.cm.Right + 10;
            // The list fills the gap between the two menus with 10 pixels on each side; at width
            // 649, cm ends at 114 and bm starts at 538, so the list starts at 124 and is 404 wide.
            this.maclist.Width = this.bm.Left - this.cm.Right - 20;
            this.maclist.Top = 30;
            this.maclist.Height = this.Bottom - 30 - this.maclist.Top;

        }

        /// <summary>
        /// Scan position: ChannelPos indexes the frequency table, ChannelPage is ChannelPos / 10,
        /// and the Old values keep the previous tick's position so its button can be unhighlighted.
        /// </summary>
        private UInt16 OldChannelPos = 0;
        private UInt16 ChannelPos = 0;
        private UInt16 OldChannelPage = 0;
        private UInt16 ChannelPage = 0;

        private void ChannelChangeTimer_Tick(object sender, System.EventArgs e)
        {
            // Increment stored channel indicies.
            this.OldChannelPos = this.ChannelPos;
            ChannelPos++;
            // Wraps to the first frequency after the last; with 23 frequencies, position 22 steps
            // to 0, the page falls from 2 to 0 and the buttons reload. With an empty table it also
            // lands on 0.
            if (ChannelPos >= FlStorage.GetFrequencyCount())
            {
                ChannelPos = 0;
            }

            // Increment stored page indicies.
            this.OldChannelPage = this.ChannelPage;
            this.ChannelPage = (ushort)(ChannelPos / 10);

            // Change page of channels if needed.
            if (this.ChannelPage != this.OldChannelPage)
            {
                this.LoadChannels(this.ChannelPage * 10);
            }

            // if we have frequencies to track (or else we'll crash)
            if (FlStorage.GetFrequencyCount() != 0)
            {
                // get our current channel data
                FlStorage.PendingChannel = FlStorage.GetChannel(ChannelPos);
                FlStorage.PendingMHz = FlStorage.GetFrequency(ChannelPos);
                // The pending values are set before the buttons change and the portal is tuned;
                // ProcessFrequencyPress sets the same three for a manual choice.
                FlStorage.PendingCustom = FlStorage.IsCustom(ChannelPos);

                // Unhilight last channel of range.
                this.cm.UpdateButton(this.OldChannelPos % 10, Color.Yellow, Color.Black);

                // Hilight new channel of range.
                this.cm.UpdateButton(this.ChannelPos % 10, Color.Black, Color.Yellow);


                // Set frequency.
                this.WiFiPortal.SetFrequency(FlStorage.GetFrequency(ChannelPos));
            }
        }

        /// <summary>
        /// Clean house.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListTimer_Tick(object sender, System.EventArgs e)
        {


            // Passes the configured drop-off time, in seconds, to WatchDog once a second.
            this.WatchDog(Settings.WiFiDropOff);

        }

        public Boolean WatchDog(int fall_off_time)
        {
            // Init variables.
            DateTime now = DateTime.Now;
            TimeSpan span;

            WiFiData wNull = null;
            Boolean Remove = false;
            Boolean Delete = false;

            try
            {
                // Acquire writer lock to clean list.
                this.rwl.AcquireWriterLock(1000);


                // Process list.
                try
                {
                    // Each pass remembers the last matching entry, removes it after the foreach
                    // ends, and rescans; the loop ends on a pass that finds no match.
                    while (true)
                    {
                        foreach (WiFiData witem in WiFiList.MacList)
                        {
                            span = now - witem.Time;
                            // && binds before ||: an entry goes if it is older than fall_off_time
                            // seconds while fall_off_time exceeds 1, or if its power is below the
                            // threshold at any age. With 30, a 45-second-old entry goes; with 0 or
                            // 1, age is ignored.
                            if (span.TotalSeconds > fall_off_time && fall_off_time > 1 || witem.Power < Settings.RssiThreshold)
                            {
                                wNull = witem;
                                Remove = true;
                                Delete = true;
                            }
                        }

                        // Cleanup list.
                        if (Remove == false)
                        {
                            break;
                        }


                        WiFiList.MacList.Remove(wNull);
                        Remove = false;
                    }
                }
                finally
                {
                    // Release if we have it.
                    this.rwl.ReleaseWriterLock();
                }


                // Redraws only after the lock was obtained; a lock timeout skips to the catch, and
                // the method returns false.
                this.maclist.UpdateItems();
            }
            catch (Exception ez)
            {
            }

            // True if any entry was removed during this call.
            return Delete;
        }

        private Boolean SecurityCheck(WiFiData wnew)
        {
            // Init variables.
            Boolean Found = true;

            // Determine if we're filtering on unauthorized list.
            if (Settings.SecurityFilter == 1)
            {
                // With the filter on, only addresses found on AuthList pass.
                Found = false;
                foreach (WiFiData waitem in WiFiList.AuthList)
                {
                    if (waitem.Address[1].Compare(wnew.Address[1]))
                    {
                        Found = true;
                        break;
                    }
                }

                if (Found == false)
                {
                    // IsNew is set when the address is already on UnauthList.
                    Boolean IsNew = false;
                    wnew.Authorized = false;
                    foreach (WiFiData wuitem in WiFiList.UnauthList)
                    {
                        if (wuitem.Address[1].Compare(wnew.Address[1]))
                        {
                            IsNew = true;
                            break;
                        }
                    }
                    if (IsNew == false)
                    {
                        // The alert comes once per address because a copy then goes on UnauthList;
                        // MessageBox.Show is modal and runs while UpdateMacList holds the writer
                        // lock.
                        MessageBox.Show("Unauthorized MAC detected! (" + wnew.Address[1].ToString() + ")");
                        WiFiData wclone = new WiFiData(wnew);
                        WiFiList.UnauthList.Add(wclone);
                    }

                }
            }

            // Always true when Settings.SecurityFilter is not 1.
            return Found;

        }
    }
}
