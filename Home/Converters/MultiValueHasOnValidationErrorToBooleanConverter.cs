/*
 * Multi-binding converter that returns false when any bound value is a ValidationError and true
 * otherwise, including when no values are bound; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Home.Converters
{
    [ValueConversion(typeof(ValidationError), typeof(bool))]
    public class MultiValueHasOnValidationErrorToBooleanConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Only the type is checked, so null or any other value counts as valid.
                if (values[i] is ValidationError)
                {
                    return false;
                }
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
