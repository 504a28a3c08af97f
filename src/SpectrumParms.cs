/*
 * Holds the settings for one spectrum sweep, with the frequency range kept as StartBin plus
 * NumberOfBins times Stride. Call LoadRf first: every setter and Hz call Rf without a null check,
 * and only Validate tests for it. The Set methods turn the requested MHz values into steps through
 * Rf and then rewrite StartBin and NumberOfBins. CreatePacket writes the current values into a
 * byte buffer.
 */
using System;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
	public class SpectrumParms
	{
		public uint CenterHz = 2450000000;
		public uint SpanHz = 100000000;
		public uint StartHz = 2400000000;
		public uint StopHz = 2500000000;

		/// <summary>
		/// The low two bits are the trigger bits. SetTriggerOn sets them together and SetTriggerOff
		/// clears them; the default value leaves them clear.
		/// </summary>
		public ushort Flags = 0x000C;
		public short TriggerPower = -20;
		public ushort TriggerDelay = 0;
		public bool Trigger = false;
		public short RefLevel = -70;
		public byte Ranges = 1;
		
		public uint StartBin = 48000;   // 2400000 000 / 50000
		public uint NumberOfBins = 2000; // ( Stop - Start ) / 50000
		public ushort Stride = 1;
		public ushort Samples = 800;
		public ushort ResBW = 100;  // Resolution bandwidth
		public RF Rf;

		public SpectrumParms()
		{}

		public SpectrumParms(SpectrumParms sp)
		{}

		public void LoadRf(ref RF rf)
		{
			Rf = rf;
			return;
		}

		/// <summary>
		/// Converts the MHz value from Rf into Hz, and the cast to long truncates any fraction.
		/// </summary>
		public long Hz(uint step)
		{
			return ((long)(Rf.MHz(step) * 1000000.0));
		}

		/// <summary>
		/// Returns -1 if Rf is missing, or if either the first bin or the end bin (StartBin +
		/// NumberOfBins * Stride) is out of band. With the defaults, the bins checked are 48000 and
		/// 50000.
		/// </summary>
		public int Validate()
		{
			if ( Rf == null )
			{
				return -1;
			}

			if ( Rf.InBand(StartBin) != true )
			{
				return -1;
			}

			uint sbin = StartBin + (NumberOfBins * Stride);

			if ( Rf.InBand(sbin) != true )
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Writes 21 bytes in a fixed order starting at offset and returns offset + 21, so data
		/// must have room for them. ResBW, Trigger and the Hz fields are not sent.
		/// </summary>
		public int CreatePacket(ref byte[] data, short offset)
		{
			short i = offset;

			Evrafen.Toolbox.ToBytes(Flags, ref data, i); i += 2;
			Evrafen.Toolbox.ToBytes(TriggerPower, ref data, i); i += 2;
			Evrafen.Toolbox.ToBytes(TriggerDelay, ref data, i); i += 2;
			Evrafen.Toolbox.ToBytes(RefLevel, ref data, i); i += 2;
			data[i] = Ranges; i++;

			Evrafen.Toolbox.ToBytes(StartBin, ref data, i); i += 4;
			Evrafen.Toolbox.ToBytes(NumberOfBins, ref data, i); i += 4;
			Evrafen.Toolbox.ToBytes(Stride, ref data, i); i += 2;
			Evrafen.Toolbox.ToBytes(Samples, ref data, i); i += 2;

			return i;
		}

		/// <summary>
		/// Keeps the current span, shrinks it with AdjustSpan so it stays symmetric around the
		/// normalized center, and rebuilds the bins around that center.
		/// </summary>
		public void SetCenterFrequency(double RequestedCenter)
		{
			double Center = Rf.Normalize(RequestedCenter, (double)1.0);
			double AdjustedSpan = Rf.MHz(NumberOfBins*Stride);

			double CalculatedSpan = AdjustSpan(Center, AdjustedSpan);

			// Recalculates New Start, Stop, StartBin, EndBin
			uint CS = Rf.StepCount(Center);				// Center step

			// Get CalculatedSpan
			NumberOfBins = Rf.StepCount(CalculatedSpan) / Stride;
			// The integer halving rounds down. For example, center step 49000 with 2000 bins at
			// stride 1 gives StartBin 48000.
			StartBin = CS - ((NumberOfBins/2)*Stride);
		}
		
		/// <summary>
		/// Returns the smallest of OldSpan, twice the distance to the normalized low edge, and
		/// twice the distance to the normalized high edge. For example, if center 2410 with span
		/// 100 has its low edge normalized to 2400, the result is 20.
		/// </summary>
		public double AdjustSpan(double NewCenter, double OldSpan)
		{

			// Calculate new span based on ( Center - Start ) and  (Stop - Center)

			double lowSpan = Rf.Normalize(NewCenter - OldSpan/2.0, (double)0.0);
			double hiSpan = Rf.Normalize(NewCenter + OldSpan/2.0, (double)0.0);

			double distLow = NewCenter-lowSpan;
			double distHi  = hiSpan-NewCenter;

			double newSpan = OldSpan;

			if ( distLow * 2.0 < newSpan )
			{
				newSpan = distLow*2.0;
			}

			if ( distHi * 2.0 < newSpan )
			{
				newSpan = distHi*2.0;
			}

			return newSpan;
		}
		
		public void SetTriggerOn()
		{
			Flags = (ushort)(Flags | 0x0003);
			Trigger = true;
		}

		public void SetTriggerOff()
		{
			Flags = (ushort)(Flags & ~0x0003);
			Trigger = false;
		}

		public void SetTriggerValue(short power)
		{
			TriggerPower = power;
		}

		public void SetTriggerDelay(ushort delay)
		{
			TriggerDelay = delay;
		}

		/// <summary>
		/// Derives the current center from StartBin plus half the span, then fits the requested
		/// span around it.
		/// </summary>
		public void SetSpan(double RequestedSpan)
		{
			double Center;
			double Span;
			double AdjustedSpan = Rf.MHz(NumberOfBins * Stride);
			uint CS;

			Center = Rf.MHz(StartBin) + (AdjustedSpan/2.0);

			Span = AdjustSpan(Center, RequestedSpan);
			CS = Rf.StepCount(Center);

			NumberOfBins = Rf.StepCount(Span) / Stride;
			StartBin = CS - ((NumberOfBins/2)*Stride);
		}

		/// <summary>
		/// NumberOfBins is taken here as a raw step difference, without dividing by Stride.
		/// </summary>
		public void SetStart(double RequestedStart)
		{
			double Start = Rf.Normalize(RequestedStart, (double).0, (double)2.0);
			double Stop = AdjustStop(Start);

			StartBin = Rf.StepCount(Start);
			NumberOfBins = Rf.StepCount(Stop) - StartBin;
		}

		/// <summary>
		/// oldStop actually holds the current start frequency, so the start can only move down or
		/// to 2 MHz below the new stop.
		/// </summary>
		public double AdjustStart(double NewStop)
		{
			double oldStop = Rf.MHz(StartBin);
			double edgeStart = Rf.Normalize(NewStop - 2.0, 0.0, 2.0);

			return Math.Min(edgeStart, oldStop);
		}

		/// <summary>
		/// Returns the later of the current stop and the normalized point 2 MHz above the new
		/// start.
		/// </summary>
		public double AdjustStop(double NewStart)
		{
			double oldStop = Rf.MHz((StartBin + NumberOfBins));
			double edgeStop = Rf.Normalize(NewStart + 2.0, 2.0, 0.0);

			return Math.Max(edgeStop, oldStop);
		}

		public void SetStop(double RequestedStop)
		{
			double Stop = Rf.Normalize(RequestedStop, (double)2.0, (double)0.0);
			double Start = AdjustStart(Stop);

			StartBin = Rf.StepCount(Start);
			NumberOfBins = Rf.StepCount(Stop) - StartBin;

		}

		/// <summary>
		/// An unlisted bandwidth still gets stored as ResBW, while Samples falls back to 1600.
		/// </summary>
		public void SetResBW( ushort value )
		{
			Samples = ResBW_To_Samples(value);
			ResBW = value;
		}

		public void SetRefLvl( short value )
		{
			RefLevel = value;
		}

		ushort Samples_To_ResBW( int value )
		{
			switch(value)
			{
				case 80:
					return 1000;
				case 160:
					return 500;
				case 267:
					return 300;
				case 800:
					return 100;
				case 1600:
					return 50;
				default:
					return 50;
			}
		}

		/// <summary>
		/// Sample counts rise as the bandwidth narrows, for example 100 gives 800 and 50 gives
		/// 1600.
		/// </summary>
		ushort ResBW_To_Samples( int value)
		{
			switch(value)
			{
				case 1000:
					return 80;
				case 500:
					return 160;
				case 300:
					return 267;
				case 100:
					return 800;
				case 50:
					return 1600;
				default:
					return 1600;
			}
		}
	}
}
