using System.Windows.Forms;

namespace ZallaRo {
    /// <summary>
    /// GPS field selection (screen 51): what the GPS screen shows.
    /// </summary>
    public class PpGpsFields : PpFlagFields {
        public PpGpsFields(Control c)
            : base(c, "GPS Field Selection",
                new[] { "Date", "Time", "Latitude", "Longitude", "Altitude", "Velocity", "Bearing", "Satellites", "Lock" },
                new[] { "GpsDate", "GpsTime", "GpsLatitude", "GpsLongitude", "GpsAltitude", "GpsVelocity", "GpsBearing", "GpsSatellites", "GpsLock" }) {
        }
    }
}
