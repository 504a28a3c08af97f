/*
 * Keeps a set of selected Wi-Fi frequencies in MHz. Standard channels are flagged by channel
 * number in SK, and any other value is kept in a separate custom list. AddFrequency maps a
 * frequency to its channel and either sets that flag or stores the value as custom.
 * UpdateFrequencyList then rebuilds the ordered Frequencies list that the index getters read, and
 * writes everything out through Save.Write. InitializeStorage reads the flags and custom values
 * back with Restore.Read before building the list, and all of this state is static and shared by
 * every caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;




namespace ZallaRo
{
    /// <summary>
    /// One entry of the built list: a frequency in MHz, and whether it came from the custom list
    /// rather than from a channel flag.
    /// </summary>
    public class FlStorageItem
    {
        public bool Custom;
        public double Frequency;
    }
    public static class FlStorage
    {
        /// <summary>
        /// Selection flags indexed directly by channel number. The 200 slots cover the highest
        /// channel used, 165, and AddFrequency never sets index 0 because 0 means no channel.
        /// </summary>
        public static bool[] SK = new bool[200];
        public static bool PendingCustom = false;
        public static double PendingMHz = 0.0;
        public static int PendingChannel = 0;
        public static bool CurrentCustom = false;
        public static double CurrentMHz = 0.0;
        public static int CurrentChannel = 0;
	    private static List<double> CustomFrequencies = new List<double>();
	    /// <summary>
	    /// Derived list rebuilt only by UpdateFrequencyList; AddFrequency and the custom-list
	    /// methods leave it unchanged until then.
	    /// </summary>
	    private static List<FlStorageItem> Frequencies = new List<FlStorageItem>();
	
        public static void InitializeStorage()
        {
            for (int cnt = 0; cnt < 200; cnt++)
            {
                SK[cnt] = false;
            }
	    
            // Loading must come before the rebuild because UpdateFrequencyList also saves, which
            // would otherwise overwrite the stored values with the cleared flags.
            LoadFromRegistry();
            UpdateFrequencyList();
        }

        /// <summary>
        /// Empties the built list and the custom values and drops every channel flag without
        /// saving. Nothing is persisted until UpdateFrequencyList runs.
        /// </summary>
        public static void ClearAll()
        {
            Frequencies.Clear();
            ClearCustomFrequencies();
            for (int cnt = 0; cnt < 200; cnt++)
            {
                SK[cnt] = false;
            }
        }

        /// <summary>
        /// A channel frequency only sets a flag, so adding it twice still yields a single entry.
        /// Any other value, such as 2450 MHz, maps to 0 and is appended to the custom list, where
        /// duplicates are kept.
        /// </summary>
        public static void AddFrequency(double d)
        {
            int i = FrequencyToChannel(d);
            if (i == 0)
            {
                AddCustomFrequency(d);
                return;
            }
            SK[i] = true;
        }
        /// <summary>
        /// Emits flagged channels in ascending band order (1-14, 36-64, 100-140, 149-165), then
        /// custom values in insertion order. GetFrequency, GetChannel and IsCustom use indices into
        /// this order, and flags set at any other index are never emitted.
        /// </summary>
        public static void UpdateFrequencyList()
        {
            Frequencies.Clear();
            FlStorageItem item;

            //---standard channels
            for (int cnt = 1; cnt <= 14; cnt++)
            {
                if (SK[cnt])
                {
                    item = new FlStorageItem();
                    item.Frequency = ChannelToFrequency(cnt);
                    item.Custom = false;
                    Frequencies.Add(item);
                }
            }
            for (int cnt = 36; cnt <= 64; cnt += 4)
            {
                if (SK[cnt])
                {
                    item = new FlStorageItem();
                    item.Frequency = ChannelToFrequency(cnt);
                    item.Custom = false;
                    Frequencies.Add(item);
                }
            }
            for (int cnt = 100; cnt <= 140; cnt += 4)
            {
                if (SK[cnt])
                {
                    item = new FlStorageItem();
                    item.Frequency = ChannelToFrequency(cnt);
                    item.Custom = false;
                    Frequencies.Add(item);
                }
            }
            for (int cnt = 149; cnt <= 165; cnt += 4)
            {
                if (SK[cnt])
                {
                    item = new FlStorageItem();
                    item.Frequency = ChannelToFrequency(cnt);
                    item.Custom = false;
                    Frequencies.Add(item);
                }
            }
            //---add custom
            double ff;
            foreach( double d in CustomFrequencies)
            {
                ff = (double)d;
                item = new FlStorageItem();
                item.Frequency = ff;
                item.Custom = true;
                Frequencies.Add(item);
            }
            SaveToRegistry();
        }

        /// <summary>
        /// Uses the 802.11 channel numbering. Channels 1-13 start at 2412 and step by 5 (channel 6
        /// gives 2437), channel 14 is the special case 2484, and 5 GHz channels are 5000 + 5 ×
        /// channel (channel 36 gives 5180). A channel outside the listed sets returns 0.
        /// </summary>
        public static double ChannelToFrequency(int c)
        {
            for (int cnt = 1; cnt <= 13; cnt++)
            {
                if (c == cnt)
                {
                    return (2412 + ((cnt - 1) * 5));
                }
            }
            if (c == 14)
            {
                return (2484);
            }
            //channel 36-64
            for (int cnt = 36; cnt <= 64; cnt +=4)
            {
                if (c == cnt)
                {
                    return (5000 + (cnt * 5));
                }
            }
            for (int cnt = 100; cnt <= 140; cnt += 4)
            {
                if (c == cnt)
                {
                    return (5000 + (cnt * 5));
                }
            }
            for (int cnt = 149; cnt <= 165; cnt += 4)
            {
                if (c == cnt)
                {
                    return (5000 + (cnt * 5));
                }
            }
            return 0;

        }

        /// <summary>
        /// Inverse of ChannelToFrequency. The input is first truncated to whole MHz, so 2437.9
        /// becomes 2437 and yields channel 6. It returns 0 when no listed channel matches, which
        /// AddFrequency treats as custom.
        /// </summary>
        public static int FrequencyToChannel(double f)
        {
            int freq = (int)f;
            int test = 0;
            for (int cnt = 1; cnt <= 13; cnt++)
            {
                test = 2407 + (cnt * 5);
                if (test == freq)
                {
                    return (cnt);
                }
            }
            if (freq == 2484)
            {
                return (14);
            }
            //channel 36-64
            for (int cnt = 36; cnt <= 64; cnt += 4)
            {
                test = 5000 + (cnt * 5);
                if (test == freq)
                {
                    return (cnt);
                }
            }
            for (int cnt = 100; cnt <= 140; cnt += 4)
            {
                test = 5000 + (cnt * 5);
                if (test == freq)
                {
                    return (cnt);
                }
            }
            for (int cnt = 149; cnt <= 165; cnt += 4)
            {
                test = 5000 + (cnt * 5);
                if (test == freq)
                {
                    return (cnt);
                }
            }
            return 0;

        }

        public static int GetFrequencyCount()
        {
            return Frequencies.Count;
        }

        public static double GetFrequency(int i)
        {
            // An index at or past the count yields 0.0 instead of throwing.
            if (i < Frequencies.Count)
            {
                return (Frequencies[i].Frequency);
            }
            return (0.0);
        }
        
        public static int GetChannel(int i)
        {
            if (Frequencies.Count == 0)
            {
                return 0;
            }
            // Recomputes the channel from the stored frequency, so custom entries give 0.
            return FrequencyToChannel(Frequencies[i].Frequency);
        }

        public static bool IsCustom(int i)
        {
            return (i < Frequencies.Count && Frequencies[i].Custom);
        }

        public static void ClearCustomFrequencies()
        {
            CustomFrequencies.Clear();
        }
        
        public static void AddCustomFrequency(double d)
        {
            CustomFrequencies.Add(d);
        }

        public static int GetCustomFrequencyCount()
        {
            return CustomFrequencies.Count;
        }

        public static double GetCustomFrequency(int i)
        {
            if (i < CustomFrequencies.Count)
            {
                return CustomFrequencies[i];
            }
            return 0.0;
        }
	    
        public static void LoadFromRegistry()
        {
            for (int cnt = 0; cnt < 200; cnt++)
            {
                // A flag counts as set only when its key reads back as exactly 1; a missing key
                // defaults to 0.
                if (Restore.Read("Fl_" + cnt, 0) == 1)
                {
                    SK[cnt] = true;
                }
                else
                { 
                    SK[cnt] = false;
                }
            }
            CustomFrequencies.Clear();
            int n = Restore.Read("Fl_CustomCount", 0);
            string nn = "";
            double nnn = 0.0;
            for (int cnt = 0; cnt < n; cnt++)
            {
                nn = Restore.Read("Fl_Custom" + cnt, "0.0");
                // When parsing fails, TryParse leaves nnn at 0, so 0.0 is added rather than
                // skipped, and the list length still matches Fl_CustomCount.
                Double.TryParse(nn, out nnn);
                CustomFrequencies.Add(nnn);
            }
        }
	    
        /// <summary>
        /// Writes every flag and the custom count, then each custom value as text under "Fl_Custom"
        /// plus its position, which is the layout LoadFromRegistry reads back.
        /// </summary>
        public static void SaveToRegistry()
        {
            for (int cnt = 0; cnt < 200; cnt++)
            {
                Save.Write("Fl_" + cnt, Number(SK[cnt]));
            }
            Save.Write("Fl_CustomCount", CustomFrequencies.Count);
            int c = 0;
            foreach(double d in CustomFrequencies)
            {
                Save.Write("Fl_Custom" + c, CustomFrequencies[c].ToString());
                c++;
            }
        }

        /// <summary>
        /// Flags are stored as 1 or 0 to match the == 1 test used on load.
        /// </summary>
        private static short Number(bool b)
        {
            if (b)
            {
                return 1;
            }
            return 0;
        }
    }
}
