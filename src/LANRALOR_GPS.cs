/*
 * Adapts a LANRALOR instance, supplied at construction, to IGPS by attaching and detaching
 * handlers on its OnGpsData event.
 */
namespace ZallaRo
{
    public class LANRALOR_GPS : IGPS
    {
        private LANRALOR gps;

        public LANRALOR_GPS(LANRALOR lanralor)
        {
            gps = lanralor;
        }

        public void TurnGPSOn()
        {
        }

        public void TurnGPSOff()
        {
        }

        public void Attach(GpsDataHandler gdh)
        {
            gps.OnGpsData += gdh;
        }

        public void Detach(GpsDataHandler gdh)
        {
            gps.OnGpsData -= gdh;
        }

    }
}
