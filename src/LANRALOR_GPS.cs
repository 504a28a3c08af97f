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

        /// <summary>
        /// The handler is wrapped in a new delegate. Detach removes gdh itself, which will not
        /// match this wrapper.
        /// </summary>
        public void Attach(GpsDataHandler gdh)
        {
            gps.OnGpsData += new GpsDataHandler(gdh.Invoke);
        }

        public void Detach(GpsDataHandler gdh)
        {
            gps.OnGpsData -= gdh;
        }

    }
}
