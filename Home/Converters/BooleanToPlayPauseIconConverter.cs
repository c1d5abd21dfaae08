/*
 * Converts a media-playing flag into a toolbar image for one-way WPF bindings: the pause image
 * while playing and the play image otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;


namespace Home.Converters
{
    [ValueConversion(typeof(bool), typeof(BitmapImage))]
    public class BooleanToPlayPauseIconConverter : IValueConverter
    {
        #region IValueConverter メンバ

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or not a bool.
            bool isMediaPlaying = (bool)value;

            if( isMediaPlaying == true )
            {
                // A new BitmapImage is built on each conversion, from a pack URI into the Kipipass
                // assembly's resources.
                return  new BitmapImage(new Uri("/Kipipass;component/Resources/Images/pause.png", UriKind.Relative));
            }
            else
            {
                return  new BitmapImage(new Uri("/Kipipass;component/Resources/Images/play.png", UriKind.Relative));
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
