/*
 * Value converter that negates a bool both ways, so a binding can drive a property with the
 * opposite of its bool source.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MelvoVanWPF.Common
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool) value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool) value;
        }
    }
}
