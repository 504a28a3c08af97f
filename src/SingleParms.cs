/*
 * Holds static flag values and settings shared program-wide; any code can read or write the
 * fields, so the last writer wins.
 */
using System;

namespace ZallaRo
{
    public static class SingleParms
    {
        public const ushort FLAG_BASIC = 0x0000;
        public const ushort FLAG_MULTIPATH = 0x0001;
        public const ushort FLAG_INDSPEC = 0x0002;

        public static UInt32 Frequency;
        public static byte Sector;
        public static ushort Group;
        public static byte CyclicPrefix;
        public static byte MultiplexType;
        public static ushort Flags;
    }
}
