/*
 * Defines integer codes for the screens and modes of a state machine, plus two static fields that
 * record where it is. WiFiData.Load reads CurrentMode to choose between the single-frequency
 * setting and the stored current frequency.
 */
namespace ZallaRo
{
	/// <summary>
	/// Holds main state machine parameters.
	/// </summary>
	public static class State
	{
		/// <summary>
		/// MAIN_MENU is -1 so it cannot collide with any of the non-negative codes below.
		/// </summary>
		public const int MAIN_MENU = -1;
		/* Mode States */
		public const int SPECTRUM = 0;
		public const int WIFI = 1;
		public const int GPS = 2;
		public const int DATA_LOG = 3;
		public const int DATA_PROCESS = 4;
		public const int SYSINFO = 5;
        public const int SHUTDOWN = 6;

        // Support states
		public const int NUMERIC_ENTRY = 9;
		public const int RANGE_ENTRY = 10;
		public const int TRACES = 11;

		public const int WIFI_SINGLE_FREQUENCY = 13;
		public const int WIFI_SINGLE_MAC = 14;
        public const int WIFI_MULTIPATH = 15;
		public const int WIFI_CFR = 16;
        public const int WIFI_TEMPORAL = 17;
        public const int WIFI_AA = 18;
        public const int WIFI_HT = 19;
        public const int WIFI_SEC = 20;

        public const int TRIGGER = 40;

        public const int PP_DATA_TYPE = 50;
        public const int PP_GPS_FIELDS = 51;
        public const int PP_SPECTRUM_FIELDS = 52;
        public const int PP_WIFI_FIELDS = 53;
        public const int PP_OTHER_FIELDS = 54;

		public const int DATA_OPTIONS = 60;
        public const int BANDWIDTH = 61;

        public const int FREQUENCY_LIST = 70;
		public const int FREQUENCY_LIST_AH = 71;
		public const int FREQUENCY_LIST_BG = 72;
		public const int FREQUENCY_LIST_CUSTOM = 73;

		public const int OPTIONS_SORT = 80;
		public const int OPTIONS_FILTER = 81;

		/* Misc States */
        public const int TEXT_ENTRY = 90;
        public const int SECURITY_LISTS = 100;

		/* Exposed Members */
		public static int LastMacState = WIFI;
		/// <summary>
		/// Starts at MAIN_MENU; changing it also changes where later WiFi packets take their
		/// frequency from.
		/// </summary>
		public static int CurrentMode = MAIN_MENU;
	}
}
