namespace ZallaRo
{
    public class LANRALOR_GPS : IGPS
    {
        private LANRALOR gps;

        public LANRALOR_GPS(LANRALOR yflte)
        {
            gps = yflte;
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
