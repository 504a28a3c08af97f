/*
 * Records the point and the locations of both controls in Data's fields, then returns the point
 * offset by the position of the child's own parent control.
 */
namespace Evrafen
{
	public static class Utils
	{
		public static System.Drawing.Point GetAbsolute(System.Drawing.Point p, System.Windows.Forms.Control child, System.Windows.Forms.Control parent)
		{
			Data.md = p;
			Data.mm = child.Location;
			Data.mu = parent.Location;

			return new System.Drawing.Point(p.X + child.Parent.Left, p.Y + child.Parent.Top);
		}
	}
}
