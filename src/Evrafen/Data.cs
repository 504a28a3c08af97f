/*
 * Shared static state, three points and two integer counters, visible process-wide.
 */
namespace Evrafen
{
    using System.Drawing;

    public static class Data
    {
        public static Point md;
        public static Point mm;
        public static Point mu;
        public static int MouseMove = 0;
        public static int ListTop = 0;
    }
}
