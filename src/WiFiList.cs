/*
 * Keeps shared static lists of Wi-Fi records and reorders MacList in place according to the
 * numeric Settings.SortType. SortList maps each code to a private method that builds one comparer
 * and passes it to List.Sort. In this file only MacList is ever sorted. The Power, SigNoise and
 * Time comparers put larger values first, the channel comparer puts smaller values first, and the
 * SSID and address comparers use string ordering.
 */
using System;
using System.Collections.Generic;

namespace ZallaRo
{
    public static class WiFiList
    {
        /// <summary>
        /// MacList is the only list the sort methods reorder, and being public and static it is
        /// shared by every caller.
        /// </summary>
        public static List<WiFiData> MacList = new List<WiFiData>();
        public static List<WiFiData> AuthList = new List<WiFiData>();
        public static List<WiFiData> UnauthList = new List<WiFiData>();


        #region Compare Methods

        public static void SortList()
        {
            // Codes are 0 time, 1 address, 2 SSID, 3 channel, 4 power, 5 signal-to-noise; any
            // other value leaves the order unchanged.
            switch (Settings.SortType)
            {
                case 0:
                    SortListByTime();
                    break;
                case 1:
                    SortListByMAC();
                    break;
                case 4:
                    SortListByRSSI();
                    break;
                case 2:
                    SortListBySSID();
                    break;
                case 3:
                    SortListByChannel();
                    break;
                case 5:
                    SortListBySn();
                    break;
            }
        }

        private static void SortListByTime()
        {
            TimeComparer compare = new TimeComparer();
            // List.Sort is not stable, so records with equal keys may swap relative order on each
            // call.
            MacList.Sort(compare);
        }

        private static void SortListByMAC()
        {
            MacComparer sortMac = new MacComparer();
            MacList.Sort(sortMac);
        }

        private static void SortListByRSSI()
        {
            RSSIComparer compare = new RSSIComparer();
            MacList.Sort(compare);
        }

        private static void SortListBySSID()
        {
            SsidComparer compare = new SsidComparer();
            MacList.Sort(compare);
        }

        private static void SortListByChannel()
        {
            ChannelComparer compare = new ChannelComparer();
            MacList.Sort(compare);
        }

        private static void SortListBySn()
        {
            SigNoiseComparer compare = new SigNoiseComparer();
            MacList.Sort(compare);
        }

        private class MacComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // Only the element at index 1 of Address is compared, through its ToString text,
                // so records sharing that element compare equal whatever the rest holds.
                return string.Compare(x.Address[1].ToString(), y.Address[1].ToString());
            }
        }

        public class RSSIComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // Returning 1 when x is weaker puts higher power first: with x at -70 and y at
                // -40, x sorts after y.
                if (x.Power < y.Power)
                {
                    return 1;
                }
                else if (y.Power < x.Power)
                {
                    return -1;
                }
                else 
                {
                    return 0;
                }
            }
        }

        public class SsidComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // string.Compare orders null before any string, so records with a null SSID come
                // first.
                return string.Compare(x.SSID, y.SSID);
            }
        }

        public class ChannelComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // Ascending order, so channel 1 comes before 6 and 6 before 11.
                if (x.Channel > y.Channel)
                {
                    return 1;
                }
                else if (y.Channel > x.Channel)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public class SigNoiseComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // Same descending rule as power: the larger SigNoise value sorts first.
                if (x.SigNoise < y.SigNoise)
                {
                    return 1;
                }
                else if (y.SigNoise < x.SigNoise)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public class TimeComparer : IComparer<WiFiData>
        {
            public int Compare(WiFiData x, WiFiData y)
            {
                // The larger Time value sorts first.
                if (x.Time < y.Time)
                {
                    return 1;
                }
                else if (y.Time < x.Time)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }


        #endregion
    }
}
