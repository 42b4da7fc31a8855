namespace MelvoVanWPF.Common
{
    public static class FormattingHelper
    {
        /// <summary>
        /// Mantissa and exponent with two decimals, for example 12345.6 becomes "1.23E+004".
        /// </summary>
        public static string ToScientific(double v)
        {
            return v.ToString("E2"); // scientific notation with two decimal places
        }
    }
}
