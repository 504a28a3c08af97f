/*
 * Defines a handler signature for WiFiData events and integer packet-type codes, with -1 for other
 * packets.
 */
namespace ZallaRo
{
    public delegate void WiFiDataHandler(object sender, WiFiData wd);

    public static class WiFiPacketType
    {
        public const int Other = -1, Beacon = 0, ProbeRequest = 1, ProbeResponse = 2;
    }
}
