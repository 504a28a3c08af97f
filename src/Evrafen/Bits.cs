namespace Evrafen
{
	/// <summary>
	/// Bit tests on received fields, called as extension methods.
	/// </summary>
	public static class Bits
	{
		public static bool ReturnBool(this byte value, byte mask)
		{
			return (value & mask) != 0;
		}

		public static bool ReturnBool(this uint value, uint mask)
		{
			return (value & mask) != 0;
		}

		/// <summary>
		/// The count bits of value from startBit up.
		/// </summary>
		public static ushort BitsToUInt16(this byte value, ushort startBit, ushort count)
		{
			return BitsToUInt16((uint)value, startBit, count);
		}

		public static ushort BitsToUInt16(this uint value, ushort startBit, ushort count)
		{
			return (ushort)((value >> startBit) & ((1u << count) - 1));
		}
	}
}
