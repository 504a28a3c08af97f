using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZallaRo
{
/// <summary>
/// A lamp with its caption for the light bar and the GPS screen: LitColor while Lit, or for a
/// moment after BlinkOnce. LitColor and BlinkOnce may be called from the link's receive thread,
/// so they only store state; the lamp's own timer repaints.
/// </summary>
public class Led : UserControl
{
    private IContainer components = new Container();
    private Timer LedTimer;
    private Color _LitColor = Color.Green;
    private bool _Lit;
    private int BlinkPendingMs;
    private DateTime BlinkEnd = DateTime.MinValue;
    private bool ShownOn;
    private Color ShownColor;
    private StringFormat sf = new StringFormat();

    public string LedText = "";
    /// <summary>
    /// Only stored; it does not stop Lit or BlinkOnce.
    /// </summary>
    public bool Active = true;

    public Led()
    {
        LedTimer = new Timer(components);
        LedTimer.Interval = 50;
        LedTimer.Tick += new EventHandler(LedTimer_Tick);
        LedTimer.Enabled = true;
        BackColor = Color.Khaki;
        DoubleBuffered = true;
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        Paint += new PaintEventHandler(Led_Paint);
    }
    protected override void Dispose(bool disposing)
    { if (disposing && (components != null))
        { components.Dispose(); }
        base.Dispose(disposing);
    }
    public Color LitColor
    {
        get { return _LitColor; }
        set { _LitColor = value; }
    }
    /// <summary>
    /// Steady on or off; a blink returns to this state.
    /// </summary>
    public bool Lit
    {
        get { return _Lit; }
        set { _Lit = value; }
    }
    /// <summary>
    /// Lit for ms from the lamp's next timer tick, then back to its steady state.
    /// </summary>
    public void BlinkOnce(int ms)
    {
        BlinkPendingMs = ms;
    }
    public void EnableTimer()
    { LedTimer.Enabled = true; }
    public void DisableTimer()
    { LedTimer.Enabled = false; }
    private bool On()
    {
        return _Lit || DateTime.Now < BlinkEnd;
    }
    private void LedTimer_Tick(object sender, EventArgs e)
    {
        if (BlinkPendingMs > 0)
        {
            BlinkEnd = DateTime.Now.AddMilliseconds(BlinkPendingMs);
            BlinkPendingMs = 0;
        }
        if (On() != ShownOn || _LitColor != ShownColor)
        { Invalidate(); }
    }
    /// <summary>
    /// The lamp on the left third, the caption beside it.
    /// </summary>
    private void Led_Paint(object sender, PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        ShownOn = On();
        ShownColor = _LitColor;
        int d = Math.Min(Width / 3, Height) - 4;
        if (d <= 0) { return; }
        Rectangle lamp = new Rectangle(2, (Height - d) / 2, d, d);
        using (SolidBrush b = new SolidBrush(ShownOn ? _LitColor : Color.DimGray))
        { g.FillEllipse(b, lamp); }
        g.DrawEllipse(Pens.Black, lamp);
        Rectangle r = new Rectangle(lamp.Right + 2, 0, Math.Max(1, Width - lamp.Right - 4), Height);
        using (Font f = Evrafen.Toolbox.MaxFont(6.0, 18.0, r.Size, LedText + " ", Font))
        { g.DrawString(LedText, f, Brushes.Black, r, sf); }
    }
}
}
