/*
 * Inverts a bool for one-way WPF bindings, so true becomes false and false becomes true, while
 * null returns DependencyProperty.UnsetValue; ConvertBack throws, so two-way bindings cannot write
 * a value back.
 */
using System;
using System.Windows.Data;

namespace TorbeLio
{
    public class IsEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            // A non-bool value throws InvalidCastException here; null takes the binding's fallback above.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();

        }
    }
}
