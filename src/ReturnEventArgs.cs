/*
 * Event arguments carrying a single integer mode, fixed at construction and exposed read-only.
 */
using System;


namespace ZallaRo
{
    public class ReturnEventArgs : EventArgs
    {
        private int mode;
        public ReturnEventArgs(int mode)
        {
            this.mode = mode;
        }
        public int Mode
        {
            get { return mode; }
        }
    }
}
