/*
 * Converts between an integer frequency and display text for WPF binding: Convert appends "Hz", so
 * 50 shows as "50Hz", and ConvertBack strips a two-letter hz suffix and parses the rest.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace TorbeLio.Model
{
    public class GridChFreqConvert : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                throw new NotImplementedException();
            }
            return (int)value + "Hz";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int freq = 0;

            if (value == null)
            {
                return freq;
            }

            string strValue = value as string;

            // The four checks cover every letter-case mix of the suffix, so "120hZ" becomes "120".
            if (strValue.EndsWith("hz") || strValue.EndsWith("Hz")
                || strValue.EndsWith("HZ") || strValue.EndsWith("hZ"))
            {
                strValue = strValue.Substring(0, strValue.Length - 2);
            }

            // A bare suffix such as "Hz" leaves nothing to parse and maps to 0.
            if (strValue.Length == 0)
            {
                return freq;
            }

            // Text that does not parse, such as "12a" or a number outside int range, is swallowed
            // and yields 0.
            try
            {

                freq = int.Parse(strValue);
            }
            catch (Exception)
            {
            }

            return freq;
        }

        #endregion
    }
}
