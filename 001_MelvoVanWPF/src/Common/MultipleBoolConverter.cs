using System;
using System.Linq;
using System.Windows.Data;

namespace MelvoVanWPF.Common
{
    public class MultipleBoolConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns true only when every value is non-null and its text parses as a bool; an empty
        /// array gives true.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // bool.Parse throws on text other than "True" or "False", such as an unset binding
            // value.
            return values.All(v => { return v != null && bool.Parse(v.ToString()); });
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
