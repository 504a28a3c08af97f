/*
 * Provides a full-page panel of toggle buttons that choose which WiFi fields PostProcess records,
 * plus a BASIC/MULTIPATH radio pair for its data type. Restore copies the current PostProcess
 * values onto the buttons and docks the panel in view. Hibernate hides and disables it. Load
 * creates a ButtonMenu on the right, whose RETURN button saves the selections back to PostProcess
 * and raises Return to the owner. Resize lays the buttons out in a grid to the left of that menu,
 * and each button's own Resize refits its font to its new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace ZallaRo
{
public class PpWiFiFields : UserControl
{
#region Windows Form Designer generated code
private void InitializeComponent()
{
        this.Title = new System.Windows.Forms.Label();
        this.Mac = new System.Windows.Forms.CheckBox();
        this.Rssi = new System.Windows.Forms.CheckBox();
        this.Channel = new System.Windows.Forms.CheckBox();
        this.SSID = new System.Windows.Forms.CheckBox();
        this.Frequency = new System.Windows.Forms.CheckBox();
        this.Multipath = new System.Windows.Forms.RadioButton();
        this.Basic = new System.Windows.Forms.RadioButton();
        this.Manufacturer = new System.Windows.Forms.CheckBox();
        this.Snr = new System.Windows.Forms.CheckBox();
        this.Privacy = new System.Windows.Forms.CheckBox();
        this.Type = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // Title
        // 
        this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Title.ForeColor = System.Drawing.Color.Khaki;
        this.Title.Location = new System.Drawing.Point(168, 32);
        this.Title.Name = "Title";
        this.Title.Size = new System.Drawing.Size(669, 37);
        this.Title.TabIndex = 1;
        this.Title.Text = "                           WiFi Field Selection";
        this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.Title.Resize += new System.EventHandler(this.Title_Resize);
        // 
        // Mac
        // 
        this.Mac.Appearance = System.Windows.Forms.Appearance.Button;
        this.Mac.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Mac.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Mac.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Mac.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Mac.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Mac.ForeColor = System.Drawing.Color.Khaki;
        this.Mac.Location = new System.Drawing.Point(40, 157);
        this.Mac.Name = "Mac";
        this.Mac.Size = new System.Drawing.Size(188, 71);
        this.Mac.TabIndex = 24;
        this.Mac.Text = "MAC Address";
        this.Mac.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Mac.UseVisualStyleBackColor = true;
        this.Mac.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Rssi
        // 
        this.Rssi.Appearance = System.Windows.Forms.Appearance.Button;
        this.Rssi.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Rssi.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Rssi.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Rssi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Rssi.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Rssi.ForeColor = System.Drawing.Color.Khaki;
        this.Rssi.Location = new System.Drawing.Point(40, 405);
        this.Rssi.Name = "Rssi";
        this.Rssi.Size = new System.Drawing.Size(188, 83);
        this.Rssi.TabIndex = 23;
        this.Rssi.Text = "RSSI (dBm)";
        this.Rssi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Rssi.UseVisualStyleBackColor = true;
        this.Rssi.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Channel
        // 
        this.Channel.Appearance = System.Windows.Forms.Appearance.Button;
        this.Channel.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Channel.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Channel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Channel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Channel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Channel.ForeColor = System.Drawing.Color.Khaki;
        this.Channel.Location = new System.Drawing.Point(243, 262);
        this.Channel.Name = "Channel";
        this.Channel.Size = new System.Drawing.Size(176, 83);
        this.Channel.TabIndex = 25;
        this.Channel.Text = "Channel";
        this.Channel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Channel.UseVisualStyleBackColor = true;
        this.Channel.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // SSID
        // 
        this.SSID.Appearance = System.Windows.Forms.Appearance.Button;
        this.SSID.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.SSID.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.SSID.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.SSID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.SSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.SSID.ForeColor = System.Drawing.Color.Khaki;
        this.SSID.Location = new System.Drawing.Point(40, 265);
        this.SSID.Name = "SSID";
        this.SSID.Size = new System.Drawing.Size(176, 76);
        this.SSID.TabIndex = 26;
        this.SSID.Text = "SSID";
        this.SSID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.SSID.UseVisualStyleBackColor = true;
        this.SSID.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Frequency
        // 
        this.Frequency.Appearance = System.Windows.Forms.Appearance.Button;
        this.Frequency.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Frequency.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Frequency.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Frequency.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Frequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Frequency.ForeColor = System.Drawing.Color.Khaki;
        this.Frequency.Location = new System.Drawing.Point(243, 157);
        this.Frequency.Name = "Frequency";
        this.Frequency.Size = new System.Drawing.Size(176, 71);
        this.Frequency.TabIndex = 27;
        this.Frequency.Text = "Frequency";
        this.Frequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Frequency.UseVisualStyleBackColor = true;
        this.Frequency.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Multipath
        // 
        this.Multipath.Appearance = System.Windows.Forms.Appearance.Button;
        this.Multipath.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Multipath.FlatAppearance.CheckedBackColor = System.Drawing.Color.SaddleBrown;
        this.Multipath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SaddleBrown;
        this.Multipath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Multipath.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Multipath.ForeColor = System.Drawing.Color.Khaki;
        this.Multipath.Location = new System.Drawing.Point(765, 265);
        this.Multipath.Name = "Multipath";
        this.Multipath.Size = new System.Drawing.Size(194, 142);
        this.Multipath.TabIndex = 29;
        this.Multipath.Text = "MULTIPATH";
        this.Multipath.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Multipath.UseVisualStyleBackColor = true;
        this.Multipath.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Basic
        // 
        this.Basic.Appearance = System.Windows.Forms.Appearance.Button;
        this.Basic.Checked = true;
        this.Basic.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Basic.FlatAppearance.CheckedBackColor = System.Drawing.Color.SaddleBrown;
        this.Basic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SaddleBrown;
        this.Basic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Basic.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Basic.ForeColor = System.Drawing.Color.Khaki;
        this.Basic.Location = new System.Drawing.Point(765, 103);
        this.Basic.Name = "Basic";
        this.Basic.Size = new System.Drawing.Size(194, 142);
        this.Basic.TabIndex = 30;
        this.Basic.TabStop = true;
        this.Basic.Text = "BASIC";
        this.Basic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Basic.UseVisualStyleBackColor = true;
        this.Basic.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Manufacturer
        // 
        this.Manufacturer.Appearance = System.Windows.Forms.Appearance.Button;
        this.Manufacturer.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Manufacturer.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Manufacturer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Manufacturer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Manufacturer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Manufacturer.ForeColor = System.Drawing.Color.Khaki;
        this.Manufacturer.Location = new System.Drawing.Point(441, 222);
        this.Manufacturer.Name = "Manufacturer";
        this.Manufacturer.Size = new System.Drawing.Size(188, 83);
        this.Manufacturer.TabIndex = 31;
        this.Manufacturer.Text = "Manufacturer";
        this.Manufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Manufacturer.UseVisualStyleBackColor = true;
        this.Manufacturer.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Snr
        // 
        this.Snr.Appearance = System.Windows.Forms.Appearance.Button;
        this.Snr.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Snr.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Snr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Snr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Snr.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Snr.ForeColor = System.Drawing.Color.Khaki;
        this.Snr.Location = new System.Drawing.Point(425, 311);
        this.Snr.Name = "Snr";
        this.Snr.Size = new System.Drawing.Size(188, 83);
        this.Snr.TabIndex = 32;
        this.Snr.Text = "SNR (dB)";
        this.Snr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Snr.UseVisualStyleBackColor = true;
        this.Snr.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Privacy
        // 
        this.Privacy.Appearance = System.Windows.Forms.Appearance.Button;
        this.Privacy.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Privacy.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Privacy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Privacy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Privacy.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Privacy.ForeColor = System.Drawing.Color.Khaki;
        this.Privacy.Location = new System.Drawing.Point(426, 438);
        this.Privacy.Name = "Privacy";
        this.Privacy.Size = new System.Drawing.Size(188, 83);
        this.Privacy.TabIndex = 33;
        this.Privacy.Text = "Privacy";
        this.Privacy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Privacy.UseVisualStyleBackColor = true;
        this.Privacy.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // Type
        // 
        this.Type.Appearance = System.Windows.Forms.Appearance.Button;
        this.Type.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.Type.CheckedChanged += Evrafen.Toolbox.ShowChecked(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))));
        this.Type.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
        this.Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.Type.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Type.ForeColor = System.Drawing.Color.Khaki;
        this.Type.Location = new System.Drawing.Point(441, 115);
        this.Type.Name = "Type";
        this.Type.Size = new System.Drawing.Size(188, 83);
        this.Type.TabIndex = 34;
        this.Type.Text = "OFDM / DSS";
        this.Type.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Type.UseVisualStyleBackColor = true;
        this.Type.Resize += new System.EventHandler(this.Control_Resize);
        // 
        // PpWiFiFields
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.Type);
        this.Controls.Add(this.Privacy);
        this.Controls.Add(this.Snr);
        this.Controls.Add(this.Manufacturer);
        this.Controls.Add(this.Basic);
        this.Controls.Add(this.Multipath);
        this.Controls.Add(this.Frequency);
        this.Controls.Add(this.SSID);
        this.Controls.Add(this.Channel);
        this.Controls.Add(this.Mac);
        this.Controls.Add(this.Rssi);
        this.Controls.Add(this.Title);
        this.Name = "PpWiFiFields";
        this.Size = new System.Drawing.Size(1002, 600);
        this.Load += new System.EventHandler(this.Fields_Load);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.Fields_Paint);
        this.Resize += new System.EventHandler(this.Fields_Resize);
        this.ResumeLayout(false);

}
#endregion
    private IContainer components = null;
    protected override void Dispose(bool disposing)
    { if (disposing && (components != null))
        { components.Dispose(); }
        base.Dispose(disposing);
    }
    private const int PAGE_NONE = -1;
    private const int PAGE_MAIN = 0;
    private const int PAGE_OPTIONS = 1;
    /// <summary>
    /// Sets both the number of menu buttons created and the number of PageText columns copied per
    /// page.
    /// </summary>
    private const int BUTTONS_PER_PAGE = 4;

    Label Title;
    CheckBox Mac;
    CheckBox Rssi;
    CheckBox Channel;
    CheckBox SSID;
    CheckBox Frequency;
    RadioButton Multipath;
    RadioButton Basic;
    CheckBox Manufacturer;
    CheckBox Snr;
    CheckBox Privacy;
    CheckBox Type;
    /// <summary>
    /// Rows are pages and columns are menu captions. Only row 0 is filled, in Fields_Load.
    /// </summary>
    String[,] PageText = new String[50, 5];
    /// <summary>
    /// Stays -1 until LoadButtons first runs. ProcessButtonPress multiplies it by 100 to build a
    /// case number.
    /// </summary>
    int CurrentPage = -1;
    ButtonMenu bm;
    public PpWiFiFields(System.Windows.Forms.Control c)
    {
        InitializeComponent();
        Parent = c;
    }
    public void Hibernate()
    {
        // The control is undocked first, because Fill docking would otherwise override the zero
        // size.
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
        // Reloads the button states so they show the current PostProcess values each time the
        // panel appears.
        RestoreFieldSettings();
    }
    private void LoadButtons(int page)
    {
        // The page's captions fill the menu's fixed slots in order, then the page is recorded for
        // ProcessButtonPress.
        for (int i = 0; i < BUTTONS_PER_PAGE; i++)
        { bm.UpdateButton(i, PageText[page, i]); }
        CurrentPage = page;
    }

    public event ReturnEventHandler Return;
    protected virtual void OnReturn(ReturnEventArgs e)
    {
        Return(this, e);
    }
    private void Fields_Load(object sender, EventArgs e)
    {
        // On the main page only slot 3 has a caption (RETURN); the other three are blank.
        PageText[0, 0] = ""; PageText[0, 1] = ""; PageText[0, 2] = ""; PageText[0, 3] = "RETURN";


        // The menu is made at Load rather than in the constructor, and Fields_Resize does nothing
        // until it exists.
        bm = new ButtonMenu(this);
        // This first placement is overwritten by Fields_Resize, which uses 83% and 15% of the
        // width.
        bm.Left = 86 * Width / 100;
        bm.Top = 10;
        bm.Width = 13 * Width / 100;
        bm.Height = Height - 20;
        bm.DrawColor = Color.White;
        bm.BaseColor = Color.Black;
        bm.BorderColor = Color.White;
        bm.AddButtons(BUTTONS_PER_PAGE);
        LoadButtons(PAGE_MAIN);
        bm.Return += new ReturnEventHandler(bm_Return);
      
    }
    void bm_Return(object sender, ReturnEventArgs e)
    {
        ProcessButtonPress(e.Mode);
    }
    private void ProcessButtonPress(int index)
    {
        // Page 0 with index 3 gives case 3, which saves and returns. Indices 0 to 2 on page 0 do
        // nothing.
        int mode = CurrentPage * 100 + index;
        switch (mode)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                SaveFieldSettings();
                // Leaves with -2 after the settings have been saved.
                OnReturn(new ReturnEventArgs(-2));
                break;
        }
    }

    private void Fields_Resize(object sender, EventArgs e)
    {
        // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
        if (bm == null) return;

        bm.Left = 83 * Width / 100;
        bm.Top = 25;
        bm.Width = 15 * Width / 100;
        bm.Height = Height - 50;
        int leftoffset = 30;
        // The grid ends 30 px left of the menu, which starts at 83% of the width.
        int rightoffset = 83 * Width / 100 - 30;
        int topoffset = 30;
        int bottomoffset = Height - 30;
        int width = rightoffset - leftoffset;
        int height = bottomoffset - topoffset;
        int titleheight = height / 8;
        Title.Left = leftoffset;
        Title.Top = topoffset;
        Title.Height = titleheight;
        Title.Width = width;
        int x = leftoffset;
        int y = Title.Bottom + 10;
        // At 1002x600: rightoffset = 831 - 30 = 801, width = 771, fieldwidth = 751/4 = 187,
        // Title.Bottom = 97, y = 107, fieldheight = (570 - 107 - 15)/3 = 149. Cells are 5 px
        // apart.
        int fieldwidth = (width - 20) / 4;
        int fieldheight = (bottomoffset - y - 15) / 3;

        Mac.Left = x;
        Mac.Top = y;
        Mac.Width = fieldwidth;
        Mac.Height = fieldheight;
        Frequency.Left = x + (fieldwidth + 5);
        Frequency.Top = y;
        Frequency.Width = fieldwidth;
        Frequency.Height = fieldheight;
        Type.Left = x + 2 * (fieldwidth + 5);
        Type.Top = y;
        Type.Width = fieldwidth;
        Type.Height = fieldheight;
        // The radio pair fills the fourth column of rows one and two; row three has only three
        // buttons.
        Basic.Left = x + 3 * (fieldwidth + 5);
        Basic.Top = y;
        Basic.Width = fieldwidth;
        Basic.Height = fieldheight;
        y += (fieldheight + 5);
        SSID.Left = x;
        SSID.Top = y;
        SSID.Width = fieldwidth;
        SSID.Height = fieldheight;
        Channel.Left = x + (fieldwidth + 5);
        Channel.Top = y;
        Channel.Width = fieldwidth;
        Channel.Height = fieldheight;
        Manufacturer.Left = x + 2 * (fieldwidth + 5);
        Manufacturer.Top = y;
        Manufacturer.Width = fieldwidth;
        Manufacturer.Height = fieldheight;
        Multipath.Left = x + 3 * (fieldwidth + 5);
        Multipath.Top = y;
        Multipath.Width = fieldwidth;
        Multipath.Height = fieldheight;
        y += (fieldheight + 5);
        Rssi.Left = x;
        Rssi.Top = y;
        Rssi.Width = fieldwidth;
        Rssi.Height = fieldheight;
        Snr.Left = x + (fieldwidth + 5);
        Snr.Top = y;
        Snr.Width = fieldwidth;
        Snr.Height = fieldheight;
        Privacy.Left = x + 2 * (fieldwidth + 5);
        Privacy.Top = y;
        Privacy.Width = fieldwidth;
        Privacy.Height = fieldheight;



    }
    private void Fields_Paint(object sender, PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        // Draws a 5 px white rounded border inset 20 px from each edge.
        using (Pen pen = new Pen(Color.White, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height - 40, 20);
    }
    private void SaveFieldSettings()
    {

        PostProcess.SK_WiFiMac = Mac.Checked;
        PostProcess.SK_WiFiFrequency = Frequency.Checked;
        PostProcess.SK_WiFiChannel = Channel.Checked;
        PostProcess.SK_WiFiSsid = SSID.Checked;
        PostProcess.SK_WiFiRssi = Rssi.Checked;
        PostProcess.SK_WiFiType = Type.Checked;
        PostProcess.SK_WiFiMan = Manufacturer.Checked;
        PostProcess.SK_WiFiSnr = Snr.Checked;
        PostProcess.SK_WiFiPrivacy = Privacy.Checked;
        // If neither radio is checked, WiFiDataType keeps its previous value.
        if (Basic.Checked)
        { PostProcess.WiFiDataType = 0; }
        else if (Multipath.Checked)
        { PostProcess.WiFiDataType = 1; }
        // Persistence runs only after every field value has been copied.
        PostProcess.SaveToRegistry();
    }
    private void RestoreFieldSettings()
    {
        Mac.Checked = PostProcess.SK_WiFiMac;
        Frequency.Checked = PostProcess.SK_WiFiFrequency;
        Channel.Checked = PostProcess.SK_WiFiChannel;
        SSID.Checked = PostProcess.SK_WiFiSsid;
        Rssi.Checked = PostProcess.SK_WiFiRssi;
        Type.Checked = PostProcess.SK_WiFiType;
        Manufacturer.Checked = PostProcess.SK_WiFiMan;
        Snr.Checked = PostProcess.SK_WiFiSnr;
        Privacy.Checked = PostProcess.SK_WiFiPrivacy;
        // Values other than 0 and 1 leave the radio buttons as they were.
        switch(PostProcess.WiFiDataType)
        {
            case 0:
                Basic.Checked = true;
                break;
            case 1:
                Multipath.Checked = true;
                break;

        }

    }
    private void Title_Resize(object sender, EventArgs e)
    {
        Label l = (Label)sender;
        // The title is fitted to its own text, between 8 and 72.
        l.Font = Evrafen.Toolbox.MaxFont(8, 72, l.Size, l.Text, l.Font);
    }
    private void Control_Resize(object sender, EventArgs e)
    {
        Control c = (Control)sender;
        // Buttons are fitted to a fixed sample string rather than their captions, so buttons of
        // equal size are sized by the same text.
        c.Font = Evrafen.Toolbox.MaxFont(8, 72, c.Size, "XXXXXXXXXX ", c.Font);
    }
}
}
