using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;


namespace Home.DialogBox
{
    /// <summary>
    /// SplashScreen.xaml の相互作用ロジック
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen(string copyrightText)
        {
            this.InitializeComponent();

            // Pack URI relative to the Kipipass assembly, so splash.png must be compiled into it
            // as a resource.
            this.imgSplash.Source = new BitmapImage(new Uri("/Kipipass;component/Resources/Images/splash.png", UriKind.Relative));
            this.Copyright.Content = copyrightText;
        }
    }
}
