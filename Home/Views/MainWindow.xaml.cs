using System;
using System.Windows;
using System.Diagnostics;
using Home.Common;
using Home.DialogBox;
using Home.Views;
using BusinessLogicLayer.Common;
using BusinessLogicLayer.TransverseBLL;
using Home.Properties;


namespace Home.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        private string _appName;
        private string _copyrightText;
        private string _assemblyVersion;
        private string _assemblyVersionShort;


        public MainWindow(string appName, AppVersionType appVersionType, Version appVersionNum, string copyrightText)
        {
            this.InitializeComponent();

            _appName = appName;
            _copyrightText = copyrightText;

            switch (appVersionType)
            {
                case AppVersionType.ALPHA:
                    this._assemblyVersion      = string.Format("{0} alpha", appVersionNum.ToString());
                    // The short form keeps only Major, Minor and Build and drops the revision.
                    this._assemblyVersionShort = string.Format("{0} alpha", (appVersionNum.Major.ToString() + "." + appVersionNum.Minor.ToString() + "." + appVersionNum.Build.ToString()));
                    break;
                case AppVersionType.BETA:
                    this._assemblyVersion      = string.Format("{0} bêta", appVersionNum.ToString());
                    this._assemblyVersionShort = string.Format("{0} bêta", (appVersionNum.Major.ToString() + "." + appVersionNum.Minor.ToString() + "." + appVersionNum.Build.ToString()));
                    break;
                case AppVersionType.RC:
                    this._assemblyVersion      = string.Format("{0} RC", appVersionNum.ToString());
                    this._assemblyVersionShort = string.Format("{0} RC", (appVersionNum.Major.ToString() + "." + appVersionNum.Minor.ToString() + "." + appVersionNum.Build.ToString()));
                    break;
                case AppVersionType.FINAL:
                    this._assemblyVersion      = appVersionNum.ToString();
                    this._assemblyVersionShort = (appVersionNum.Major.ToString() + "." + appVersionNum.Minor.ToString() + "." + appVersionNum.Build.ToString());
                    break;
            }
        }


        private void windowMain_Loaded(object sender, RoutedEventArgs e)
        {
            // With those values and application name "App", the title reads "App - Version 2.1.3
            // bêta".
            this.Title = string.Format("{0} - {1} {2}", _appName, "Version", _assemblyVersionShort);
            txtVersion.Text = string.Format("{0} {1}", "Version", _assemblyVersion);
            this.txtUriLinkCopyright.Text = _copyrightText;
        }


        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // A new process is started for the link's absolute URI instead of navigating inside
            // the window.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops any further handling of the navigation request.
            e.Handled = true;
        }
    }
}
