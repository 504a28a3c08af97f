/*
 * Draws a battery gauge, or a plug icon when Battery.ExtPower is set, and shows Battery.Percent as
 * text. Power_Resize builds the outline paths from an inner rectangle inset 10% on every side, and
 * Power_Paint fills those paths. The timer invalidates the control every 3000 ms so that Paint
 * reads Battery again. The constructor runs Power_Resize once so the paths exist before the first
 * Paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace ZallaRo
{
public class Power : UserControl
{
#region Windows Form Designer generated code
private void InitializeComponent()
{
        this.components = new System.ComponentModel.Container();
        this.StatusTimer = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // StatusTimer
        // 
        this.StatusTimer.Enabled = true;
        this.StatusTimer.Interval = 3000;
        this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
        // 
        // Power
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Khaki;
        this.Name = "Power";
        this.Size = new System.Drawing.Size(185, 110);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.Power_Paint);
        this.Resize += new System.EventHandler(this.Power_Resize);
        this.ResumeLayout(false);

}
#endregion
    private IContainer components = null;
    protected override void Dispose(bool disposing)
    { if (disposing && (components != null))
        { components.Dispose(); }
        // The path, font and string format fields are GDI+ objects, so they are released here on
        // explicit disposal along with the designer container.
        if (disposing) { batpath.Dispose(); plugpath.Dispose(); f.Dispose(); sf.Dispose(); }
        base.Dispose(disposing);
    }
    private System.Windows.Forms.Timer StatusTimer;
    /// <summary>
    /// Both paths are built by the constructor and rebuilt on each Resize.
    /// </summary>
    System.Drawing.Drawing2D.GraphicsPath batpath = new GraphicsPath();
    System.Drawing.Drawing2D.GraphicsPath plugpath = new GraphicsPath();
    Font f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular, GraphicsUnit.Point);
    Rectangle r = new Rectangle();
    StringFormat sf;
    public Power()
    {
        InitializeComponent();
        // Called directly so batpath and plugpath match the current size before any Paint, whether
        // or not a Resize event fires.
        Power_Resize(this, EventArgs.Empty);
        sf = new StringFormat();
        sf.LineAlignment = StringAlignment.Center;
        sf.Alignment = StringAlignment.Center;
    }
    private void Power_Paint(object sender, PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        // Same inset as Power_Resize. For the default 185x110 this gives X=18, Y=11, Width=148,
        // Height=88, so Right=166.
        Rectangle r = new Rectangle(Width / 10, Height / 10, 8 * Width / 10, 8 * Height / 10);
        


        if (!Battery.ExtPower)
        {
            // Above 95 the body is filled solid green, with no partial bar.
            if (Battery.Percent > 95)
            {
                g.FillPath(Brushes.Green, batpath);
                g.DrawPath(Pens.White, batpath);
            }
            else
            {
                Brush fillbrush = Brushes.Green;
                // Percent of 10 or less uses red, 11 to 30 uses yellow, and anything higher stays
                // green.
                if (Battery.Percent <= 10)
                { fillbrush = Brushes.Red; }
                else if (Battery.Percent <= 30)
                { fillbrush = Brushes.Yellow; }

                // The body is blackened first so the empty share shows black, then the bar is
                // drawn, then the white outline is drawn on top.
                g.FillPath(Brushes.Black, batpath);
                Rectangle fillpercent = new Rectangle();
                // The bar grows leftward from the right edge. At 50% with the rectangle above, X =
                // 166 - 50*148/100 = 92 and Width = 74. Multiplying before dividing keeps integer
                // precision.
                fillpercent.X = r.Right - Battery.Percent * r.Width / 100;
                fillpercent.Y = r.Top;
                fillpercent.Width = r.Right - fillpercent.Left;
                fillpercent.Height = r.Height;
                g.FillRectangle(fillbrush, fillpercent);
                g.DrawPath(Pens.White, batpath);
            }

            // The font is fitted to a fixed four-character sample, so its size does not change as
            // the digits change.
            f = Evrafen.Toolbox.MaxFont(8.0, 18.0, r.Size, "XXXX", f);
            g.DrawString(Battery.Percent.ToString() + "%", f, Brushes.Blue, r, sf);
        }
        else
        {
            g.FillPath(Brushes.Blue, plugpath);
            g.DrawPath(Pens.White, plugpath);
            Rectangle a = new Rectangle();
            // The text area is the right half of r, beside the plug, which sits in the left half.
            a.X = r.Left + r.Width / 2; a.Y = r.Top; a.Width = r.Width / 2; a.Height = r.Height;
            f = Evrafen.Toolbox.MaxFont(8.0, 18.0, a.Size, "XXXX", f);
            g.DrawString(Battery.Percent.ToString() + "%", f, Brushes.Black, a, sf);
        }

    }
    private void StatusTimer_Tick(object sender, EventArgs e)
    { Invalidate(); }
    private void Power_Resize(object sender, EventArgs e)
    {
    // The field r keeps the same 10% inset as the local rectangle computed in Paint.
    r.X = Width / 10;
    r.Y = Height / 10;
    r.Width = 8 * Width / 10;
    r.Height = 8 * Height / 10;
    batpath.Reset();
    batpath.AddLine(r.Left, r.Top, r.Right, r.Top);
    batpath.AddLine(r.Right, r.Top, r.Right, r.Bottom);
    batpath.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
    // The left side runs up to one third from the bottom. A nub then sticks out Width/20 to the
    // left over the middle third; at 185x110 it spans x 9 to 18 and y 40 to 70.
    batpath.AddLine(r.Left, r.Bottom, r.Left, r.Bottom - r.Height / 3);
    batpath.AddLine(r.Left, r.Bottom - r.Height / 3, r.Left - Width / 20, r.Bottom - r.Height / 3);
    batpath.AddLine(r.Left - Width / 20, r.Bottom - r.Height / 3, r.Left - Width / 20, r.Top + r.Height / 3);
    batpath.AddLine(r.Left - Width / 20, r.Bottom - r.Height / 3, r.Left - Width / 20, r.Top + r.Height / 3);
    batpath.AddLine(r.Left - Width / 20, r.Top + r.Height / 3, r.Left, r.Top + r.Height / 3);
    batpath.CloseFigure();

    plugpath.Reset();
    // The arc starts at the bottom (90°) and sweeps -180° through the right side to the top,
    // giving the right half of an ellipse. CloseFigure then joins its ends with a straight edge at
    // r.Left + r.Width/4.
    plugpath.AddArc(r.Left, r.Top, r.Width / 2, r.Height, 90.0f, -180.0f);
    plugpath.CloseFigure();
    // The two prongs span x from r.Left + r.Width/8 up to the flat edge. They start at 1/5 and 3/5
    // of r's height and are one fifth of the control height tall.
    plugpath.AddRectangle(new Rectangle(r.Left + r.Width / 8, r.Top + r.Height / 5, r.Width / 8, Height / 5));
    plugpath.AddRectangle(new Rectangle(r.Left + r.Width / 8, r.Top + 3 * r.Height / 5, r.Width / 8, Height / 5));
    }
}
}
