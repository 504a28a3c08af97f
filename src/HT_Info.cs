/*
 * Holds decoded HT operation values as static fields that HTData.LoadInfoBlock assigns and
 * HTData's text methods read. ServiceIntervalGranularity is the only field that transforms its
 * input.
 */
namespace ZallaRo {
    internal static class HT_Info {
        public static byte PrimaryChannel = 0;
        public static ushort SecondaryChannelOffset = 0;
        /// <summary>
        /// Holds the masked bit as 0 or 4, not 0 or 1.
        /// </summary>
        public static byte StaChannelWidth = 0;
        public static bool RIFS_Mode = false;
        public static bool PSMP_STAS_Only = false;

        private static ushort _ServiceIntervalGranularity;
        public static ushort ServiceIntervalGranularity {
            get {
                return _ServiceIntervalGranularity;
            }

            set {
                // Stores milliseconds, not the code, so code 3 becomes 20. Reading the property
                // and assigning it back converts again, turning 20 into 105.
                _ServiceIntervalGranularity = (ushort)(value * 5 + 5);
            }
        } // ServiceIntervalGranularity

        public static ushort OperatingMode = 0;
        public static bool NonGreenfieldStasPresent = false;
        public static bool XmitBurstLimit = false;
        public static bool OBSS_NonHT_STAS_Present = false;
        public static bool DualBeacon = false;
        public static bool DualCTSProtection = false;
        public static bool SecondaryBeacon = false;
        public static bool L_SIG_TXOP_Protection_Full_Support = false;
        public static bool PCO_Active = false;
        public static bool PCO_Phase = false;
    }
}
