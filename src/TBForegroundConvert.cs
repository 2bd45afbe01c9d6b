using System;
using System.Windows.Data;
using System.Windows.Media;

namespace TorbeLio
{
    /// <summary>
    /// Binding converter that turns an EQ cell's IsFocused into its Foreground: white as the chart's
    /// other text, orange while the cell has focus; only the one-way direction is supported.
    /// </summary>
    public class TBForegroundConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value is bool && (bool)value) ? Brushes.Orange : Brushes.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();

        }
    }
}
