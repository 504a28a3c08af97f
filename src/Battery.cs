/*
 * Keeps the battery and supply state as static fields shared by all callers. The Flags setter
 * derives Accurate and ExtPower from two bits, and the Percent setter clamps the level and derives
 * Low from ExtPower. Set Flags before Percent so that Low uses the current power state.
 */
using System;

namespace ZallaRo
{
    public static class Battery
    {
        public static bool Accurate = false;
        public static bool ExtPower = true;
        public static bool Low = false;

        private static UInt16 LowCount = 0;
        private static UInt16 percent = 0;
        private static byte flags;
        private static UInt16 battery_voltage;
        private static UInt16 supply_voltage;

        /// <summary>
        /// Bit value 2 set makes Accurate false; bit value 4 set makes ExtPower true. Other bits
        /// are stored but not read here.
        /// </summary>
        public static byte Flags { get { return flags; } set { flags = value; if ((flags & 2) != 0) Accurate = false; else Accurate = true; if ((flags & 4) != 0) ExtPower = true; else ExtPower = false; } }

        public static UInt16 Percent { get { return percent; }
            // A value of 150 is stored as 100. Low is true only at 0 percent without external
            // power.
            set { percent = Math.Min(value, (UInt16)100); if (percent < 1 && !ExtPower) Low = true; else Low = false; } }
        
        public static UInt16 BatteryVoltage { get { return battery_voltage; } set { battery_voltage = value; } }
        public static UInt16 SupplyVoltage { get { return supply_voltage; } set { supply_voltage = value; } }

        public static void LoadSupplyVoltage(UInt16 raw)
        {
            // The raw value is widened to 32 bits so raw * 23000 cannot overflow before the
            // divide; raw 512 gives 11500.
            SupplyVoltage = (UInt16)((UInt32)raw * 23000 / 1024);
        }
        /// <summary>
        /// Five hits in a row raise LowCount from 0 to 5 while Low stays false; only the sixth hit
        /// in a row sets Low. A miss clears Low and restarts the count.
        /// </summary>
        private static void LowHit(bool hit)
        {
            if (hit)
            {
                if (LowCount < 5)
                {
                    LowCount++;
                    Low = false;
                }
                else
                    Low = true;
            }
            else
            {
                Low = false;
                LowCount = 0;
            }
        }

    }
}
