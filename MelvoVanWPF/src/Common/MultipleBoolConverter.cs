using System;
using System.Linq;
using System.Windows.Data;

namespace MelvoVanWPF.Common
{
    public class MultipleBoolConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns true only when every value is non-null and its text parses as true; an empty
        /// array gives true.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text other than "True" or "False", such as an unset binding value, counts as
            // false.
            return values.All(v => { bool b; return v != null && bool.TryParse(v.ToString(), out b) && b; });
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
