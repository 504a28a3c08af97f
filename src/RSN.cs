/*
 * Parses a security information element body from a byte buffer into static fields, turns each
 * suite selector into a readable name and splits a capabilities word into bit fields. LoadData
 * walks the buffer in a fixed order: version, group suite, pairwise list, AKM list, then
 * capabilities, stopping early when the declared length runs out. The GroupCipherSuite and
 * Capabilities setters decode values as they are assigned, while LoadData calls
 * UpdatePairwiseStrings and UpdateAKMStrings after each list is read. GetSuite and GetAKMSuite
 * return their result through the shared GetSuiteString field, so each caller copies it before the
 * next lookup.
 */
using System;

namespace ZallaRo
{
    static class RSN
    {
        //Cipher Suite Selectors
        public const int CSS_UseGroup = 000;
        public const int CSS_WEP40 = 001;
        public const int CSS_TKIP = 002;
        public const int CSS_CCMP = 004;
        public const int CSS_WEP104 = 005;

        //AKM Suite Seletors
        public const int AKMSS_RSNA_DEFAULT = 1;
        public const int AKMSS_PSK = 2;




        /// <summary>
        /// All state is static and shared, so only one element is held at a time; a new LoadData
        /// overwrites only the fields it reaches, and the rest keep their values from the previous
        /// call.
        /// </summary>
        public static bool Valid = false;
        public static ushort Version = 0;
        public static uint _GroupCipherSuite = 0;
        public static string GroupCipherSuiteString = "";
        /// <summary>
        /// Holds the loop position of the last list entry read, pairwise or AKM.
        /// </summary>
        public static ushort ThisIndex = 0;
        public static ushort PairwiseCipherSuiteCount = 0;
        public static uint[] PairwiseCipherSuiteList = new uint[8];
        public static string[] PairwiseCipherSuiteStrings = new string[8];
        public static ushort AKMSuiteCount = 0;
        public static uint[] AKMSuiteList = new uint[8];
        public static string[] AKMSuiteStrings = new string[8];

        /// <summary>
        /// Raw capabilities word; set it through Capabilities so the bit fields below stay in step
        /// with it.
        /// </summary>
        public static ushort cap = 0;
        public static ushort PreAuth = 0;
        public static ushort NoPair = 0;
        public static ushort PTKSA = 0;
        public static ushort GTKSA = 0;

        public static ushort PMKIDCount = 0;
        public static uint[] PMKIDList = new uint[32];

        public static string GetSuiteString = "";



        /// <summary>
        /// index is where the body starts in src and len is its length in bytes. BitConverter reads
        /// multi-byte fields in the host's byte order. Each stage compares LoadIndex with index +
        /// len before going on, and an early return leaves the later fields unchanged.
        /// </summary>
        public static void LoadData(byte[] src, ushort index, ushort len)
        {
            ushort LoadIndex = index;

            Valid = true;
            Version = BitConverter.ToUInt16(src, LoadIndex);
            LoadIndex += 2;
            // Assigning through the property also fills GroupCipherSuiteString.
            GroupCipherSuite = BitConverter.ToUInt32(src, LoadIndex);
            LoadIndex += 4;
            PairwiseCipherSuiteCount = BitConverter.ToUInt16(src, LoadIndex);
            LoadIndex += 2;
            // The count is capped at 8 because the list arrays hold only 8 entries. Any further
            // entries are skipped.
            for (ushort i = 0; i < Math.Min(PairwiseCipherSuiteCount, (ushort)8); i++)
            {
                ThisIndex = i;
                PairwiseCipherSuiteList[i] = BitConverter.ToUInt32(src, LoadIndex);
                LoadIndex += 4;
                // Checked after each read, so the loop stops once the element's end is reached.
                if (LoadIndex >= (index + len))
                {
                    break;
                }

            }
            // Moves past entries that were not stored, so the AKM count is read from the right
            // offset; for example, a count of 10 skips 8 more bytes.
            if (PairwiseCipherSuiteCount > 8) LoadIndex += (ushort)(4 * (PairwiseCipherSuiteCount - 8));
            UpdatePairwiseStrings();

            if (LoadIndex >= (index + len))
            {
                return;
            }

            AKMSuiteCount = BitConverter.ToUInt16(src, LoadIndex);
            LoadIndex += 2;
            if (LoadIndex >= (index + len))
            {
                return;
            }

            for (ushort i = 0; i < Math.Min(AKMSuiteCount, (ushort)8); i++)
            {
                ThisIndex = i;
                AKMSuiteList[i] = BitConverter.ToUInt32(src, LoadIndex);
                LoadIndex += 4;
                if (LoadIndex >= (index + len))
                {
                    break;
                }
            }
            if (AKMSuiteCount > 8) LoadIndex += (ushort)(4 * (AKMSuiteCount - 8));
            UpdateAKMStrings();


            if (LoadIndex >= (index + len))
            {
                return;
            }

            // Going through the property also sets PreAuth, NoPair, PTKSA and GTKSA.
            Capabilities = BitConverter.ToUInt16(src, LoadIndex);
            LoadIndex += 2;



        }
        public static uint GroupCipherSuite
        {
            get
            {
                return (_GroupCipherSuite);
            }
            set
            {
                _GroupCipherSuite = value;
                // The low three bytes are compared with 0xAC0F00, and the top byte is the suite
                // code. For example, 0x04AC0F00 gives OUI 0xAC0F00 and code 4, so the string
                // becomes CCMP. Any other OUI yields Vendor Specific.
                uint OUI = _GroupCipherSuite & 0xFFFFFF;
                if (OUI == 0xAC0F00)
                {
                    uint SuiteCode = _GroupCipherSuite / 0x1000000;
                    GetSuite(SuiteCode);
                    GroupCipherSuiteString = GetSuiteString;
                    return;
                }

                GroupCipherSuiteString = "Vendor Specific";

            }
        }

        public static void UpdatePairwiseStrings()
        {
            // Only the first min(count, 8) slots are rewritten, and slots beyond that keep strings
            // from an earlier parse.
            for (ushort i = 0; i < Math.Min(PairwiseCipherSuiteCount, (ushort)8); i++)
            {

                uint OUI = PairwiseCipherSuiteList[i] & 0xFFFFFF;
                PairwiseCipherSuiteStrings[i] = "";
                if (OUI == 0xAC0F00)
                {
                    uint SuiteCode = PairwiseCipherSuiteList[i] / 0x1000000;
                    GetSuite(SuiteCode);
                    PairwiseCipherSuiteStrings[i] = GetSuiteString;
                }
                else
                {
                    PairwiseCipherSuiteStrings[i] = "Vendor Specific";
                }

            }
        }

        public static void UpdateAKMStrings()
        {
            // Same decoding as the pairwise strings, but codes are looked up in the AKM table; for
            // example, 0x02AC0F00 gives PSK.
            for(ushort i =0; i < Math.Min(AKMSuiteCount, (ushort)8); i++)
            {
                uint OUI = AKMSuiteList[i] & 0xFFFFFF;
                AKMSuiteStrings[i] = "";
                if (OUI == 0xAC0F00)
                {
                    uint SuiteCode = AKMSuiteList[i] / 0x1000000;
                    GetAKMSuite(SuiteCode);
                    AKMSuiteStrings[i] = GetSuiteString;
                }
                else
                {
                    AKMSuiteStrings[i] = "Vendor Specific";
                }
            }

        }



        public static ushort Capabilities
        {
            get
            {
                return (cap);
            }
            set
            {
                // Example: 0x001D gives PreAuth 1, NoPair 0, PTKSA 3 from bits 2-3, and GTKSA 1
                // from bits 4-5.
                cap = value;
                PreAuth = (ushort)(cap & 0x01);
                NoPair = (ushort)((cap & 0x02) / 0x02);
                PTKSA = (ushort)((cap & 0x0C) / 0x04);
                GTKSA = (ushort)((cap & 0x30) / 0x10);
            }
        }

        static void GetSuite(uint ThisSuite)
        {
            // Codes not matched by the switch, such as 3, stay Reserved.
            GetSuiteString = "Reserved";
            switch (ThisSuite)
            {
                case CSS_UseGroup:
                    GetSuiteString = "Use Group Cipher Suite"; break;
                case CSS_WEP40:
                    GetSuiteString = "WEP-40"; break;
                case CSS_TKIP:
                    GetSuiteString = "TKIP"; break;
                case CSS_CCMP:
                    GetSuiteString = "CCMP"; break;
                case CSS_WEP104:
                    GetSuiteString = "WEP-104"; break;
            }
            return;
        }
        static void GetAKMSuite(uint ThisSuite)
        {
            // Unknown codes, including 0, stay Reserved.
            GetSuiteString = "Reserved";
            switch (ThisSuite)
            {
                case AKMSS_RSNA_DEFAULT:
                    GetSuiteString = "RSNA DEFAULT"; break;
                case AKMSS_PSK:
                    GetSuiteString = "PSK"; break;
            }
            return;
        }



    }
}
