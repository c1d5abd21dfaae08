/*
 * Maps a bound boolean to a lime green brush for true and a red brush for false, for one-way
 * bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Home.Converters
{
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class DataValidToBrushConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value makes this unboxing cast throw.
            var isValid = (bool)value;

            // Each conversion creates a new brush rather than reusing a shared one.
            if (isValid) return new SolidColorBrush(Colors.LimeGreen);

            return new SolidColorBrush(Colors.Red);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
