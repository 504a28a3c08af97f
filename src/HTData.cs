/*
 * Decodes the raw HT capability and HT operation byte blocks received from a radio event and
 * formats the decoded values as display text. LoadCapBlock and LoadInfoBlock first copy the
 * incoming bytes into fixed private buffers. They then assign fields of HT_Cap and HT_Info, and
 * the HT_Cap property setters split each packed word into separate flags. The text methods read
 * only those shared static fields, so their output reflects the most recent load. ValidCapFlag and
 * ValidInfoFlag record whether each block was loaded with data since the last Reset or zero-length
 * load.
 */
using Evrafen;

namespace ZallaRo {
    internal static class HTData {
        /// <summary>
        /// The capability block layout is 2 bytes of info, 1 byte of A-MPDU parameters, 16 bytes of
        /// MCS set, 2 bytes of extended capabilities, 4 bytes of beamforming and 1 byte of antenna
        /// selection, so 2+1+16+2+4+1 = 26.
        /// </summary>
        const ushort CAP_BLOCK_SIZE = 26;
        /// <summary>
        /// LoadInfoBlock decodes only offsets 0, 1, 2, 4 and 5 of these 22 bytes; the rest are
        /// copied but never read.
        /// </summary>
        const ushort INFO_BLOCK_SIZE = 22;

        public const byte NOT_SUPPORTED = 0;
        public const byte SUPPORTED = 1;

        /// <summary>
        /// The buffers are reused across loads and never cleared, so when a load supplies fewer
        /// bytes than the block size, the tail keeps bytes from an earlier load, or zeros before
        /// the first one.
        /// </summary>
        private static byte[] CapBlock = new byte[CAP_BLOCK_SIZE];
        private static byte[] InfoBlock = new byte[INFO_BLOCK_SIZE];

        public static bool ValidCapFlag = false; // true if our CapBlock was updated with valid data -- i.e., received a Band/Open event with Message = INFO_HT_CAP_AVAILABLE
        public static bool ValidInfoFlag = false; // true if our HTSetup was updated with valid data -- i.e., received a Band/Open event with Message = INFO_HT_PARAM_AVAILABLE

        /// <summary>
        /// Clears only the two flags; the buffers and the values already stored in HT_Cap and
        /// HT_Info stay until a later load overwrites them.
        /// </summary>
        public static void Reset() {
            ValidCapFlag = false;
            ValidInfoFlag = false;
        } // Reset

        /// <summary>
        /// A zero len marks the block invalid and leaves every previously decoded HT_Cap value in
        /// place. Otherwise bytes are read from src starting at index, and Buffer.BlockCopy throws
        /// if src holds fewer than index plus the copied count.
        /// </summary>
        public static void LoadCapBlock(byte[] src, ushort index, ushort len) {
            if (len == 0) {
                ValidCapFlag = false;
                return;
            };

            ValidCapFlag = true;
            // The copy is capped at 26 bytes, so a longer len is truncated, while the decoding
            // below always reads all 26 buffer bytes even when len is shorter.
            System.Buffer.BlockCopy(src, index, CapBlock, 0, System.Math.Min(CAP_BLOCK_SIZE, len));

            // HT capabilities info field
            HT_Cap.HT_Capabilities_Info = System.BitConverter.ToUInt16(CapBlock, 0);
            // Each HT_Cap assignment here goes through a property setter that also recomputes that
            // group's derived fields, so these assignments, not the buffer copy, are what refresh
            // HT_Cap.
            HT_Cap.A_MPDU_Parms = CapBlock[2];

            // supported MCS set
            HT_Cap.LoadSupportedMCSSet(CapBlock, 3);

            // HT extended capabilities
            HT_Cap.HT_Extended_Capabilities = System.BitConverter.ToUInt16(CapBlock, 19);

            // Transmit beamforming capabilities
            HT_Cap.TxBF_Capabilities = System.BitConverter.ToUInt32(CapBlock, 21);

            // Antenna selection capabilities
            HT_Cap.ASEL_Capabilities = CapBlock[25];
        } // LoadCapBlock

        /// <summary>
        /// Follows the same copy and zero-length rules as LoadCapBlock with a 22-byte cap. Most
        /// HT_Info fields are written directly from masks of bytes 1, 2, 4 and 5. The exception is
        /// ServiceIntervalGranularity, whose setter turns the code into milliseconds.
        /// </summary>
        public static void LoadInfoBlock(byte[] src, ushort index, ushort len) {
            if (len == 0) {
                ValidInfoFlag = false;
                return;
            };

            ValidInfoFlag = true;
            System.Buffer.BlockCopy(src, index, InfoBlock, 0, System.Math.Min(INFO_BLOCK_SIZE, len));

            // primary channel
            HT_Info.PrimaryChannel = InfoBlock[0];

            // secondary channel offset
            HT_Info.SecondaryChannelOffset = (ushort)(InfoBlock[1] & 0x03);

            // station channel width
            HT_Info.StaChannelWidth = (byte)(InfoBlock[1] & 0x04);

            // RIFS mode
            HT_Info.RIFS_Mode = InfoBlock [1].ReturnBool (0x08);

            // PSMP STAs only
            HT_Info.PSMP_STAS_Only = InfoBlock [1].ReturnBool (0x10);

            // service interval granularity
            HT_Info.ServiceIntervalGranularity = InfoBlock [1].BitsToUInt16 (0x05, 0x03);

            // operating mode
            HT_Info.OperatingMode = InfoBlock [2].BitsToUInt16 (0x00, 0x02);

            // non-greenfield STAs present
            HT_Info.NonGreenfieldStasPresent = InfoBlock [2].ReturnBool (0x04);

            // transmit burst limit
            HT_Info.XmitBurstLimit = InfoBlock [2].ReturnBool (0x08);

            // OBSS non-HT STAs present
            HT_Info.OBSS_NonHT_STAS_Present = InfoBlock [2].ReturnBool (0x10);

            // dual beacon
            HT_Info.DualBeacon = InfoBlock [4].ReturnBool (0x40);

            // dual CTS protection
            HT_Info.DualCTSProtection = InfoBlock [4].ReturnBool (0x80);

            // secondary beacon
            HT_Info.SecondaryBeacon = InfoBlock [5].ReturnBool (0x01);

            // L-SIG TXOP protection full support
            HT_Info.L_SIG_TXOP_Protection_Full_Support = InfoBlock [5].ReturnBool (0x02);

            // PCO active
            HT_Info.PCO_Active = InfoBlock [5].ReturnBool (0x04);

            // PCO phase
            HT_Info.PCO_Phase = InfoBlock [5].ReturnBool (0x08);
        } // LoadInfoBlock

        /// <summary>
        /// Formats the two-bit value taken from bits 2-3 of the capability info word. Value 2 has
        /// no case and shows the dash placeholder, the same as any other unmatched value.
        /// </summary>
        public static string GetSMPowerSaveText() {
            switch (HT_Cap.SM_Power_Save) {
                case 0:
                    return "Static";
                case 1:
                    return "Dynamic";
                case 3:
                    return "SM Enabled";
                default:
                    return "----------";
            } // switch (HT_Cap.SM_Power_Save)
        } // GetSMPowerSaveText

        /// <summary>
        /// RxSTBC comes from bits 8-9 of the info word, so each of its four possible values has
        /// text; for example, 0x0200 gives 2 and shows Up to 2 Spatial Streams.
        /// </summary>
        public static string GetRxSTBCText() {
            switch  (HT_Cap.RxSTBC) {
                case 0:
                    return "No Support";
                case 1:
                    return "1 Spatial Stream";
                case 2:
                    return "Up to 2 Spatial Streams";
                case 3:
                    return "Up to 3 Spatial Streams";
                default:
                    return "----------";
            } // switch (HT_Cap.RxSTBC)
        } // GetRxSTBCText

        /// <summary>
        /// Matches the microsecond values that the HT_Extended_Capabilities setter stores, not the
        /// raw two-bit code; for example, code 2 is stored as 1500 and shows as 1.5 ms.
        /// </summary>
        public static string GetPCOTransitionTimeText() {
            switch (HT_Cap.PCO_Transition_Time) {
                case 0:
                    return "No Transition";
                case 400:
                    return "400 us";
                case 1500:
                    return "1.5 ms";
                case 5000:
                    return "5 ms";
                default:
                    return "----------";
            } // switch (HT_Cap.PCO_Transition_Time)
        } // GetPCOTransitionTimeText

        /// <summary>
        /// MCS_Feedback is bits 8-9 of the extended capabilities word, so the setter only produces
        /// values 0-3.
        /// </summary>
        public static string GetMCSFeedbackText() {
            switch (HT_Cap.MCS_Feedback) {
                case 0:
                    return "None";
                case 1:
                    return "Reserved";
                case 2:
                    return "Unsolicited";
                case 3:
                    return "MRQ/Unsolicited";
                default:
                    return "----------";
            } // switch(HT_Cap.MCS_Feedback)
        } // GetMCSFeedbackText

        /// <summary>
        /// TBC_Cal is set by the TxBF_Capabilities setter; any value other than 0-3 shows the dash
        /// placeholder.
        /// </summary>
        public static string GetCalibrateText() {
            switch (HT_Cap.TBC_Cal) {
                case 0:
                    return "Not Supported";
                case 1:
                    return "Can Respond";
                case 2:
                    return "Reserved";
                case 3:
                    return "Initiate/Respond";
                default:
                    return "----------";
            } // switch (HT_Cap.TBC_Cal)
        } // GetCalibrateText

        /// <summary>
        /// Takes the code as an argument instead of reading a field, so this one mapping can format
        /// any two-bit feedback code; values above 3 show the dash placeholder.
        /// </summary>
        public static string GetFeedbackText(ushort field) {
            switch (field) {
                case 0:
                    return "Not Supported";
                case 1:
                    return "Delayed";
                case 2:
                    return "Immediate";
                case 3:
                    return "Delayed/Immediate";
                default:
                    return "----------";
            } // switch (field)
        } // GetFeedbackText

        /// <summary>
        /// Each text lists the grouping sizes that the TBC_MG code allows, for example 3 gives
        /// 1,2,4.
        /// </summary>
        public static string MinimalGroupingText() {
            switch (HT_Cap.TBC_MG) {
                case 0:
                    return "None";
                case 1:
                    return "1,2";
                case 2:
                    return "1,4";
                case 3:
                    return "1,2,4";
                default:
                    return "----------";
            } // switch (HT_Cap.TBC_MG)
        } // MinimalGroupingText

        /// <summary>
        /// LoadInfoBlock masks this value with 0x03, so every value it produces, 0 through 3, has
        /// its own text.
        /// </summary>
        public static string SecondaryChannelOffsetText() {
            switch (HT_Info.SecondaryChannelOffset) {
                case 0:
                    return "None";
                case 1:
                    return "Above Primary";
                case 2:
                    return "Reserved";
                case 3:
                    return "Below Primary";
                default:
                    return "----------";
            } // switch (HT_Info.SecondaryChannelOffset)
        } // SecondaryChannelOffsetText

        /// <summary>
        /// HT_Info.ServiceIntervalGranularity holds 5 + 5 x code ms; codes 6 and 7 are reserved.
        /// </summary>
        public static string ServiceIntervalGranularityText() {
            // The cases hold the converted milliseconds, not the codes: code 4 is stored as 25 and
            // shows 25 ms, and code 7 is stored as 40 and shows Reserved.
            switch (HT_Info.ServiceIntervalGranularity) {
                case 5:
                case 10:
                case 15:
                case 20:
                case 25:
                case 30:
                    return HT_Info.ServiceIntervalGranularity + " ms";
                case 35:
                case 40:
                    return "Reserved";
                default:
                    return "----------";
            } // switch (HT_Info.ServiceIntervalGranularity)
        } // ServiceIntervalGranularityText
    } // HTData
} // ZallaRo
