/*
 * Drives a measurement unit over a Portal link. Methods such as SetMode, SetWiFiFrequency and
 * SetScanData build short command packets whose byte 0 is a cmd code, and Port.Write queues them.
 * Replies arrive on Portal's receive thread through Port_NewRecord, which passes each record to
 * ProcessRecord. ProcessRecord decodes the record by ID into fields, into shared objects such as
 * FlStorage and Battery, and into the OnSpectrumData, OnWiFiData and OnGpsData events.
 * Port_NewRecord then logs the record and chains follow-up requests. Spectrum settings are saved
 * with Save and read back with Restore.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;  // for ManualResetEvent
using System.Text;
using Evrafen;

namespace ZallaRo
{
	public class LANRALOR
	{
		//	constants

		public const int cmdGetFirmwareVersion = 1;
		public const int cmdGetSerialNumber = 2;
		public const int cmdSetMode = 3;
		public const int cmdSetWiFiFrequency = 4;
		public const int cmdGetWiFiFrequency = 5;
		public const int cmdSetSpectrumData = 6;
		public const int cmdGetBandData = 7;
		public const int cmdSetSingleMac = 8;
		public const int cmdSetGPSPower = 9;
		public const int cmdGetBatteryLevel = 10;
		public const int cmdGetDiagBatteryData = 11;

		/// <summary>
		/// Reply IDs 1 to 11 have the same values as the cmd codes above, so Port_NewRecord can
		/// match a reply ID against cmd names; IDs from 16 up have no cmd counterpart.
		/// </summary>
		public const int rspGetFirmwareVersion = 1;
		public const int rspGetSerialNumber = 2;
		public const int rspSetMode = 3;
		public const int rspSetWiFiFrequency = 4;
		public const int rspGetWiFiFrequency = 5;
		public const int rspSetScanData = 6;
		public const int rspGetBandData = 7;
		public const int rspGetSingleMac = 8;
		public const int rspSetGPSPower = 9;
		public const int rspGetBatteryLevel = 10;
		public const int rspGetDiagBatteryData = 11;
		
		public const int rspGPSData = 16;
		public const int rspPacketData = 17;
		public const int rspSingleMacData = 18;
		public const int rspSpectrumData = 19;
		public const int rspFullPacketData = 20;
		public const int rspSNRData = 21;

		public const int rspNewGPSData = 48; 

		/// <summary>
		/// Record ID for the time stamps that Port_NewRecord writes into the log; ProcessRecord
		/// also accepts it and hands it to RtcData.
		/// </summary>
		public const int locRTCTime = 160;

		/// <summary>
		/// Mode values sent by SetMode; the device answers with the mode it took in an rspSetMode
		/// reply, which becomes CurrentMode.
		/// </summary>
		public const byte IDLE_MODE = 0;
		public const byte PACKET_MODE = 1;
		public const byte SINGLE_MAC_MODE = 2;
		public const byte SPECTRUM_MODE = 3;
		public const byte FULL_PACKET_MODE = 4;
		public const byte PART_SINGLE_MAC_MODE = 5;
		public const byte BEACON_ONLY_MODE = 6;
		
		public const byte YSM_FREQUENCY_LIST = 0;
		public const byte YSM_FREQUENCY = 1;
		
		public const byte YSM_SINGLE_MAC	=		10;
		public const byte YSM_SINGLE_MULTIPATH =	11;
		public const byte YSM_SINGLE_SPECTRUM =		12;
		
		public const int GPS_ON = 1;
		public const int GPS_OFF = 0;

		public short ResourceBlocks = 100;
		public ushort WiFiBandwidth = 20000;
		public int AvgParm = 25;

		public const short RB_1400 = 6;
		public const short RB_3000 = 15;
		public const short RB_5000 = 25;
		public const short RB_10000 = 50;
		public const short RB_20000 = 100;

		public const ushort FFT_3500 = 512;   
		public const ushort FFT_5000 = 512;
		public const ushort FFT_7000 = 1024;
		public const ushort FFT_8750 = 1024;
		public const ushort FFT_10000 = 1024;

		public string FirmwareVersion = "Not Acquired";
		public char[] chFirmwareVersion = new char[16];

		public string SerialNumber = "Not Acquired";
		public char[] chSerialNumber = new char[6];
		public string MACString = "";

		public SpectrumData SpecData = new SpectrumData();
		public SpectrumParms SpecParms = new SpectrumParms();
		public RTCData RtcData = new RTCData();
		public GPSData GpsData = new GPSData();
		
		public RF Rf = new RF();

		/// <summary>
		/// CurrentMode changes only when a rspSetMode reply arrives; PendingMode holds what SetMode
		/// last asked for.
		/// </summary>
		public byte CurrentMode;
		public byte PendingMode;
		public byte SubMode;

		/// <summary>
		/// Per-channel SNR tables are indexed by FlStorage.CurrentChannel, so that channel must
		/// stay below 200. Noise holds -130 until an rspSNRData record arrives for the channel, and
		/// packet handling treats -130 as no measurement yet, leaving SigNoise unset.
		/// </summary>
		const int NOISE_ARRAY_MAX = 200;
		public short[] Count = new short[NOISE_ARRAY_MAX];
		public short[] Noise = new short[NOISE_ARRAY_MAX];
		public uint[] Interval = new uint[NOISE_ARRAY_MAX];

		public bool ClearWatermark=false;
		public bool GPSError = false;

		public uint[] ReportedFrequencyList = new uint[50];
		public byte Bandwidth = 10;
		public ushort FFT = 1024;

		public bool ChannelListFlipped = false;
		public bool Closing = false;
		public bool GPSPowerIsOff = false;

		public string Unit_MAC = "";
		public string IP_Address= "";
		public string ConnectionDate="";
		public string ConnectionTime="";

		/// <summary>
		/// Index 0 holds 0, so entries 1 to 24 list the channel numbers in ascending order.
		/// </summary>
		static int[] AHBand = { 
			0,
			36, 40, 44, 48, 
			52, 56, 60, 64,
			100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140,
			149, 153, 157, 161, 165 
		};

		public WiFiData WData;

		public Portal Port = null;

		public ushort CurrentChannel = 0;

		public bool   ItsAlive = false;
		public bool	  SearchInProgress = false;
		
		public byte   ReportedFrequencyListLength;
		public ushort TcpPort;

		public  bool PacketReceived = false;

		/// <summary>
		/// ID, data and length of the last record that passed ProcessRecord, as written to the log.
		/// </summary>
		private byte RecID;
		private byte[] RecData;
		private uint  RecLength;

		public ManualResetEvent WiFiFreqChgEvent = new ManualResetEvent(false);
		public ManualResetEvent WiFiDataEvent = new ManualResetEvent(false);

		public bool SpectrumPktRcvd = false;
		public bool WiFiPktRcvd = false;
		public bool WiFiDataRcvd = false;
		public bool GpsPktRcvd = false;

		public bool LED_SpectrumPktRcvd = false;
		public bool LED_WiFiPktRcvd = false;
		public bool LED_GpsPktRcvd = false;

		public double AckMHz;
		public ushort AckChannel;
		/// <summary>
		/// Times of the previous and latest logged record, compared by TimeChanged.
		/// </summary>
		DateTime DtRtcCurrent = DateTime.Now, DtRtcLast = DateTime.Now;

		public string OutputString = "";

		/// <constructor>
		///	Class constructor
		/// </constructor>
		public LANRALOR()
		{
		}

		/// <summary>
		/// Creates a fresh Portal on every call and subscribes Port_NewRecord before the link
		/// opens, so the handler is in place before the receive thread starts. The method returns
		/// Portal.Connect's result; on false, Port stays set but unlinked.
		/// </summary>
		public bool Connect()
		{
			Port = new Portal();
			Port.NewRecord += new RecordEventHandler(Port_NewRecord);
			return Port.Connect();
		}

		public void Disconnect()
		{
			// Needs a prior Connect, since Port is null until then.
			Port.Close();
		}
	
		/// <summary>
		/// Runs on Portal's receive thread once for each complete record. ProcessRecord runs first,
		/// so state it updates, such as CurrentMode, is already current when the switch below reads
		/// it.
		/// </summary>
		private void Port_NewRecord(object sender, RecordEventArgs e)
		{
			if ( ProcessRecord(e.ID, e.Data, e.Length) == -1 )
			{
				return;
			}

			RecID = (byte)e.ID;
			RecData = new byte[e.Length];
			RecData = e.Data;
			RecLength = e.Length;

			// At log status 2, every record is written, followed by a six-byte time stamp record
			// whenever the clock's second differs from that of the previous logged record.
			if ( Log.LogStatus == 2 )
			{
				Log.Write(RecID, RecData, RecLength);

				if ( TimeChanged() )
				{
					byte[] b = new byte[7];
					
					uint x = MakeRTCPacket(ref b);
				
					Log.Write(locRTCTime, b, x);
				}
			}
	
			// Replies start the next request of a chain: firmware version leads to serial number,
			// serial number to band data, and band data to GPS power on. A mode reply that leaves
			// the unit in spectrum mode reloads and resends the stored scan settings.
			switch(e.ID)
			{
				case cmdGetBandData:

					SetGPSPower((byte)1);
					break;

				case cmdGetSerialNumber:
					
					string Msg = "Serial Number: " + SerialNumber + " ...";
					GetBandData();
					break;

				case cmdGetFirmwareVersion:
				
					Msg = "Firmware Version: " + FirmwareVersion + " ...";
					
					GetSerialNumber();
					break;

				case cmdSetMode:
					switch(CurrentMode)
					{
						case SPECTRUM_MODE:

							InitializeScanData();
							break;
					}
					break;

				default:
					break;
			}
		}

		/// <method>
		///	Process the record that has been received.
		/// </method>
		///
		/// <param name="id">
		///		The record identifier.
		/// </param>
		/// <param name="data">
		///		The record data.
		/// </param>
		/// <param name="bytes">
		///		The length of the record data.
		/// </param>
		public short ProcessRecord(int id, byte[] data, uint bytes)
		{
			// Each case reads data at fixed offsets, so a record shorter than its layout throws
			// from BitConverter or an index. Events raised from here run on the receive thread, so
			// handlers that touch controls must marshal to the UI thread.
			short retVal=0;
			string Msg;

			PacketReceived = true;

			switch(id)
			{
			 
				case rspGetFirmwareVersion:
					StoreFirmwareVersion(data, bytes);
					Msg = "Firmware Version: " + FirmwareVersion + " ...";
					Data.NewStatus(Msg, Color.White);
					ItsAlive = true;
					break;

				case rspGetSerialNumber:
					StoreSerialNumber(data, bytes);
					Msg = "Serial Number: " + SerialNumber + " ...";
					Data.NewStatus(Msg, Color.White);
					break;

				case rspSetMode:
					// The SNR tables are cleared on every confirmed mode change, so noise measured
					// before the change is not applied to packets after it.
					CurrentMode = data[0];
					InitializeNoiseData();
					break;

				case rspSetWiFiFrequency:
					// Only a frequency reply promotes FlStorage's pending channel, MHz and custom
					// values to current, so Noise lookups switch channel only once the device
					// confirms.
					FlStorage.CurrentChannel = FlStorage.PendingChannel;
					FlStorage.CurrentMHz     = FlStorage.PendingMHz;
					FlStorage.CurrentCustom  = FlStorage.PendingCustom;
					StoreCurrentFrequency(data, bytes);
					break;
				
				case rspSpectrumData:
					SpectrumPktRcvd = true;
					LED_SpectrumPktRcvd = true;
					StoreSpectrumData(data, bytes);
					if ( SpecData != null )
					{
						NewSpectrumData(SpecData);
					}
					break;

				case rspGetBandData:
					StoreBandData(data, bytes);
					break;

				case rspGetBatteryLevel:
					StoreBatteryLevel(data, bytes);
					break;

				case rspSetGPSPower:
					if ( data[0] == 0x00 )
					{
						GPSError = true;
					}
					else
					{
						GPSError = false;
					}
					break;

				case locRTCTime:
					StoreRTCData(data, bytes);
					break;

				case rspGPSData:
					GpsPktRcvd = true;  
					LED_GpsPktRcvd = true;
					StoreGPSData(data, bytes);
					if ( GpsData != null )
					{
						NewGpsData(GpsData);
					}
					break;

				case rspNewGPSData:
					GpsPktRcvd = true;  
					LED_GpsPktRcvd = true;
					StoreNewGPSData(data, bytes);
					if ( GpsData != null )
					{
						NewGpsData(GpsData);
					}
					break;

				case rspPacketData:

					WiFiPktRcvd = true;
					LED_WiFiPktRcvd = true;
					WiFiDataRcvd = true;

					WData = new WiFiData();
					WData.Load(data, bytes);

					// For example, with Noise at -92 for the channel and a packet Power of -60,
					// SigNoise becomes 32.
					if ( Noise[FlStorage.CurrentChannel] != -130 )
					{
						WData.SigNoise = WData.Power - Noise[FlStorage.CurrentChannel];
					}

					// Packets that WiFiData.Load does not mark as good are decoded but not raised
					// to OnWiFiData.
					if ( WData.GoodPacket )
					{
						NewWiFiData(WData);
					}
					break;
		
				// Single MAC records are decoded and raised exactly like ordinary packet records.
				case rspSingleMacData:
					
					WiFiPktRcvd = true;
					LED_WiFiPktRcvd = true;
					WiFiDataRcvd = true;

					WData = new WiFiData();
					WData.Load(data, bytes);

					if ( Noise[FlStorage.CurrentChannel] != -130 )
					{
						WData.SigNoise = WData.Power - Noise[FlStorage.CurrentChannel];
					}

					if ( WData.GoodPacket )
					{
						NewWiFiData(WData);
					}
					break;

				case rspSNRData:

					StoreSNRData(data, bytes);
					break;

				default:
					break;
			}

			return retVal;
		}

		/// <method>
		///	Initialize SNR Noise Data.
		/// </method>

		public void InitializeNoiseData()
		{
			for(int i=0; i<NOISE_ARRAY_MAX; i++)
			{
				Count[i] = 0;
				Noise[i] = -130;
				Interval[i]=0;
			}
		}

		/// <method>
		///	StoreSNRData.
		/// </method>
		///
		/// <param name="data">
		///		The record data.
		/// </param>

		short StoreSNRData(byte[] data, uint length)
		{
			// The signed 16-bit value at offset 0 is divided by 16 with integer division toward
			// zero, so raw -1472 gives -92. The interval comes from bytes 2 to 5. Both go into the
			// slot of the channel that is current when the record arrives.
			Noise[FlStorage.CurrentChannel] = (short)(BitConverter.ToInt16(data, 0) / 16);
			Interval[FlStorage.CurrentChannel] = BitConverter.ToUInt32(data, 2);
			return 0;
		}

		/// <method>
		///	Get the firmware version.
		/// </method>
		///
		public void GetFirmwareVersion()
		{
			// Sends only the command byte. Unlike SetMode, this request and the three after it do
			// not test Port for null, so Connect must have run first.
			byte[] packet = new byte[1];

			packet[0] = cmdGetFirmwareVersion;

			Port.Write(packet, 1);
		}

		/// <method>
		///	Get the serial number.
		/// </method>
		///
		public void GetSerialNumber()
		{
			byte[] packet = new byte[1];

			packet[0] = cmdGetSerialNumber;

			Port.Write(packet, 1);
		}


		/// <method>
		///	Get the band data.
		/// </method>
		///
		public void GetBandData()
		{
			byte[] packet = new byte[1];

			packet[0] = cmdGetBandData;

			Port.Write(packet, 1);
		}

		/// <method>
		///	Get the battery level.
		/// </method>
		///
		public void GetBatteryLevel()
		{
			byte[] packet = new byte[1];

			packet[0] = cmdGetBatteryLevel;

			Port.Write(packet, 1);
		}

		/// <method>
		///	Set the GPS power.
		/// </method>
		///
		public void SetGPSPower(byte power_on)
		{
			// The packet is the command byte followed by the power byte. A power-off request sets
			// Closing even when no Port exists to send it.
			byte[] packet = new byte[2];

			packet[0] = cmdSetGPSPower;
			packet[1] = power_on;
			if ( power_on == 0 )
			{
				Closing = true;
			}

			if ( Port != null )
			{
				Port.Write(packet, 2);
			}
		}


		/// <method>
		///	Set the mode
		/// </method>
		///
		public void SetMode(byte mode)
		{
			byte[] packet = new byte[2];

			packet[0] = cmdSetMode;
			packet[1] = mode;
			// Remembered as pending; CurrentMode follows only when the rspSetMode reply arrives.
			PendingMode = mode;

			if ( Port != null )
			{
				Port.Write(packet, 2);
			}
		}

		/// <summary>
		/// Each trigger change updates SpecParms and the global Settings, then SetScanData resends
		/// and saves the whole spectrum setting set. TriggerWaiting stays true until
		/// StoreSpectrumData sees triggered data.
		/// </summary>
		public void SetTriggerOn()
		{
			SpecParms.SetTriggerOn();
			Settings.TriggerOn = true;
			Settings.TriggerWaiting = true;
			SetScanData();
		}

		public void SetTriggerOff()
		{
			SpecParms.SetTriggerOff();
			Settings.TriggerOn = false;
			Settings.TriggerWaiting = false;
			SetScanData();
		}

		public void SetTriggerLevel(short level)
		{
			SpecParms.SetTriggerValue(level);
			SetScanData();
		}

		public void SetTriggerDelay(ushort delay)
		{
			SpecParms.SetTriggerDelay(delay);
			SetScanData();
		}

		/// <method>
		///	Get the WiFi frequency.
		/// </method>
		///
		public void GetWiFiFrequency()
		{
			byte[] packet = new byte[1];

			packet[0] = cmdGetWiFiFrequency;

			if ( Port != null )
			{
				Port.Write(packet, 1);
			}
		}

		/// <method>
		///	Update the scan list count registy entry.
		/// </method>
		///
		private void UpdateScanListCountRegistry(int value)
		{
			// Opening, writing and closing happen under Save.Sync, so they do not interleave with
			// another writer that holds the same lock. Nothing is written if Open does not return
			// 0.
			lock ( Save.Sync )
			{
				if ( Save.Open() == 0 )
				{
					string Name = "ScanListCount";

					Save.Value(Name, value);

					Save.Close();
				}
			}
		}


		/// <method>
		///	Retrieve scan list count from registry.
		/// </method>
		///
		private int RetrieveScanListCountRegistry()
		{
			// Returns 0 when the store cannot be opened.
			int value = 0;

			if ( Restore.Open() == 0 )
			{
				string Name = "ScanListCount";

				value = Restore.Value(Name, 0);

				Restore.Close();
			}

			return value;
		}


		/// <method>
		///	Update a scan list registry entry.
		/// </method>
		///
		private void UpdateScanListRegistry(int index, uint value)
		{
			lock ( Save.Sync )
			{
				if ( Save.Open() == 0 )
				{
					// Each entry has its own key built from the index; for example, index 3 uses
					// ScanList3.
					string Name = "ScanList" + index.ToString();

					Save.Value(Name, value);
				
					Save.Close();
				}
			}
		}


		/// <method>
		///	Retrieve a scan list entry from registry.
		/// </method>
		///
		private int RetrieveScanListRegistry(int index)
		{
			int value = 0;

			if ( Restore.Open() == 0 )
			{
				string Name = "ScanList" + index.ToString();

				value = Restore.Value(Name, 0);

				Restore.Close();
			}

			return value;
		}

		public ushort StepToChannel(uint s)
		{
			// Steps are fifths of a MHz, as SetWiFiFrequency builds them, so i is whole MHz. A
			// value of 2484 gives 14. Below 3000 the result is (i - 2407) / 5, so 12060 steps give
			// 2412 and then 1. From 5000 up it is (i - 5000) / 5, so 25900 gives 5180 and then 36.
			// Values from 3000 to 4999 give 1.
			uint i = s / 5;
			ushort c;
			
			switch(i)
			{
				case 2484:  c = 14;
					break;

				default:
					if ( i < 3000 )
					{
						c = (ushort)((i - 2407) / 5);
					}
					else if ( i >= 5000 )
					{
						c = (ushort)((i - 5000) / 5);
					}	
					else 
					{
						c = 1;
					}
					break;
			}

			return c;
		}

		public void InitializeScanData()
		{
			uint center, span;

			// Restores saved spectrum settings, using the defaults given here for absent keys, and
			// sends them whether or not the store opened. Default StartBin and NumberOfBins are
			// the midpoint and half width of SpecParms.Rf's first band; a band from 1000 to 3000
			// gives 2000 and 1000.
			if ( Restore.Open() == 0 )
			{
				SpecParms.TriggerPower = Restore.Value("ScanData_TrigPower", (short)-80);
				SpecParms.TriggerDelay = (ushort)Restore.Value("ScanData_TrigDelay", (ushort)0);

				SpecParms.RefLevel = Restore.Value("ScanData_RefLevel", (short)-70);

				SpecParms.Ranges = (byte)Restore.Value("ScanData_Ranges", (byte)1);

				center = (SpecParms.Rf.CBand[0].Start + SpecParms.Rf.CBand[0].Stop) / 2;
				span = (SpecParms.Rf.CBand[0].Stop - SpecParms.Rf.CBand[0].Start) / 2;

				SpecParms.StartBin = (uint)Restore.Value("ScanData_StartBin", (int)center);

				SpecParms.NumberOfBins = (uint)Restore.Value("ScanData_NumberOfBins", (int)span);

				// If the restored pair fails validation, both values revert together to the first
				// band's center and half span.
				if ( SpecParms.Validate() == -1 )
				{
					SpecParms.StartBin = center;
					SpecParms.NumberOfBins = span;
				}

				short i = Restore.Value("ScanData_Trigger", (short) 0);

				if ( i != 0 )
				{
					SpecParms.Trigger = true;
				}
				else
				{
					SpecParms.Trigger = false;
				}
	
				// Stride is always reset to 1, matching the 1 that SetScanData saves.
				SpecParms.Stride = 1;

				SpecParms.Samples = (ushort)Restore.Value("ScanData_Samples", (ushort)800);
				SpecParms.ResBW = (ushort)Restore.Value("ScanData_ResBW", (ushort)100);
				
				// Restore is closed before SetScanData, which writes through Save.
				Restore.Close();
			}

			SetScanData();
		}


		/// <method>
		///	Send the scan data and save it.
		/// </method>
		///
		public void SetScanData()
		{
			byte[] packet = new byte[32];

			// SpecParms fills the packet and returns its payload length; byte 0 is then set to the
			// command code and len + 1 bytes are sent. Settings are saved even when no Port
			// exists, so the next InitializeScanData restores them.
			int len = SpecParms.CreatePacket(ref packet, (short)1);

			packet[0] = cmdSetSpectrumData;
			
			if ( Port != null )
			{
				Port.Write(packet, (uint)(len + 1) );
			}

			Save.Write("ScanData_Flags", SpecParms.Flags);
			Save.Write("ScanData_TrigPower", SpecParms.TriggerPower);
			Save.Write("ScanData_TrigDelay", SpecParms.TriggerDelay);
			
			// Trigger is stored as a short 1 or 0, the form InitializeScanData reads back.
			if ( SpecParms.Trigger )
			{
				Save.Write("ScanData_Trigger", (short)1);
			}
			else
			{
				Save.Write("ScanData_Trigger", (short)0);
			}

			Save.Write("ScanData_RefLevel", SpecParms.RefLevel);

			Save.Write("ScanData_Ranges", (short)SpecParms.Ranges);

			Save.Write("ScanData_StartBin", (int)SpecParms.StartBin);
			Save.Write("ScanData_NumberOfBins", (int)SpecParms.NumberOfBins);
			
			Save.Write("ScanData_Stride", (short) 1);
			Save.Write("ScanData_Samples", SpecParms.Samples);
			Save.Write("ScanData_ResBW", SpecParms.ResBW);
		}

		/// <summary>
		/// These setters each change one SpecParms value, resend and save the full setting set, and
		/// always return 0.
		/// </summary>
		public double SetCenterFrequency(double frequency)
		{
			SpecParms.SetCenterFrequency(frequency);
			SetScanData();

			return (0.0);
		}

		public double SetSpan(double frequency)
		{
			SpecParms.SetSpan(frequency);
			SetScanData();

			return (0.0);
		}

		public double SetStart(double frequency)
		{
			SpecParms.SetStart(frequency);
			SetScanData();

			return (0.0);
		}

		public double SetStop(double frequency)
		{
			SpecParms.SetStop(frequency);
			SetScanData();

			return (0.0);
		}
		public int SetResBW(ushort resbw)
		{
			SpecParms.SetResBW(resbw);
			SetScanData();

			return (0);
		}

		public int SetRefLvl(short reflvl)
		{
			SpecParms.SetRefLvl(reflvl);
			SetScanData();

			return (0);
		}

		/// <method>
		///	Store the firmware version.
		/// </method>
		///
		private void StoreFirmwareVersion(byte[] data, uint length)
		{
			// length counts the record's checksum byte, which is not part of the text.
			FirmwareVersion = System.Text.Encoding.ASCII.GetString(data,0,(int)length - 1);
		}

		
		/// <method>
		///	Store the serial number.
		/// </method>
		///
		private void StoreSerialNumber(byte[] data, uint length)
		{
			// Takes exactly six bytes whatever length says, so a shorter record throws.
			SerialNumber = System.Text.Encoding.ASCII.GetString(data,0,6);
		}

		/// <method>
		///	Store the acknowledged frequency.
		/// </method>
		///
		private void StoreCurrentFrequency(byte[] data, uint length)
		{
			// The four-byte step count is scaled by 0.2, the inverse of SetWiFiFrequency's factor
			// of 5; for example, 12060 gives 2412.0 MHz and channel 1.
			uint FrequencyStep = BitConverter.ToUInt32(data, 0);

			AckChannel = StepToChannel(FrequencyStep);
			AckMHz = FrequencyStep * 0.2;
		}


		/// <method>
		///	Store spectrum data.
		/// </method>
		///
		private void StoreSpectrumData(byte[] data, uint length)
		{
			if ( SpecData != null )
			{
				SpecData.Load(data, length);

				// A triggered capture ends the wait that SetTriggerOn flagged.
				if ( SpecData.TriggerData == true )
				{
					Settings.TriggerWaiting = false;
				}
			}
		}

		/// <method>
		///	Set the WiFi frequency.
		/// </method>
		///
		public void SetWiFiFrequency(double frequency)
		{
			// The cast truncates, so 2412.0 and 2412.1 both give 12060. The five-byte packet is
			// the command byte followed by the step at offset 1.
			UInt32 FrequencyStep = (uint)(frequency * 5.0);
			
			byte[] packet = new byte[5];

			packet[0] = cmdSetWiFiFrequency;

			Evrafen.Toolbox.ToBytes(FrequencyStep, ref packet, 1);

			if ( Port != null )
			{
				Port.Write(packet, 5);
			}
		}


		public void SetSingleMacParms(byte[] mac, ushort flags)
		{
			byte[] packet = new byte[9];

			// Layout is the command byte, flags at offsets 1 and 2, then six MAC bytes from offset
			// 3. The mac argument must hold at least six bytes, or BlockCopy throws.
			packet[0] = cmdSetSingleMac;

			Evrafen.Toolbox.ToBytes(flags, ref packet, 1);

			Buffer.BlockCopy(mac,0, packet, 3, 6);
			
			if ( Port != null )
			{
				Port.Write(packet, 9);
			}
		}

		/// <method>
		///	Store Battery Level data.
		/// </method>
		///
		private void StoreBatteryLevel(byte[] data, uint length)
		{
			// Reads flags from byte 0 and three 16-bit values from offsets 1, 3 and 5, so the
			// record needs at least seven bytes.
			Battery.Flags = data[0];
			Battery.Percent = BitConverter.ToUInt16(data,1); 
			Battery.BatteryVoltage = BitConverter.ToUInt16(data,3);
			Battery.LoadSupplyVoltage(BitConverter.ToUInt16(data,5));
			
			if ( Battery.Low )
			{
				// This runs on the receive thread. Closing the port sets ShuttingDown, so
				// reception stops after this record, and the message boxes block that thread until
				// they are dismissed.
				Port.Close();
				MessageBox.Show("YellowJacket Battery Low, Hardware Shut Down!");
				MessageBox.Show("Restart application after charging battery or connecting A/C power source.");
			}
		}

		/// <method>
		///	Convert power to string.
		/// </method>
		///
		public void ToPowerString(out string s, out System.Drawing.Color c)
		{
			// Without external power, the colour follows the percentage: below 10 is red, below 30
			// is yellow, and anything else is lime. For example, 25 gives yellow and "25%".
			if ( !Battery.ExtPower )
			{
				if ( Battery.Percent < 10 )
				{
					c = System.Drawing.Color.Red;
				}
				else if ( Battery.Percent < 30 )
				{
					c = System.Drawing.Color.Yellow;
				}
				else
				{
					c = System.Drawing.Color.Lime;
				}
			
				s = Battery.Percent.ToString() + "%";
			}
			else
			{
				c = System.Drawing.Color.Lime;
				s = "A/C";
			}
		}


		/// <method>
		///	Store Band data.
		/// </method>
		///
		private void StoreBandData(byte[] data, uint length)
		{
			// Band limits are loaded into Rf and then handed to SpecParms, whose first band
			// InitializeScanData uses for its defaults.
			Rf.Load(data, length);
			SpecParms.LoadRf(ref Rf);
		}
	
		public string ToBandString()
		{
			string s = "( ";
			double CStart, CStop;

			// Limits are scaled by 0.05, so 48000 gives 2400. Ranges follow one another with no
			// separator inside the parentheses.
			for ( int i=0 ; i < Rf.CBands ; i++ )
			{ 
				CStart = Rf.CBand[i].Start * 0.05;
				CStop  = Rf.CBand[i].Stop  * 0.05;

				s += CStart.ToString() + " - " + CStop.ToString() + " MHz";
			}
			s += " )";

			return s;
		}

		/// <method>
		///	Store RTC data.
		/// </method>
		///
		private void StoreRTCData(byte[] data, uint length)
		{
			RtcData.Load(data, length);
		}

		
		/// <method>
		///	Store GPS data.
		/// </method>
		///
		private void StoreGPSData(byte[] data, uint length)
		{
			GpsData.Load(data, length);
		}

		/// <method>
		///	Store new format GPS data.
		/// </method>
		///
		private void StoreNewGPSData(byte[] data, uint length)
		{
			GpsData.LoadNew(data, length);
		}

		/// <summary>
		/// Every call shifts the current time into DtRtcLast, so each call compares against the
		/// previous call, not the previous true result. Only the seconds field is compared.
		/// </summary>
		public bool TimeChanged()
		{
			bool retval = false;

			DtRtcLast = DtRtcCurrent;

			DtRtcCurrent = DateTime.Now;

			if ( DtRtcLast.Second != DtRtcCurrent.Second )
			{
				retval = true;
			}

			return retval;
		}

		public uint MakeRTCPacket(ref byte[] b)
		{
			// Uses the time captured by the last TimeChanged call, not a fresh reading. The year
			// is stored as an offset from 2000; six bytes are filled, and 6 is returned as the
			// length to log.
			b[0] = (byte)DtRtcCurrent.Month;
			b[1] = (byte)DtRtcCurrent.Day;
			b[2] = (byte)(DtRtcCurrent.Year - 2000);
			b[3] = (byte)DtRtcCurrent.Hour;
			b[4] = (byte)DtRtcCurrent.Minute;
			b[5] = (byte)DtRtcCurrent.Second;

			return 6;
		}


		/// <summary>
		/// Raised from ProcessRecord on Portal's receive thread; handlers that touch controls must
		/// marshal to the UI thread.
		/// </summary>
		public event SpectrumDataHandler OnSpectrumData;
						
		/// <method>
		///	Raise the spectrum data event. 
		/// </method>
		///
		protected virtual void NewSpectrumData(SpectrumData sd)
		{
			// The null test skips raising the event when nobody has subscribed.
			if ( OnSpectrumData != null )
			{
				OnSpectrumData(this, sd);
			}
		}

		/// <summary>
		/// Raised only for packet and single MAC records that load as good.
		/// </summary>
		public event WiFiDataHandler OnWiFiData;
						
		/// <method>
		///	Raise the WiFi data event. 
		/// </method>
		///
		protected virtual void NewWiFiData(WiFiData wd)
		{
			if ( OnWiFiData != null )
			{
				OnWiFiData(this, wd);
			}
		}

		/// <summary>
		/// Raised for both old and new GPS record formats after GpsData is loaded.
		/// </summary>
		public event GpsDataHandler OnGpsData;
						
		/// <method>
		///	Raise the GPS data event. 
		/// </method>
		///
		protected virtual void NewGpsData(GPSData gd)
		{
			if ( OnGpsData != null )
			{
				OnGpsData(this, gd);
			}
		}
	}
}
