using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZallaRo
{
	internal static class Draw
	{
		public const byte UP = 1;
		public const byte DOWN = 2;
		public const byte LEFT = 3;
		public const byte RIGHT = 4;

		public static void Arrow(Graphics g, short deg, Point ctr, int len, Color c)
		{
			Pen p = new Pen(c, 3);

			float l;
			l = len;

			// The transform is undone by hand at the end in reverse order, rotate back then
			// translate back, so the caller's Graphics keeps its state; an exception in between
			// leaves it shifted.
			g.TranslateTransform(ctr.X, ctr.Y);
			// GDI+ rotates clockwise for positive angles, so negating makes deg counter-clockwise
			// from the positive X axis.
			g.RotateTransform(-1 * deg);

			SolidBrush sb = new SolidBrush(c);

			GraphicsPath arrowhead = new GraphicsPath();
			// Arrowhead triangle sits beyond the shaft: base at x = len, tip at len + 20, 20
			// pixels tall; len 50 puts the tip at 70.
			arrowhead.AddLine(l, - 10, l + 20, 0);
			arrowhead.AddLine(l, 10, l + 20, 0);
			arrowhead.AddLine(l, 10, l, -10);

			g.FillPath(sb, arrowhead);
			g.FillEllipse(Brushes.Gray, l - 3, -10, 6, 20);
			g.DrawEllipse(p, l - 3, -10, 6, 20);

			g.DrawLine(p, 0, 0, l , 0);

			g.RotateTransform(deg);
			g.TranslateTransform(- ctr.X, -1 * ctr.Y);
			p.Dispose();
			sb.Dispose();
			arrowhead.Dispose();
		}
		public static void RotatedText(Graphics g, String s, int angle, Font f, SolidBrush b, float x, float y)
		{			//Y and X represent the top left point of output!
			//this is so i don't have to worry about sizes and reverse transforms.
			g.TranslateTransform(x,y);
			g.RotateTransform(-angle); //positive to go clockwise
			g.DrawString(s, f, b, 0, 0);
			g.RotateTransform(angle);
			g.TranslateTransform(-x, -y);
		}
		public static void BoxRotatedText(Graphics g, String s, int angle, Font f, SolidBrush b, RectangleF r)
		{			//Y and X represent the top left point of output!
			//this is so i don't have to worry about sizes and reverse transforms.
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			// Rotation pivots on the box's top-left corner, not its centre, so text stays centred
			// only within the rotated box.
			g.TranslateTransform(r.X, r.Y);
			g.RotateTransform(-angle); //positive to go clockwise
			g.DrawString(s, f, b, new RectangleF(0,0, r.Width, r.Height),sf);
			g.RotateTransform(angle);
			g.TranslateTransform(-r.X, -r.Y);
		}
	}
}
