/*
 * Feeds bytes one at a time to the static Parser and notes whether any byte completed a record.
 * Frames start with 11 12 and end with 11 13, and a 0x11 inside a frame travels as 11 14.
 */
using Xunit;

namespace ZallaRo.Tests
{
	public class ParserTests
	{
		static bool Decode(params byte[] bytes)
		{
			// Parser state is static, so a half-read frame from another test would change the
			// result.
			Parser.Reset();
			bool done = false;
			foreach (byte b in bytes)
			{
				Parser.Process(b);
				done |= Parser.RecordComplete();
			}
			return done;
		}

		[Fact]
		public void GoodFrameIsDecoded()
		{
			// 0x05 ^ 0x01 ^ 0x04 = 0, so the checksum holds. The length of 2 counts the body byte
			// and the checksum byte.
			Assert.True(Decode(0x11, 0x12, 0x05, 0x01, 0x04, 0x11, 0x13));
			Assert.Equal(5, Parser.RecordID);
			Assert.Equal(2u, Parser.RecordLength);
			Assert.Equal(0x04, Parser.RecordData[1]);
		}

		[Fact]
		public void BadChecksumIsDropped()
		{
			// With 05 as the last byte, 5 ^ 1 ^ 5 = 1, so the frame is dropped.
			Assert.False(Decode(0x11, 0x12, 0x05, 0x01, 0x05, 0x11, 0x13));
		}

		[Fact]
		public void EscapedElevenIsRestoredInIdAndBody()
		{
			// Each 11 14 pair becomes 0x11, and 0x11 ^ 0x11 ^ 0x00 = 0.
			Assert.True(Decode(0x11, 0x12, 0x11, 0x14, 0x11, 0x14, 0x00, 0x11, 0x13));
			Assert.Equal(0x11, Parser.RecordID);
			Assert.Equal(2u, Parser.RecordLength);
			Assert.Equal(0x11, Parser.RecordData[0]);
		}
	}
}
