/*
 * Parses one captured WiFi frame from a raw byte buffer into public fields: a 12-byte receiver
 * header, the 802.11 addresses and control fields, selected information elements of beacons and
 * probes, and an optional block of complex multipath samples. Load is the entry point; it takes
 * the frequency from Settings or FlStorage, then lets the FrameControl and Capabilities setters
 * derive packet type, privacy and BSS flags. MacAddress keeps each address both as bytes and as a
 * packed integer for comparison.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;

namespace ZallaRo
{
	/// <summary>
	/// Holds a single WiFi data packet.
	/// </summary>
    public class WiFiData
    {
        public const byte DEMOD_TYPE_DSSS = 0;
        public const byte DEMOD_TYPE_OFDM = 1;
        private const int IE_SSID = 0;
        private const int IE_SUPPORTEDRATES = 1;
        private const int IE_DS = 3;
        private const int IE_HTCAP = 45;
        private const int IE_RSN = 48;
        private const int IE_HTINFO = 61;
        private const int IE_SECCHOFF = 62;

		public ushort Rate;
		public short Power;
		public byte ModulationType;
		public byte Flags;
		public bool GoodPacket;
		public ushort ControlFlags;
		public ushort PacketLength;
		public ushort _FrameControl;
		public bool Wep;
		public byte ToDS;
		public byte FromDS;
		public ushort QoS_Control;
		public UInt32 HT_Control;
		public ushort _Capabilities;
		public bool AdHoc;
		public bool Ess;
		public bool Ibss;
		public bool Custom;

		/// <summary>
		/// -1 marks a frame that is not a beacon, probe request or probe response.
		/// </summary>
		public int PacketType = -1;

		public double MHz;
		public byte Channel;
		public bool ChannelVerified;

		public MacAddress[] Address = new MacAddress[3];
        public bool Ap;
        public string Manufacturer;
		public List<Complex> Mp = new List<Complex>();
        public bool MultipathLoaded; 
        public ushort PeakPos;
        public double PeakVal;
        public bool Authorized;

		//string representation of SSID
		public string SSID = "";
		public DateTime Time = new DateTime();
		public int SigNoise = -130;

        ManID mid = new ManID();

		public ushort FrameControl 
		{
			get{return _FrameControl;}
			set 
			{
				_FrameControl = value;
				
				// Update packet type
				PacketType = -1;
				// Bits 2-3 hold the frame type and bits 4-7 the subtype; for FrameControl 0x0080,
				// type is 0 and sub is 8, giving Beacon.
				int type = (_FrameControl&0x0c) >> 2;
				int sub = (_FrameControl&0xf0) >> 4;
				if(type == 0)
				{
					switch(sub)
					{
						case 8:
							PacketType = WiFiPacketType.Beacon;
							break;
						case 4:
							PacketType = WiFiPacketType.ProbeRequest;
							break;
						case 5:
							PacketType = WiFiPacketType.ProbeResponse;
							break;
					}					
				}

				// Update Wep
				if((_FrameControl&0x4000) > 0) Wep = true;
				else Wep = false;

				// Update ToDS and FromDS
				ToDS = (byte)((_FrameControl&0x0100) >> 8);
				// ToDS comes from bit 8 and FromDS from bit 9, each stored as 0 or 1.
				FromDS = (byte)((_FrameControl&0x0200) >> 9);
			}
		}

		public ushort Capabilities 
		{
			get{return _Capabilities;}
			set 
			{
				// This setter only ever sets Wep to true, so it must run after FrameControl, which
				// first resets Wep from bit 0x4000; Load keeps that order.
				_Capabilities = value;
				
				// Update Privacy
				if((_Capabilities&0x0010) > 0) Wep = true;

				// Update BSS Type
				if((_Capabilities&0x0001) > 0) Ess = true;
				else Ess = false;
				// Bit 0 is ESS and bit 1 is IBSS; a frame without the ESS bit counts as ad hoc
				// even when the IBSS bit is clear too.
				if((_Capabilities&0x0002) > 0) Ibss = true;
				else Ibss = false;

				// Update AdHoc Device
				if(!Ess) AdHoc = true;
				else AdHoc = false;				
			}
		}

		/* Constructors */
		public WiFiData(WiFiData wfd)
		{
			// Copies only frequency, identity and timing fields; header values, flags and
			// multipath samples keep their defaults, and the Address entries are the same
			// MacAddress objects as in wfd.
			MHz = wfd.MHz;
			Custom = wfd.Custom;
			Channel = wfd.Channel;
			ChannelVerified = wfd.ChannelVerified;
			wfd.Address.CopyTo(Address,0);
			Power = wfd.Power;
			Manufacturer = wfd.Manufacturer;
			SSID = wfd.SSID;
			PacketType = wfd.PacketType;
			Ap = wfd.Ap;
			Time = wfd.Time;
		}

		public WiFiData()
		{
			MHz = 0.0;
			Custom = false;
			Channel = 0;
			ChannelVerified = false;
			Power = -120;
			Manufacturer = "";
			SSID = "";
			PacketType = -1;
			Ap = false;
			Time = DateTime.Now;
		}

		/* Loading */
		public int Load(byte[] data, uint length)
		{
			int pos = 0;

			// Bytes 0-11 are the receiver header, 12-29 the three addresses, 30-31 QoS control and
			// 32-35 HT control, so 36 bytes are needed before any element is read.
			if(length < (24+12)) return -1;
			
			try 
			{
				// Grab last set Frequency
                if (State.CurrentMode == State.WIFI_SINGLE_FREQUENCY || State.CurrentMode == State.WIFI_SINGLE_MAC)
                    MHz = Settings.SingleFrequency;
                else
				    MHz = FlStorage.CurrentMHz;
				Custom = FlStorage.CurrentCustom;
				Channel = (byte)FlStorage.CurrentChannel;
				ChannelVerified = false;

				Rate = System.BitConverter.ToUInt16(data,pos);
				pos += 2;
				// Integer division truncates toward zero, so a raw -1288 gives -80.
				Power = (short)(System.BitConverter.ToInt16(data,pos)/16);
				pos += 2;
				ModulationType = data[pos++];
				Flags = data[pos++];
				if((Flags&0x01) > 0) GoodPacket = true;
				else GoodPacket = false;
				ControlFlags = System.BitConverter.ToUInt16(data,pos);
				pos += 2;
				PacketLength = System.BitConverter.ToUInt16(data,pos);
				pos +=2;
				// Assigning the property runs its setter, so PacketType is ready for the element
				// switch below.
				FrameControl = System.BitConverter.ToUInt16(data,pos);
				pos += 2;

				// Addr1
				Address[0] = new MacAddress(data,(uint)pos);
				pos += 6;

				// Addr2
				Address[1] = new MacAddress(data,(uint)pos);
                // The first three bytes of the second address, followed by a zero, form the key
                // passed to ManID.Lookup.
                byte[] oui = new byte[4];
                oui[0] = data[pos];
                oui[1] = data[pos+1];
                oui[2] = data[pos+2];
                oui[3] = 0;
                Manufacturer = mid.Lookup(oui);
                pos += 6;

				// Addr3
				Address[2] = new MacAddress(data,(uint)pos);
				pos += 6;

				// QoS control field
				QoS_Control = System.BitConverter.ToUInt16(data,pos);
				pos += 2;
			
				// HT control field
				HT_Control = System.BitConverter.ToUInt32(data,pos);
				pos += 4;

				// Load information elements
				byte id = 0; 
				byte len = 0;
				switch(PacketType)
				{
					case WiFiPacketType.Beacon:
					case WiFiPacketType.ProbeResponse:

						// Capabilities
						Capabilities = System.BitConverter.ToUInt16(data,pos);
						pos += 2;
						// AdHoc was just computed by the Capabilities setter, so a frame whose ESS
						// bit is set is marked as coming from an access point.
						if(!AdHoc) Ap = true;

						// Count information elements
						byte elementCount = data[pos++];

						// This frame's elements alone say what HT and RSN data the station has.
						HTData.Reset();
						RSN.Valid = false;
					
						// Pull out remaining Elements
						for(int i=1;i<=elementCount;i++)
						{
							// Each element is an id byte, a length byte and len data bytes; pos
							// moves past the data whether or not the id is handled, so unknown
							// elements are skipped.
							id = data[pos++]; 
							len = data[pos++];
							switch(id)
							{
								case IE_SSID:
									SSID = LoadSSID(data,(uint)pos,len);
									break;
								case IE_DS:
									// An empty element, or a channel FlStorage maps to 0.0, leaves
									// MHz from settings and ChannelVerified false; in the second
									// case Channel already holds the element's value.
									if(len == 0) break;
									Channel = data[pos];
                                    double newMhz = FlStorage.ChannelToFrequency(Channel);
                                    if (newMhz == 0.0) break;
									MHz = newMhz;
									ChannelVerified = true;
									break;
                                case IE_RSN:
                                    RSN.LoadData(data, (ushort)pos, len);
                                    break;
                                case IE_HTCAP:
                                    HTData.LoadCapBlock(data, (ushort)pos, len);
                                    break;
                                case IE_HTINFO:
                                    HTData.LoadInfoBlock(data, (ushort)pos, len);
                                    break;
                                case IE_SECCHOFF:
                                    break;
							}
							pos += len;
						}

						break;

					case WiFiPacketType.ProbeRequest:
						// Read single SSID
						id = data[pos++];
						len = data[pos++];
						SSID = LoadSSID(data,(uint)pos,len);
						pos += len;
						break;
					default:
						break;
				}

				//--- Process peak data
				if((ControlFlags&0x0004) > 0)
				{
					// Figure out size of multipath block
					int size = 0;
					// DSSS frames carry 80 samples and every other modulation type 252; each
					// sample is two 16-bit values, real then imaginary, 4 bytes in all.
					if(ModulationType == DEMOD_TYPE_DSSS) size=80;
					else size=252;
					
					// Walk through block
					Complex c = null;
					PeakVal = 0.0;
					PeakPos = 0;
					if(pos<length)
					{
						// The loop stops once pos reaches length after a real part, dropping that
						// partial sample; with strict greater-than, ties keep the first index as
						// PeakPos.
						for(ushort i=0;i<size;i++)
						{
							c = new Complex();
							c.re = System.BitConverter.ToInt16(data,pos);
							pos += 2;
							if(pos >= length) break;
							c.im = System.BitConverter.ToInt16(data,pos);
							pos += 2;

							// Determine peak position and value
							if(c.Mag > PeakVal)
							{
								PeakPos = i;
								PeakVal = c.Mag;
							}

							// Load vector
							Mp.Add(c);
						}
					}

					// Set whenever the flag bit is present, even if no samples fit in the buffer
					// and Mp stays empty.
					MultipathLoaded = true;
				}

				
			}
			catch(Exception )
			{
				// A packet that runs past its data is not passed on as a good one.
				GoodPacket = false;
				return -1;
			}
			return 0;
		}

		string LoadSSID(byte[] data, uint pos, byte len)
		{
			ASCIIEncoding enc = new ASCIIEncoding();
			// ASCII decoding turns bytes above 127 into '?'.
			if(len == 0) return "";
			return enc.GetString(data,(int)pos,len);
		}

		//Assumes string input is in standard "01-02-03-04-05-06 format"
		public void LoadAddress(string s, int pos)
		{
			byte[] arr = new byte[6];
			string[] strArr = s.Split('-');
			// With fewer than six parts the address stays all zero; a part that is not hex makes
			// Convert.ToByte throw a FormatException, and pos must be 0, 1 or 2.
			if(strArr.Length >= 6)
			{
				for(int i=0;i<6;i++)
				{
					arr[i] = System.Convert.ToByte(strArr[i],16);
				}
			}
			Address[pos] = new MacAddress(arr,0);
		}
	}

	public class MacAddress
	{
		/// <summary>
		/// Eight bytes rather than six so the two trailing zeros let BitConverter pack the address
		/// into one ulong.
		/// </summary>
		public byte[] mac = new byte[8];
		ulong holder;
		public MacAddress(byte[] data, uint pos)
		{
			mac[0] = data[pos];
			mac[1] = data[pos+1];
			mac[2] = data[pos+2];
			mac[3] = data[pos+3];
			mac[4] = data[pos+4];
			mac[5] = data[pos+5];
			mac[6] = 0;
			mac[7] = 0;

			// holder is fixed here and Compare uses only it, so later writes to the public mac
			// array do not affect Compare.
			holder = BitConverter.ToUInt64(mac,0);
		}

		public override string ToString()
		{
			// Formats six uppercase two-digit hex bytes joined by dashes, the same form
			// LoadAddress parses.
			return mac[0].ToString("X02")+"-"+mac[1].ToString("X02")+"-"+mac[2].ToString("X02")
                +"-"+mac[3].ToString("X02")+"-"+mac[4].ToString("X02")+"-"+mac[5].ToString("X02");
		}

		public bool Compare(MacAddress ma)
		{
			// Equal six-byte addresses give equal packed values whatever the machine's byte order.
			if(holder == ma.holder) return true;
			return false;
		}
	}
}
