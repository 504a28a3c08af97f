using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZallaRo
{
    /// <summary>
    /// Holds the connection status and the queued status lines for the terminal window.
    /// </summary>
    public static class Data
    {
        

        /// <summary>
        /// Connection status, one of the CS_ values.
        /// </summary>
        public static int ConnectionStatus = CS_NONE;
        /// <summary>
        /// Only these two states are defined; a connected link is 5, not 1.
        /// </summary>
        public const int CS_NONE = 0;
        public const int CS_CONNECTED = 5;



        /////**** BEGIN Terminal window stuff ***//////
        public static Queue<Color> ColorQ = new Queue<Color>();
        /// <summary>
        /// ColorQ and StatusQ are filled together, so the nth color goes with the nth line; a
        /// reader must dequeue both to keep them in step.
        /// </summary>
        public static Queue<string> StatusQ = new Queue<string>();

        //Add a status line to the internal q.
        public static void NewStatus(string s, Color c)
        {
            // Queue<T> is not thread safe, so all callers must be on one thread.
            ColorQ.Enqueue(c);
            StatusQ.Enqueue(s);
        }
        /////**** END terminal window stuff ****//////
    }
}
