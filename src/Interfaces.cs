/*
 * Declares the contracts between device front ends and the rest of the program. WiFi, spectrum and
 * GPS sources each let listeners Attach and Detach a delegate that receives their data, alongside
 * setters for tuning and triggering.
 */
namespace ZallaRo
{
	public delegate void RecordEventHandler(object sender, RecordEventArgs e);
	public delegate void ReturnEventHandler(object sender, ReturnEventArgs e);

    public interface IWiFi
    {
        void Attach(WiFiDataHandler handler);
        void Detach(WiFiDataHandler handler);
        void SetMode(byte mode);
        void SetFrequency(double frequency);
        void SetSingleMacParms(byte[] mac, ushort flags);
    }

    public interface ISpectrum
    {
        int GetSpan();
		int GetCenter();
        int GetStart();
        int GetStop();
        /// <summary>
        /// Going by the parameter names, SetSpan takes hertz while SetCenter, SetStart and SetStop
        /// take megahertz.
        /// </summary>
        void SetSpan(double hz);
		void SetCenter(double mhz);
        void SetStart(double mhz);
        void SetStop(double mhz);
        int GetResBW();
        short GetRefLvl();
        void SetResBW(ushort khz);
        void SetRefLvl(short dbm);
        void SetTriggerOn(short level, ushort delay);
        void SetTriggerOff();
		void InitScanData();
		void Start();
		void Attach(SpectrumDataHandler handler);
		void Detach(SpectrumDataHandler handler);
	}

	public interface IGPS
	{
		void TurnGPSOn();
		void TurnGPSOff();
		void Attach(GpsDataHandler handler);
		void Detach(GpsDataHandler handler);
	}

    public delegate void DataHandler(object sender, SpectrumData sd);
	public delegate void SpectrumDataHandler(object sender, SpectrumData sd);
	public delegate void GpsDataHandler(object sender, GPSData gd);
}
