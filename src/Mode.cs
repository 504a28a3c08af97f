/*
 * Gives each State screen number a second name for Main to use. Every constant is copied from a
 * State value, so the two sets cannot drift apart. Several names differ from their State
 * spellings: Status is MAIN_MENU, WiFiChannel is WIFI_SINGLE_FREQUENCY, and Options is
 * DATA_OPTIONS. Check the right-hand side when matching one set to the other.
 */
namespace ZallaRo
{
	/// <summary>
	/// Main's names for the screen numbers that State and the screens' return values use.
	/// </summary>
	public static class Mode
	{
		/// <summary>
		/// Status and MAIN_MENU are the same number, so code cannot tell them apart.
		/// </summary>
		public const int Status = State.MAIN_MENU;
		public const int Spectrum = State.SPECTRUM;
		public const int WiFi = State.WIFI;
		public const int GPS = State.GPS;
		public const int DataLog = State.DATA_LOG;
		public const int DataProcess = State.DATA_PROCESS;
		public const int SystemInfo = State.SYSINFO;
		public const int Exit = State.SHUTDOWN;
		public const int NumericEntry = State.NUMERIC_ENTRY;
		public const int RangeEntry = State.RANGE_ENTRY;
		public const int Traces = State.TRACES;
		public const int WiFiChannel = State.WIFI_SINGLE_FREQUENCY;
		public const int WiFiMac = State.WIFI_SINGLE_MAC;
		public const int WiFiMultipath = State.WIFI_MULTIPATH;
		public const int WiFiCfr = State.WIFI_CFR;
		public const int WiFiAntennaAlign = State.WIFI_AA;
		public const int WiFiHt = State.WIFI_HT;
		public const int WiFiSecurity = State.WIFI_SEC;
		public const int Trigger = State.TRIGGER;
		public const int PpDataType = State.PP_DATA_TYPE;
		public const int PpGpsFields = State.PP_GPS_FIELDS;
		public const int PpSpectrumFields = State.PP_SPECTRUM_FIELDS;
		public const int PpWiFiFields = State.PP_WIFI_FIELDS;
		public const int PpOtherFields = State.PP_OTHER_FIELDS;
		public const int Options = State.DATA_OPTIONS;
		public const int FrequencyList = State.FREQUENCY_LIST;
		public const int FrequencyAh = State.FREQUENCY_LIST_AH;
		public const int FrequencyBg = State.FREQUENCY_LIST_BG;
		public const int FrequencyCustom = State.FREQUENCY_LIST_CUSTOM;
		/// <summary>
		/// These are the MAC sort and filter screens; OptSort's BACK returns State.LastMacState
		/// rather than either of them.
		/// </summary>
		public const int WiFiMacSortOptions = State.OPTIONS_SORT;
		public const int WiFiMacFilterOptions = State.OPTIONS_FILTER;
		public const int TextEntry = State.TEXT_ENTRY;
		public const int WiFiSecurityList = State.SECURITY_LISTS;
	}
}
