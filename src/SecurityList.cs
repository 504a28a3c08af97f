/*
 * Lets the user maintain an authorized and an unauthorized MAC address list, each shown in a list
 * box that mirrors WiFiList.AuthList or WiFiList.UnauthList entry for entry, so item i of a box
 * always corresponds to element i of its list. A side ButtonMenu drives add, generate, open, save
 * and back, while the on-form buttons act on the current selection. Hibernate and Restore hide and
 * show the control and carry the alert checkbox to and from Settings.SecurityFilter. Adding a MAC
 * leaves through the Return event for text entry and marks DataPending, so the typed value is
 * applied on the next Restore.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    public partial class SecurityList : UserControl
    {
        /// <summary>
        /// Kind of value awaited from a text entry screen; Restore acts only on DT_MAC.
        /// </summary>
        const int DT_NONE = 0;
        const int DT_MAC = 1;

        /// <summary>
        /// ProcessButtonPress computes CurrentPage * 100 + index, so page 0 yields offsets 0 to 4,
        /// while PAGE_NONE yields -100 to -96, which match no case until LoadButtons has run.
        /// </summary>
        const int PAGE_NONE = -1;
        const int PAGE_MAIN = 0;

        /// <summary>
        /// Rows are pages and columns the five button captions; only row PAGE_MAIN is filled, in
        /// SecurityList_Load.
        /// </summary>
        private string[,] PageText = new string[50, 5];
        private int CurrentPage = PAGE_NONE;

        /// <summary>
        /// Null until SecurityList_Load runs, which is why SecurityList_Resize checks it.
        /// </summary>
        private ButtonMenu bm;

        private int DataType;
        /// <summary>
        /// Set just before leaving for text entry and cleared by Restore once the entered value has
        /// been applied.
        /// </summary>
        private bool DataPending;

        public SecurityList(Control c)
        {
            InitializeComponent();
            Parent = c;
        }

        /// <summary>
        /// Shrinks to zero size and disables the control, then stores the checkbox as 1 or 0 so the
        /// setting persists while the control is hidden.
        /// </summary>
        public void Hibernate()
        {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
            if (UseSecurity.Checked)
                Settings.SecurityFilter = 1;
            else
                Settings.SecurityFilter = 0;
        }

        /// <summary>
        /// Re-reads the alert setting and rebuilds both boxes from WiFiList before applying any
        /// pending entry.
        /// </summary>
        public void Restore()
        {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;

            // Load current settings
            if (Settings.SecurityFilter == 1) UseSecurity.Checked = true;
            else UseSecurity.Checked = false;

            // Fill in current settings
            RestoreLists();

            // This runs after RestoreLists because RestoreLists clears lbAuth; adding first would
            // lose the new item from the box while keeping it in AuthList.
            if (DataPending)
            {
                switch (DataType)
                {
                    case DT_MAC:
                        {
                            // Settings.NewString is read as the text the entry screen produced and
                            // goes into both AuthList and lbAuth.
                            AddToAuth(Settings.NewString);
                            break;
                        }
                }
                DataPending = false;
            }
        }

        /// <summary>
        /// The host handles this with a State value telling it which screen to show next.
        /// </summary>
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }

        /// <summary>
        /// Maps a menu button index to an action through the page offset; for example, page 0 and
        /// button 3 give offset 3, which saves the lists.
        /// </summary>
        private void ProcessButtonPress(int index)
        {
            int Offset = CurrentPage * 100 + index;
            switch (Offset)
            {
                case PAGE_MAIN + 0:
                    {
                        // ADD MAC
                        Settings.Title = "Add MAC Address";
                        Settings.InitString = "";
                        // Flagged before raising Return because the typed value only arrives when
                        // the host calls Restore again.
                        DataPending = true;
                        DataType = DT_MAC;
                        OnReturn(new ReturnEventArgs(State.TEXT_ENTRY));
                        break;
                    }
                case PAGE_MAIN + 1:
                    {
                        // GENERATE LIST
                        GenerateList();
                        break;
                    }
                case PAGE_MAIN + 2:
                    {
                        // OPEN LIST
                        OpenLists();
                        break;
                    }
                case PAGE_MAIN + 3:
                    {
                        // SAVE LIST
                        SaveLists();
                        break;
                    }
                case PAGE_MAIN + 4:
                    {
                        // BACK
                        OnReturn(new ReturnEventArgs(State.OPTIONS_FILTER));
                        break;
                    }
            }
        }

        private void LoadButtons(int page)
        {
            int i;

            // Five buttons, indexes 0 to 4, matching the AddButtons(5) call in SecurityList_Load.
            for (i = 0; i <= 4; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage = page;
        }

        /// <summary>
        /// Lays out the menu on the right and the lists and buttons in the left 83 percent. At the
        /// default 947 by 615, the menu gets Left 786 and Width 142, the content is 726 by 555, and
        /// both lists start at Top 307.
        /// </summary>
        private void SecurityList_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            int L1R, L1T, L2R, L2T, L2B;
            // These locals hide the control's Width and Height, so the control's own size is
            // always reached through this.
            int Width, Height, Button;

            // Button Menu
            bm.Left = 83 * this.Width / 100;
            bm.Top = 25;
            bm.Width = 15 * this.Width / 100;
            bm.Height = this.Height - 50;

            L1R = 30;
            L1T = 30;
            L2R = 83 * this.Width / 100 - 30;
            L2T = 30;
            L2B = this.Height - 30;

            Width = L2R - L1R;
            Height = L2B - L2T;

            Button = Height / 8;

            Title.Left = L1R;
            Title.Top = L1T + 0;
            Title.Height = Button;
            Title.Width = Width;

            UseSecurity.Left = L1R;
            UseSecurity.Top = Title.Bottom + 10;
            UseSecurity.Width = Width;

            lbAuth.Left = L1R;
            lbAuth.Top = L2T + Height / 2;
            lbAuth.Width = Width / 3;
            lbAuth.Height = L2B - lbAuth.Top;

            lAuth.Left = 0 + L1R;
            lAuth.Top = lbAuth.Top - 30;
            lAuth.Width = Width / 3;            

            lbUnauth.Left = L1R + Width / 2;
            lbUnauth.Top = L2T + Height / 2;
            lbUnauth.Width = Width / 3;
            lbUnauth.Height = L2B - lbUnauth.Top;

            lUnauth.Left = L1R + Width / 2;
            lUnauth.Top = lbUnauth.Top - 30;
            lUnauth.Width = Width / 3;

            ClearAuth.Left = lbAuth.Right + 5;
            ClearAuth.Top = L2T + Height / 2;
            // The gap between the lists minus 20; at the default size lbUnauth.Left is 393 and
            // lbAuth.Right is 272, giving a width of 101.
            ClearAuth.Width = lbUnauth.Left - lbAuth.Right - 20;
            ClearAuth.Height = lbAuth.Height / 3;

            Delete.Left = lbAuth.Right + 5;
            Delete.Top = L2T + Height / 2 + lbAuth.Height / 2;
            Delete.Width = ClearAuth.Width;
            Delete.Height = lbAuth.Height / 3;

            ClearUnauth.Left = lbUnauth.Right + 5;
            ClearUnauth.Top = L2T + Height / 2;
            ClearUnauth.Width = ClearAuth.Width;
            ClearUnauth.Height = lbUnauth.Height / 3;

            Authorize.Left = lbUnauth.Right + 5;
            Authorize.Top = L2T + Height / 2 + lbUnauth.Height / 2;
            Authorize.Width = ClearAuth.Width;
            Authorize.Height = lbAuth.Height / 3;
        }

        /// <summary>
        /// Fills the captions and builds the menu; AddButtons must come before LoadButtons, and
        /// this placement holds only until SecurityList_Resize next runs.
        /// </summary>
        private void SecurityList_Load(object sender, EventArgs e)
        {
            // Button Menu Items
            PageText[PAGE_MAIN, 0] = "ADD MAC";

            PageText[PAGE_MAIN, 1] = "GEN LIST";
            PageText[PAGE_MAIN, 2] = "OPEN LIST";
            PageText[PAGE_MAIN, 3] = "SAVE LIST";
            PageText[PAGE_MAIN, 4] = "BACK";

            bm = new ButtonMenu(this);
            bm.Left = 86 * this.Width / 100;
            bm.Top = 10;
            bm.Width = 13 * this.Width / 100;
            bm.Height = this.Height - 20;
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(5);
            LoadButtons(0);
            bm.Return += new ReturnEventHandler(bm_Return);
        }

        private void ClearAuth_Click(object sender, EventArgs e)
        {
            // Both the list and its box are cleared together to keep their indexes aligned.
            WiFiList.AuthList.Clear();
            lbAuth.Items.Clear();
        }

        private void ClearUnauth_Click(object sender, EventArgs e)
        {
            WiFiList.UnauthList.Clear();
            lbUnauth.Items.Clear();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // SelectedIndex is read before the box item is removed, so both removals use the same
            // position.
            if (lbAuth.SelectedIndex != -1)
            {
                WiFiList.AuthList.RemoveAt(lbAuth.SelectedIndex);
                lbAuth.Items.RemoveAt(lbAuth.SelectedIndex);
            }
        }

        /// <summary>
        /// Moves the selected unauthorized MAC to the end of the authorized list, then drops it
        /// from the unauthorized list and box at the same index.
        /// </summary>
        private void Authorize_Click(object sender, EventArgs e)
        {
            if (lbUnauth.SelectedIndex != -1)
            {
                AddToAuth((string)lbUnauth.Items[lbUnauth.SelectedIndex]);
                WiFiList.UnauthList.RemoveAt(lbUnauth.SelectedIndex);
                lbUnauth.Items.RemoveAt(lbUnauth.SelectedIndex);
            }
        }

        private void AddToAuth(string s)
        {
            WiFiData NewData = new WiFiData();

            // The text goes into slot 1 of the address, the same slot RestoreLists displays.
            NewData.LoadAddress(s, 1);

            WiFiList.AuthList.Add(NewData);

            lbAuth.Items.Add(s);
        }

        /// <summary>
        /// Writes a count line and then that many entries for the authorized box, then the same for
        /// the unauthorized box; 2 and 1 entries give a five-line file. The text comes from the
        /// boxes, not from WiFiData.
        /// </summary>
        private void SaveLists()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            short i;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileStream s = new System.IO.FileStream(sfd.FileName, System.IO.FileMode.Create);
                System.IO.TextWriter tw = new System.IO.StreamWriter(s);

                // Save the Authorized list
                tw.WriteLine("{0:D}", lbAuth.Items.Count);
                for (i = 0; i < lbAuth.Items.Count; i++)
                    tw.WriteLine(lbAuth.Items[i]);

                // Save the Unauthorized list
                tw.WriteLine("{0:D}", lbUnauth.Items.Count);
                for (i = 0; i < lbUnauth.Items.Count; i++)
                    tw.WriteLine(lbUnauth.Items[i]);

                tw.Close();
                s.Close();
                MessageBox.Show("Lists have been saved.");
            }
        }

        /// <summary>
        /// Reads the format SaveLists writes and replaces both lists and boxes with the file's
        /// entries.
        /// </summary>
        private void OpenLists()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            int AuthCount;
            int UnAuthCount;
            int i;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileStream s = new System.IO.FileStream(ofd.FileName, System.IO.FileMode.Open);
                System.IO.TextReader tr = new System.IO.StreamReader(s);
                // A file whose first count is not a number is not a saved list: both lists stay
                // as they were. A list cut short ends where its file does.
                if (!int.TryParse(tr.ReadLine(), out AuthCount))
                {
                    tr.Close();
                    s.Close();
                    return;
                }
                lbAuth.Items.Clear();
                WiFiList.AuthList.Clear();

                // A negative or zero count adds nothing.
                for (i = 0; i < AuthCount; i++)
                {
                    string line = tr.ReadLine();
                    if (line == null) break;
                    WiFiData Data = new WiFiData();

                    lbAuth.Items.Add(line);
                    Data.LoadAddress(line, 1);
                    WiFiList.AuthList.Add(Data);
                }

                // If this line is missing or not a number, UnAuthCount becomes 0, so the
                // unauthorized list is emptied.
                int.TryParse(tr.ReadLine(), out UnAuthCount);
                lbUnauth.Items.Clear();
                WiFiList.UnauthList.Clear();

                for (i = 0; i < UnAuthCount; i++)
                {
                    string line = tr.ReadLine();
                    if (line == null) break;
                    WiFiData Data = new WiFiData();

                    lbUnauth.Items.Add(line);
                    Data.LoadAddress(line, 1);
                    WiFiList.UnauthList.Add(Data);
                }

                tr.Close();
                s.Close();
                MessageBox.Show("Lists have been retrieved.");
            }
        }

        /// <summary>
        /// Replaces the authorized list with a new WiFiData built from each entry of
        /// WiFiList.MacList; the unauthorized list is left as it is.
        /// </summary>
        private void GenerateList()
        {
            lbAuth.Items.Clear();
            WiFiList.AuthList.Clear();

            foreach (WiFiData Data in WiFiList.MacList)
            {
                WiFiData Data2 = new WiFiData(Data);
                WiFiList.AuthList.Add(Data2);
                lbAuth.Items.Add(Data2.Address[1].ToString());
            }
        }

        /// <summary>
        /// Rebuilds both boxes from the WiFiList lists, one item per entry, in list order.
        /// </summary>
        private void RestoreLists()
        {
            lbAuth.Items.Clear();
            foreach (WiFiData Data in WiFiList.AuthList)
            {
                lbAuth.Items.Add(Data.Address[1].ToString());
            }

            lbUnauth.Items.Clear();
            foreach (WiFiData Data in WiFiList.UnauthList)
            {
                lbUnauth.Items.Add(Data.Address[1].ToString());
            }
        }
    }
}
