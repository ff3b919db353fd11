/*
 * Stores a colour as hue, saturation and luminance, and clamps each value when it is set. The
 * three-argument constructor assigns through the property setters, so it applies the same
 * clamping. ToString fetches a format string by numeric id from the string resources and fills it
 * with the three stored values.
 */
namespace CCWin.Imaging
{
	using System;
	using System.Runtime.CompilerServices;

	public class HSL
	{
		private int hue = 0;

		private double saturation = 0.0;

		private double luminance = 0.0;

		public int Hue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.hue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Negative hues become 0 and are not wrapped; only values above 360 wrap, so 370
				// becomes 10 and 720 becomes 0, while 360 itself is kept.
				if (value < 0)
				{
					this.hue = 0;
				}
				else if (value > 360)
				{
					this.hue = value % 360;
				}
				else
				{
					this.hue = value;
				}
			}
		}

		public double Saturation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.saturation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value < 0.0)
				{
					this.saturation = 0.0;
				}
				else
				{
					// Negatives become 0 and values above 1 are capped, so 1.5 becomes 1.0.
					this.saturation = Math.Min(value, 1.0);
				}
			}
		}

		public double Luminance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.luminance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value < 0.0)
				{
					this.luminance = 0.0;
				}
				else
				{
					this.luminance = Math.Min(value, 1.0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HSL()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HSL(int hue, double saturation, double luminance)
		{
			this.Hue = hue;
			this.Saturation = saturation;
			this.Luminance = luminance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return (string)HSL.FormatValues(HSL.GetFormatString(2758), this.hue, this.saturation, this.luminance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFormatString(int id)
		{
			return ResourceHost.StringResources.GetMessage(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatValues(object format, object arg0, object arg1, object arg2)
		{
			// The resource string is expected to hold placeholders {0} to {2} for hue, saturation
			// and luminance.
			return string.Format((string)format, arg0, arg1, arg2);
		}
	}
}
