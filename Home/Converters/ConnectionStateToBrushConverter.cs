/*
 * Maps a connection state to a solid brush, giving the status indicator a colour for each state in
 * one-way bindings. Back-conversion is not supported and returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using BusinessLogicLayer.Common;


namespace Home.Converters
{
    [ValueConversion(typeof(ConnectionState), typeof(Brush))]
    public class ConnectionStateToBrushConverter : IValueConverter
    {
        #region IValueConverter メンバ

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ConnectionState state = ( ConnectionState )value;

            switch( state )
            {
                case ConnectionState.NO_INITIALIZED:
                    return new SolidColorBrush(Colors.Gray);

                case ConnectionState.CONNECTED:
                    return new SolidColorBrush(Colors.LimeGreen);

                // Both failure states share red, so the indicator does not tell an unavailable
                // server apart from a failed connection.
                case ConnectionState.SERVER_UNAVAILABLE:
                case ConnectionState.CONNECTION_FAILED:
                    return new SolidColorBrush(Colors.Red);

                case ConnectionState.AUTHENTICATE_FAIL:
                    return new SolidColorBrush(Colors.Orange);

                case ConnectionState.UNKNOWN_CONNECT_STATUS:
                    return new SolidColorBrush(Colors.Black);

                // Any other value falls back to the same gray as the not-initialized state.
                default:
                    return new SolidColorBrush(Colors.Gray);
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
