/*
 * Marker values stand for empty, not-applicable and error numbers, and the helpers round, format,
 * test and interpolate while treating markers as having no value. RoundTo and the double
 * Interpolate use HasValue to skip markers.
 */
using System;
using System.Globalization;

namespace MelvoVan.Core
{
	public static class NumberExtensions
	{
		public const double EMPTY = -666;
		public const double NA = -6666;
		public const double ERROR = -777;
		public const string EMPTYStr = "-666";
		private static string[] FormatStrings = new String[] { "0", "0.0", "0.00", "0.000" };

		public static double Round(this double val, int decimals)
		{
			// The markers are whole numbers, so they come back unchanged.
			return Math.Round(val, decimals, MidpointRounding.AwayFromZero);
		}

		public static string RoundTo(this double val, int decimals)
		{
			// decimals must be 0 to 3 to index FormatStrings, and markers format as an empty
			// string.
			if (val.HasValue())
				return Math.Round(val, decimals, MidpointRounding.AwayFromZero).ToString(FormatStrings[decimals]);
			return string.Empty;
		}

		public static bool NeedsInterpolattion(this double? val)
		{
			return val != null && val.ToString().Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
		}

		public static double Interpolate(this double? val, double y1, double y2)
		{
			if (val != null)
			{
				var lowVal = Math.Floor(val.Value);
				var highVal = Math.Ceiling(val.Value);
				// Blends between the surrounding whole numbers. For 2.25 with y1 10 and y2 20, low
				// 2 and high 3 give 0.75 × 10 + 0.25 × 20 = 12.5.
				return (highVal - val.Value) / (highVal - lowVal) * y1 + (lowVal - val.Value) / (lowVal - highVal) * y2;
			}
			return 0;
		}

		public static double Interpolate(this double val, double y1, double y2)
		{
			if (val.HasValue())
			{
				var lowVal = Math.Floor(val);
				var highVal = Math.Ceiling(val);
				return (highVal - val) / (highVal - lowVal) * y1 + (lowVal - val) / (lowVal - highVal) * y2;
			}
			return 0;
		}

		public static double Interpolate(this int? val, double y1, double y2)
		{
			if (val != null)
			{
				return Interpolate(val.Value, y1, y2);
			}
			return 0;
		}

		public static double Interpolate(this int val, double y1, double y2)
		{
			// The neighbours sit one below and one above, so both weights are 0.5. For example, 5
			// with y1 2 and y2 4 gives the average, 3.
			double lowVal = val - 1;
			double highVal = val + 1;
			return (highVal - val) / (highVal - lowVal) * y1 + (lowVal - val) / (lowVal - highVal) * y2;
		}

		public static bool HasValue(this double val)
		{
			// ERROR is not tested here, so it counts as a value.
			return val != NumberExtensions.EMPTY && val != NumberExtensions.NA;
		}

		public static bool HasValue(this int val)
		{
			return val != (int)NumberExtensions.EMPTY;
		}

		public static bool HasValue(this long val)
		{
			// For long, only EMPTY is tested, not NA.
			return val != NumberExtensions.EMPTY;
		}

		public static double GetValueOrOne(this double val)
		{
			// Markers become 1, which leaves a product unchanged.
			if (val == NumberExtensions.EMPTY || val == NumberExtensions.NA)
				return 1;
			return val;
		}
	}
}
