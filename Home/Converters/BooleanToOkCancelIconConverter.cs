/*
 * Turns a bound boolean into an ok image for true or a cancel image for false. It converts in one
 * direction only, since ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Home.Converters
{
    [ValueConversion(typeof(bool), typeof(BitmapImage))]
    public class BooleanToOkCancelIconConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or not a bool, so the binding
            // source must be a bool.
            var isValid = (bool)value;

            // Relative pack URIs into the Kipipass assembly's resources. Each call builds a new
            // BitmapImage.
            if (isValid) return new BitmapImage(new Uri("/Kipipass;component/Resources/Images/ok.png", UriKind.Relative));

            return new BitmapImage(new Uri("/Kipipass;component/Resources/Images/cancel.png", UriKind.Relative));
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
