/*
 * Converts values between WPF bindings and text. The numeric converters turn the sentinel -666
 * (and, for doubles, -6666) into empty text or "N/A" and format every other number. Their
 * ConvertBack parses current-culture text back to the bound type and maps empty text back to -666.
 * The display converters turn a value into text through a dictionary passed as the converter
 * parameter, or a bool into Yes/No; they are one-way and throw if asked to convert back. None of
 * the converters keeps state, so one instance can serve many bindings.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace MelvoVanWPF.Common
{
    #region Numeric Converters

    [ValueConversion(typeof(int), typeof(string))]
    public class NullIntConverter : IValueConverter
    {
        /// <summary>
        /// The bound value must be a boxed int, or the cast fails. "N0" adds group separators and
        /// no decimals, so in en-US 1234567 shows as "1,234,567".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int val = (int)value;

            if (val == -666)
            {
                return string.Empty;
            }

            return val.ToString("N0");
        }

        /// <summary>
        /// NumberStyles.Number accepts the grouped text that Convert produces, so "1,234" parses
        /// back to 1234. The parsed double is rounded half away from zero: "2.5" gives 3 and "-2.5"
        /// gives -3. Text that does not parse is returned as the same string.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = (string)value;

            // Empty text becomes -666 again, which completes the round trip with Convert.
            if (str.Equals(string.Empty))
            {
                return -666;
            }

            double res = 0;

            if (Double.TryParse(str, NumberStyles.Number, CultureInfo.CurrentCulture, out res))
            {
                return (int)Math.Round(res, 0, MidpointRounding.AwayFromZero);
            }

            return value;
        }
    }

	
		[ValueConversion(typeof(long), typeof(string))]
	    public class NullLongConverter : IValueConverter
	    {
	        /// <summary>
	        /// Works like NullIntConverter but unboxes a long, so the bound value must be a boxed
	        /// long.
	        /// </summary>
	        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	        {
	            long val = (long)value;
	
	            if (val == -666)
	            {
	                return string.Empty;
	            }
	
	            return val.ToString("N0");
	        }
	
	        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	        {
	            string str = (string)value;
	
	            if (str.Equals(string.Empty))
	            {
	                return -666L;
	            }
	
	            double res = 0;
	
	            if (Double.TryParse(str, NumberStyles.Number, CultureInfo.CurrentCulture, out res))
	            {
	                return (long)Math.Round(res, 0, MidpointRounding.AwayFromZero);
	            }
	
	            // Unlike the int and double converters, text that does not parse yields
	            // DependencyProperty.UnsetValue, which tells WPF that no value was produced, so
	            // the source keeps its old value.
	            return DependencyProperty.UnsetValue;
	        }
	    }
	
	[ValueConversion(typeof(double), typeof(string))]
    public class NullDoubleConverter : IValueConverter
    {
        /// <summary>
        /// The sentinel checks use exact equality, so only -666 and -6666 are special. Any other
        /// value uses the format in the parameter, or "0.000" without one: 2.5 shows as "2.500".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val = (double)value;

            if (val == -666)
            {
                return string.Empty;
            }
            if (val == -6666)
            {
                return "N/A";
            }

            return val.ToString(parameter != null ? (string)parameter : "0.000");
        }

        /// <summary>
        /// Parsed text is returned as a double with no rounding; a failed parse returns the
        /// original string.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = (string)value;

            if (str.Equals(string.Empty))
            {
                return -666d;
            }

            double res = 0;

            if (Double.TryParse(str, NumberStyles.Number, CultureInfo.CurrentCulture, out res))
            {
                return res;
            }                                  

            return value;          
          
        }
    }

    [ValueConversion(typeof(double), typeof(string))]
    public class NegativeNullDoubleConverter : IValueConverter
    {
        /// <summary>
        /// Any value below zero, such as -0.5, shows as empty text. Zero and positive values are
        /// formatted as in NullDoubleConverter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val = (double)value;

            if (val < 0)
            {
                return string.Empty;
            }
            if (val == -6666)
            {
                return "N/A";
            }

            return val.ToString(parameter != null ? (string)parameter : "0.000");
        }

        /// <summary>
        /// Same round trip as NullDoubleConverter: empty text gives -666 and a failed parse returns
        /// the string.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = (string)value;

            if (str.Equals(string.Empty))
            {
                return -666d;
            }

            double res = 0;

            if (Double.TryParse(str, NumberStyles.Number, CultureInfo.CurrentCulture, out res))
            {
                return res;
            }

            return value;

        }
    }

    #endregion

    #region Display Converters

    /// <summary>
    /// Shows the text the dictionary (the converter parameter) holds for the bound value.
    /// </summary>
    public class EnumToStringConverter : IValueConverter
    {
        /// <summary>
        /// The lookup uses the dictionary's own key type, so the boxed value must match it exactly;
        /// a boxed int is not found in a dictionary keyed by long. The result is empty text when
        /// the value is null, the parameter is not an IDictionary, or the key is absent.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every Dictionary<TKey, string> passed here is also a non-generic IDictionary.
            IDictionary map = parameter as IDictionary;

            if (value == null || map == null || !map.Contains(value))
            {
                return string.Empty;
            }

            return map[value];
        }

        /// <summary>
        /// Because this throws, any binding that uses these converters must stay one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// These three subclasses add nothing to EnumToStringConverter; UIExtensions keeps one instance
    /// of each for its typed dictionary overloads.
    /// </summary>
    public class IntEnumToStringConverter : EnumToStringConverter { }

    public class DoubleEnumToStringConverter : EnumToStringConverter { }

    public class StringEnumToStringConverter : EnumToStringConverter { }

    [ValueConversion(typeof(bool), typeof(string))]
    public class BoolToStringConverter : IValueConverter
    {
        /// <summary>
        /// A non-null value must be a bool. The words "Yes" and "No" are fixed and do not follow
        /// the culture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return (bool)value ? "Yes" : "No";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion
}
