/*
 * Declares the delegate type for handlers of choose events.
 */
using System.Windows.Forms;

namespace Evrafen.Kinetic
{
	public delegate void ChooseEventHandler(object sender, ChooseEventArgs e);
}
