using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZallaRo.Tests
{
	/// <summary>
	/// Builds instrument records in the layouts of shared/device-records.md.
	/// </summary>
	static class Records
	{
		/// <summary>The payload with the checksum byte that makes id XOR body = 0.</summary>
		public static byte[] Checked(int id, byte[] body)
		{
			byte cs = (byte)id;
			foreach (byte b in body)
			{
				cs ^= b;
			}
			return body.Concat(new[] { cs }).ToArray();
		}

		/// <summary>Runs a record through the program's decoder, as Port_NewRecord does.</summary>
		public static void Feed(LANRALOR l, int id, byte[] body)
		{
			byte[] p = Checked(id, body);
			l.ProcessRecord(id, p, (uint)p.Length);
		}

		public static byte[] U16(int v) { return BitConverter.GetBytes((ushort)v); }
		public static byte[] U32(uint v) { return BitConverter.GetBytes(v); }
		public static byte[] BE(ulong v, int n)
		{
			byte[] b = new byte[n];
			for (int i = 0; i < n; i++) b[i] = (byte)(v >> (8 * (n - 1 - i)));
			return b;
		}

		public static byte[] Join(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }

		public static byte[] Element(int id, byte[] body) { return Join(new[] { (byte)id, (byte)body.Length }, body); }

		/// <summary>A beacon (or frameControl's kind) from addr2 with the given capabilities and elements.</summary>
		public static byte[] Packet(int dbm, byte[] addr2, ushort capabilities, params byte[][] elements)
		{
			return Join(U16(54), U16(dbm * 16), new byte[] { 1, 1 }, U16(0), U16(100), U16(0x0080),
				new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, addr2, addr2, U16(0), U32(0),
				U16(capabilities), new[] { (byte)elements.Length }, Join(elements));
		}

		public static byte[] Ssid(string s) { return Element(0, Encoding.ASCII.GetBytes(s)); }

		/// <summary>RSN version 1, CCMP group and pairwise, PSK.</summary>
		public static byte[] RsnCcmpPsk()
		{
			byte[] ccmp = { 0x00, 0x0F, 0xAC, 0x04 };
			return Element(48, Join(U16(1), ccmp, U16(1), ccmp, U16(1), new byte[] { 0x00, 0x0F, 0xAC, 0x02 }, U16(0)));
		}

		/// <summary>A binary GPS fix, big-endian: 45 deg S, 90 deg W, 100.5 m, 10 km/h to the east, 3D lock.</summary>
		public static byte[] GpsFix()
		{
			return Join(new byte[4], new byte[] { 1 }, BE(0x40000000, 4), BE(unchecked((uint)-0x40000000), 4), new byte[] { 0 },
				BE(100 * 256 + 128, 4), new byte[5], BE(10 * 256, 3), BE(90 * 256, 3), BE(1000, 2), BE(3600000, 4),
				new byte[4], new byte[] { 9, 7 }, U16(12), new byte[4], BE(0x80, 2));
		}

		/// <summary>Band data: 2400-2484 MHz and 5150-5825 MHz in 0.2 MHz units.</summary>
		public static byte[] Bands()
		{
			return Join(U16(2), U32(12000), U32(12420), U32(25750), U32(29125));
		}

		/// <summary>A spectrum segment that starts the sweep at startBin, with levels in dBm.</summary>
		public static byte[] Sweep(uint startBin, uint totalBins, params short[] dbm)
		{
			return Segment(startBin, totalBins, startBin, dbm);
		}

		/// <summary>A segment of the sweep at startBin whose levels start at firstBin.</summary>
		public static byte[] Segment(uint startBin, uint totalBins, uint firstBin, params short[] dbm)
		{
			return Join(new byte[] { 0 }, U32(startBin), U32(totalBins), U16(1), U16(800), U16(-80 * 16), U16(0),
				U16(-40), U16(0), U32(firstBin), U16(dbm.Length), dbm.SelectMany(d => U16(d * 16)).ToArray());
		}
	}
}
