/*
 * Passes hand-built records straight to LANRALOR.ProcessRecord and checks the objects raised
 * through OnWiFiData, OnGpsData and OnSpectrumData, along with the band table in Rf. A beacon also
 * fills the static RSN and HT_Cap decoders. No port is attached, so only the decoding is
 * exercised. The tests also cover a beacon with a cut element and band records that hold fewer or
 * more bands than are kept.
 */
using System.Linq;
using Xunit;
using static ZallaRo.Tests.Records;

namespace ZallaRo.Tests
{
	/// <summary>
	/// LANRALOR.ProcessRecord on the records the screens rest on.
	/// </summary>
	public class RecordTests
	{
		[Fact]
		public void BeaconIsDecoded()
		{
			LANRALOR l = new LANRALOR();
			WiFiData got = null;
			l.OnWiFiData += (s, wd) => got = wd;
			// Bit 0x20 of the HT capability info is Short GI for 20 MHz, and bit 0x40, left clear,
			// is Short GI for 40 MHz.
			byte[] ht = new byte[26];
			ht[0] = 0x20;
			// Capabilities 0x0011 set both the ESS bit (Ap) and the privacy bit (Wep). DS element
			// 3 names channel 6, which is 2407 + 5 * 6 = 2437 MHz.
			Feed(l, LANRALOR.rspPacketData, Packet(-60, new byte[] { 0x00, 0x22, 0x72, 1, 2, 3 }, 0x0011,
				Ssid("Office"), Element(3, new byte[] { 6 }), RsnCcmpPsk(), Element(45, ht)));

			Assert.NotNull(got);
			Assert.Equal("Office", got.SSID);
			Assert.Equal(6, got.Channel);
			Assert.Equal(2437.0, got.MHz);
			Assert.True(got.Ap);
			Assert.True(got.Wep);
			Assert.Equal(-60, got.Power);
			// Address[1] is the frame's addr2, the sender's address.
			Assert.Equal("00-22-72-01-02-03", got.Address[1].ToString());
			Assert.Equal("American Micro-Fuel Device Corp.", got.Manufacturer);
			Assert.Equal("CCMP", RSN.GroupCipherSuiteString);
			Assert.Equal("CCMP", RSN.PairwiseCipherSuiteStrings[0]);
			Assert.Equal("PSK", RSN.AKMSuiteStrings[0]);
			Assert.True(HT_Cap.ShortGI_20MHz);
			Assert.False(HT_Cap.ShortGI_40MHz);

			// A packet whose element runs past its data is not passed on.
			got = null;
			byte[] cut = Packet(-60, new byte[] { 0x00, 0x22, 0x72, 1, 2, 3 }, 0x0011, Ssid("Cut"));
			// Feed recomputes the checksum over the shortened body, so only the SSID element
			// running past the data can stop the event.
			Feed(l, LANRALOR.rspPacketData, cut.Take(cut.Length - 2).ToArray());
			Assert.Null(got);
		}

		[Fact]
		public void BinaryGpsFixIsDecoded()
		{
			LANRALOR l = new LANRALOR();
			GPSData got = null;
			l.OnGpsData += (s, gd) => got = gd;
			Feed(l, LANRALOR.rspGPSData, GpsFix());

			Assert.NotNull(got);
			Assert.Equal(45.0, got.LatDegrees);
			Assert.Equal(1, got.LatitudeSign);
			Assert.Equal(-90.0, got.LonDegrees);
			// Altitude has 8 fractional bits: (100 * 256 + 128) / 256 = 100.5. Speed is 10 * 256 /
			// 256 = 10.
			Assert.Equal(100.5, got.Altitude);
			Assert.Equal(10.0, got.Speed);
			Assert.Equal(7, got.TrkSats);
			Assert.True(got.Lock3D);
			Assert.False(got.Lock2D);
		}

		[Fact]
		public void BandDataSetsBandsAndScanRange()
		{
			LANRALOR l = new LANRALOR();
			Feed(l, LANRALOR.rspGetBandData, Bands());

			// Band edges in 0.2 MHz units are stored as 0.05 MHz bins: 12000 * 4 = 48000 and 29125
			// * 4 = 116500.
			Assert.Equal(2, l.Rf.CBands);
			Assert.Equal(48000u, l.Rf.CBand[0].Start);
			Assert.Equal(116500u, l.Rf.CBand[1].Stop);
			Assert.Equal("( 2400 - 2484 MHz5150 - 5825 MHz )", l.ToBandString());
			Assert.Same(l.Rf, l.SpecParms.Rf);

			// Bands the record ends before are zero (the link's buffer runs on past the record);
			// of ten separate bands nine are kept.
			byte[] cut = Checked(LANRALOR.rspGetBandData, Join(U16(3), U32(12000), U32(12420)));
			// The length passed covers only the record, although the buffer has 16 zero bytes
			// after it. The record claims three bands but holds one, whose stop is 12420 * 4 =
			// 49680.
			l.ProcessRecord(LANRALOR.rspGetBandData, Join(cut, new byte[16]), (uint)cut.Length);
			Assert.Equal(49680u, l.Rf.CBand[0].Stop);
			Feed(l, LANRALOR.rspGetBandData, Join(U16(10), Join(Enumerable.Range(1, 10).Select(k => Join(U32((uint)k * 1000), U32((uint)k * 1000 + 100))).ToArray())));
			Assert.Equal(9, l.Rf.CBands);
			Assert.False(l.Rf.InMargins(1, 1, 1));
		}

		[Fact]
		public void SpectrumRecordGivesLevelsAndPeak()
		{
			LANRALOR l = new LANRALOR();
			SpectrumData got = null;
			l.OnSpectrumData += (s, sd) => got = sd;
			// Levels are encoded as dBm * 16 and decoded back. The peak is -50, and the centre is
			// bin 48202 * 0.05 = 2410.1 MHz.
			Feed(l, LANRALOR.rspSpectrumData, Sweep(48200, 4, -90, -50, -85, -92));

			Assert.NotNull(got);
			Assert.Equal(new short[] { -90, -50, -85, -92 }, new[] { got.rssi[0], got.rssi[1], got.rssi[2], got.rssi[3] });
			Assert.Equal(-50, got.PeakRSSI);
			Assert.Equal(-40, got.RefLevel);
			Assert.Equal(800, got.ResBW);
			Assert.Equal(2410.1, got.Center(), 3);
		}
	}
}
