/*
 * Turns a boolean binding value into a brush from the application's resources, orange for true and
 * light grey for false; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;


namespace GalraBex.Converter
{
    public class BoolColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-bool input makes this cast throw, and a resource that is not a
            // SolidColorBrush comes back as null.
            if((bool) value) //active?
                return Application.Current.Resources["orangebrush"] as SolidColorBrush;

            return Application.Current.Resources["lightgreybrush"] as SolidColorBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
