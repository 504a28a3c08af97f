/*
 * Wraps a shared LANRALOR so that IWiFi users can set mode, frequency and the single-MAC filter,
 * and subscribe to WiFi packets; each call goes straight through.
 */
namespace ZallaRo
{
    /// <summary>
    /// Adapts LANRALOR to IWiFi by forwarding mode, frequency and MAC settings to it.
    /// </summary>
    public class LANRALOR_WiFi : IWiFi
    {
        private LANRALOR wifi;
        public LANRALOR_WiFi(LANRALOR lanralor)
        {
            this.wifi = lanralor;
        }
        public void SetMode(byte mode)
        {
            this.wifi.SetMode(mode);
        }

        public void SetFrequency(double frequency)
        {
            this.wifi.SetWiFiFrequency(frequency);
        }

        public void SetSingleMacParms(byte[] mac, ushort flags)
        {
            this.wifi.SetSingleMacParms(mac, flags);
        }

        #region IWiFi Members
        /// <summary>
        /// Handlers join LANRALOR's OnWiFiData, so they run on the thread that receives device
        /// records.
        /// </summary>
        public void Attach(WiFiDataHandler wdh)
        {
            this.wifi.OnWiFiData += wdh;
        }
        public void Detach(WiFiDataHandler wdh)
        {
            this.wifi.OnWiFiData -= wdh;
        }

        #endregion
    }
}
