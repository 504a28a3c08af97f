/*
 * Holds decoded HT capability values as static fields shared across the program and filled from
 * one received capability block. Five packed properties each keep their raw value, and their
 * setters recompute every derived field from it. A direct write to a derived field therefore lasts
 * only until its packed property is next assigned. LoadSupportedMCSSet does the same job for the
 * 16-byte MCS set. HTData.LoadCapBlock fills all of this in one pass, and HTData's text methods
 * read the derived fields afterwards.
 */
using Evrafen;
using System;

namespace ZallaRo {
    /// <summary>
    /// Values parsed from HT_CAP Params message (received on Band/Open event)
    /// </summary>
    internal static class HT_Cap {
        /// <summary>
        /// The MCS set is always copied as exactly this many bytes, whatever the caller's buffer
        /// length.
        /// </summary>
        const ushort SUPPORTED_MCS_SET_LEN = 16;
        private static ushort _HT_Capabilities_Info = 0;

        public static ushort HT_Capabilities_Info {
            get { return _HT_Capabilities_Info; }

            // Masks select bit 0 LDPC, bit 1 channel width set, bits 2-3 SM power save, bit 4
            // greenfield, bits 5 and 6 short GI, bit 7 TxSTBC, bits 8-9 RxSTBC, bit 10 delayed
            // block ack, bit 11 A-MSDU length, bit 12 DSSS/CCK, bit 13 PSMP, bit 14 40 MHz
            // intolerant and bit 15 L-SIG TXOP.
            set {
                _HT_Capabilities_Info = value;
                LDPC_Coding_Capability = ((uint)_HT_Capabilities_Info).ReturnBool(0x01);

                Supported_Channel_Width_Set = ((uint)_HT_Capabilities_Info).ReturnBool(0x02);

                // Example: an info word of 0x000C masks to 0x0C and shifts down to 3, which
                // GetSMPowerSaveText shows as SM Enabled.
                SM_Power_Save = (ushort)((_HT_Capabilities_Info & 0x0C) >> 2);

                Greenfield = ((uint)_HT_Capabilities_Info).ReturnBool(0x0010);

                ShortGI_20MHz = ((uint)_HT_Capabilities_Info).ReturnBool(0x20);

                ShortGI_40MHz = ((uint)_HT_Capabilities_Info).ReturnBool(0x40);

                TxSTBC = ((uint)_HT_Capabilities_Info).ReturnBool(0x80);

                // Example: 0x0300 gives 3, so RxSTBC always ends up in the range 0-3.
                RxSTBC = (ushort)((_HT_Capabilities_Info & 0x0300) >> 8);

                HT_Delayed_Block_Ack = ((uint)_HT_Capabilities_Info).ReturnBool(0x0400);

                // When bit 11 is set, the length is 7935; when it is clear, the length is 3839.
                if ((_HT_Capabilities_Info & 0x0800) != 0)
                    Max_A_MSDU_Len = 7935;
                else
                    Max_A_MSDU_Len = 3839;

                DSSS_CCK_Mode_In_40MHz = ((uint)_HT_Capabilities_Info).ReturnBool(0x1000);

                PSMP_Support = ((uint)_HT_Capabilities_Info).ReturnBool(0x2000);

                FortyMHz_Intolerant = ((uint)_HT_Capabilities_Info).ReturnBool(0x4000);

                L_SIG_TXOP_Protection_Support = ((uint)_HT_Capabilities_Info).ReturnBool(0x8000);
            }
        } // HT_Capabilities_Info

        public static bool LDPC_Coding_Capability = false;

        public static bool Supported_Channel_Width_Set = false;

        public static ushort SM_Power_Save = 0;

        public static bool Greenfield = false;

        public static bool ShortGI_20MHz = false;

        public static bool ShortGI_40MHz = false;

        public static bool TxSTBC = false;

        public static ushort RxSTBC = 0;

        public static bool HT_Delayed_Block_Ack = false;

        // HT Capabilities Info (cont'd.)
        public static ushort Max_A_MSDU_Len = 0;

        public static bool DSSS_CCK_Mode_In_40MHz = false;

        public static bool PSMP_Support = false;

        public static bool FortyMHz_Intolerant = false;

        public static bool L_SIG_TXOP_Protection_Support = false;

        // A-MPDU parameters
        private static byte _A_MPDU_Parms = 0;

        public static byte A_MPDU_Parms {
            get { return _A_MPDU_Parms; }

            // The low two bits pick an exponent: code 0 gives 2^13 - 1 = 8191 and code 3 gives
            // 2^16 - 1 = 65535, both exact when cast back to uint. Bits 2-4 give the start
            // spacing, for example 0x1C gives 7, and bits 5-7 are not decoded.
            set {
                _A_MPDU_Parms = value;
                Max_Rx_A_MPDU_Factor = (uint)Math.Pow(2.0, (_A_MPDU_Parms & 0b_0000_0011) + 13.0) - 1;
                Min_MPDU_Start_Spacing = (byte)((_A_MPDU_Parms & 0b_0001_1100) >> 2);
            }
        } // A_MPDU_Parms

        /// <summary>
        /// Lies between 8191 and 65535 once A_MPDU_Parms is assigned, and is 0 only before that.
        /// </summary>
        public static uint Max_Rx_A_MPDU_Factor = 0;

        public static byte Min_MPDU_Start_Spacing = 0;

        // supported MCS set
        // The last 10 bits specify the highest supported data rate for transmitting from this STA
        public static ushort HighestSupportedDataRate = 0;

        public static bool Tx_MCS_Set_Defined = false;

        public static bool Tx_Unequal_Modulation = false;

        public static ushort TxMaxSpatialStreams = 0;

        /// <summary>
        /// Keeps the raw copy of the whole set, so bytes 0-9, which are not decoded here, stay
        /// readable after a load.
        /// </summary>
        public static byte[] SupportedMCSSet = new byte[SUPPORTED_MCS_SET_LEN];

        /// <summary>
        /// Copies bytes index through index+15 of src and decodes from that copy; Buffer.BlockCopy
        /// throws if src is shorter. HTData passes its capability buffer at offset 3, so bytes 3-18
        /// of that block form the set.
        /// </summary>
        public static void LoadSupportedMCSSet(byte[] src, ushort index) {
            System.Buffer.BlockCopy(src, index, SupportedMCSSet, 0, SUPPORTED_MCS_SET_LEN);

            // Bytes 10-11 are read as a host-order 16-bit value, and the top 6 bits are dropped;
            // for example, bytes 0x2C, 0x01 on a little-endian host give 0x012C = 300.
            HighestSupportedDataRate = (ushort)(BitConverter.ToUInt16(SupportedMCSSet, 10) & 0b_0000_0011_1111_1111);

            if ((SupportedMCSSet[12] & 0b_0000_0001) != 0)
                Tx_MCS_Set_Defined = true;
            else
                Tx_MCS_Set_Defined = false;

            // The stream count and unequal modulation are decoded only when bit 0 of byte 12 is
            // set. Otherwise both are reset, so values from an earlier load do not linger.
            if (Tx_MCS_Set_Defined) { // data is valid
                // Bits 2-3 of byte 12, so 0x0C gives 3.
                TxMaxSpatialStreams = (ushort)((SupportedMCSSet[12] & 0b_0000_1100) >> 2);

                if ((SupportedMCSSet[12] & 0b_0001_0000) != 0)
                    Tx_Unequal_Modulation = true;
                else
                    Tx_Unequal_Modulation = false;
            } else { // data is NOT valid
                TxMaxSpatialStreams = 0;
                Tx_Unequal_Modulation = false;
            } // else data is NOT valid
        } // LoadSupportedMCSSet

        // HT extended capabilities
        private static ushort _HT_Extended_Capabilities = 0;

        public static ushort HT_Extended_Capabilities {
            get { return _HT_Extended_Capabilities; }

            set {
                _HT_Extended_Capabilities = value;

                PCO = ((uint)_HT_Extended_Capabilities).ReturnBool(0x01);

                // Bits 1-2 form a code that the switch maps to microseconds: 0x0004 gives code 2,
                // which is stored as 1500.
                ushort pco_ttime = (ushort)((_HT_Extended_Capabilities & 0x0006) >> 1);
                switch (pco_ttime) {
                    case 0:
                        PCO_Transition_Time = 0;
                        break;
                    case 1:
                        PCO_Transition_Time = 400;
                        break;
                    case 2:
                        PCO_Transition_Time = 1500;
                        break;
                    case 3:
                        PCO_Transition_Time = 5000;
                        break;
                    default:
                        PCO_Transition_Time = 0;
                        break;
                } // switch (pco_ttime)

                // Bits 8-9 give 0-3, the range GetMCSFeedbackText expects.
                MCS_Feedback = (byte)((_HT_Extended_Capabilities & 0x0300) >> 8);

                HTC_Support = ((uint)_HT_Extended_Capabilities).ReturnBool(0x0400);

                RD_Responder = ((uint)_HT_Extended_Capabilities).ReturnBool(0x0800);
            }
        } // HT_Extended_Capabilities

        public static bool PCO = false;

        /// <summary>
        /// Stored in microseconds as 0, 400, 1500 or 5000, not as the raw code.
        /// </summary>
        public static ushort PCO_Transition_Time = 0;

        public static byte MCS_Feedback = 0;

        public static bool HTC_Support = false;

        public static bool RD_Responder = false;

        // Transmit beamforming (TxBF) capabilities
        private static uint _TxBF_Capabilities = 0;

        public static uint TxBF_Capabilities {
            get { return _TxBF_Capabilities; }

            // Single-bit flags use masks for bits 0-5 and 8-10, and the remaining fields come from
            // BitsToUInt16. TBC_Cal and TBC_MG feed GetCalibrateText and MinimalGroupingText,
            // which have text only for 0-3.
            set {
                _TxBF_Capabilities = value;

                TBC_ITR = _TxBF_Capabilities.ReturnBool(0x000001);

                TBC_RSS = _TxBF_Capabilities.ReturnBool(0x000002);

                TBC_TSS = _TxBF_Capabilities.ReturnBool(0x000004);

                TBC_RN = _TxBF_Capabilities.ReturnBool(0x000008);

                TBC_TN = _TxBF_Capabilities.ReturnBool(0x000010);

                TBC_IT = _TxBF_Capabilities.ReturnBool(0x000020);

                TBC_ECT = _TxBF_Capabilities.ReturnBool(0x000100);

                TBC_ENBFMC = _TxBF_Capabilities.ReturnBool(0x000200);

                TBC_ECBFMC = _TxBF_Capabilities.ReturnBool(0x000400);

                TBC_Cal = _TxBF_Capabilities.BitsToUInt16(6, 2);

                TBC_ETCF = _TxBF_Capabilities.BitsToUInt16(11, 2);

                TBC_ENBFM = _TxBF_Capabilities.BitsToUInt16(13, 2);

                TBC_ECBFM = _TxBF_Capabilities.BitsToUInt16(15, 2);

                TBC_MG = _TxBF_Capabilities.BitsToUInt16(17, 2);

                TBC_CSI_NBAS = _TxBF_Capabilities.BitsToUInt16(19, 2);

                TBC_NBFM_NBAS = _TxBF_Capabilities.BitsToUInt16(21, 2);

                TBC_CBFM_NBAS = _TxBF_Capabilities.BitsToUInt16(23, 2);

                TBC_CSI_Max_Rows = _TxBF_Capabilities.BitsToUInt16(25, 2);

                TBC_CEC = _TxBF_Capabilities.BitsToUInt16(27, 2);
            }
        } // TxBF_Capabilities

        public static bool TBC_ITR = false;

        public static bool TBC_RSS = false;

        public static bool TBC_TSS = false;

        public static bool TBC_RN = false;

        public static bool TBC_TN = false;

        public static bool TBC_IT = false;

        public static bool TBC_ECT = false;

        public static bool TBC_ENBFMC = false;

        public static bool TBC_ECBFMC = false;

        public static ushort TBC_Cal = 0;

        public static ushort TBC_ETCF = 0;

        public static ushort TBC_ENBFM = 0;

        public static ushort TBC_ECBFM = 0;

        public static ushort TBC_MG = 0;

        public static ushort TBC_CSI_NBAS = 0;

        public static ushort TBC_NBFM_NBAS = 0;

        public static ushort TBC_CBFM_NBAS = 0;

        public static ushort TBC_CSI_Max_Rows = 0;

        public static ushort TBC_CEC = 0;

        // Antenna selection (ASEL) capabilities
        private static byte _ASEL_Capabilities = 0;

        public static byte ASEL_Capabilities {
            get { return _ASEL_Capabilities; }

            // Bits 0-6 each set one flag, and bit 7 is not decoded.
            set {
                _ASEL_Capabilities = value;
                Antenna_Selection = _ASEL_Capabilities.ReturnBool((byte)0x01);
                TACBO_Explicit_CSI_Feedback = _ASEL_Capabilities.ReturnBool((byte)0x02);
                TACBO_Antenna_Indices_Feedback = _ASEL_Capabilities.ReturnBool((byte)0x04);
                Explicit_CSI_Feedback = _ASEL_Capabilities.ReturnBool((byte)0x08);
                Antenna_Indices_Feedback = _ASEL_Capabilities.ReturnBool((byte)0x10);
                Rx_ASEL = _ASEL_Capabilities.ReturnBool((byte)0x20);
                Xmit_Sounding_PPDU = _ASEL_Capabilities.ReturnBool((byte)0x40);
            }
        } // ASEL_Capabilities

        public static bool Antenna_Selection = false;

        public static bool TACBO_Explicit_CSI_Feedback = false;

        public static bool TACBO_Antenna_Indices_Feedback = false;

        public static bool Explicit_CSI_Feedback = false;

        public static bool Antenna_Indices_Feedback = false;

        public static bool Rx_ASEL = false;

        public static bool Xmit_Sounding_PPDU = false;
    } // HT_Cap
} // ZallaRo
