/*
 * Asks the user to choose between the local and the remote password data file when their versions
 * conflict during a download or upload. The constructor fills the caption and message and builds
 * one radio option per side from the exception's two version records. The hiding ShowDialog blocks
 * until the window closes, then returns the choice recorded by the OK handler.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.CodeDom.Compiler;
using Home.Common;
using Home.Properties;
using BusinessLogicLayer.Common;


namespace Home.DialogBox
{
    /// <summary>
    /// Logique d'interaction pour MyInconsistencyResolveBox.xaml
    /// </summary>
    public partial class MyInconsistencyResolveBox : Window
    {
        /// <summary>
        /// This starts at CANCEL, the enum's zero value, and only the OK handler changes it, so
        /// closing by Cancel or the title bar reports CANCEL.
        /// </summary>
        MyInconsistencyResolveBox.InconsistencyResolveResult returnResult;
        private MyFtpUpDownProgressBox.Direction _direction;



        public MyInconsistencyResolveBox(InconsistencyPasswordDataFileException incEx, MyFtpUpDownProgressBox.Direction direction)
        {
            this.InitializeComponent();

            this.imgIcon.Source = new BitmapImage(new Uri("/Kipipass;component/Resources/Images/iconExclamation.png", UriKind.Relative));

            this.lblCaption.Text = incEx.Message;

            this._direction = direction;

            // The transfer direction picks the explanatory message, and any other value leaves the
            // label at its XAML text.
            switch (this._direction)
            {
                case MyFtpUpDownProgressBox.Direction.DOWNLOAD_PASSWORD_DATA :
                    this.lblMessage.Text = ResourceDictionaryHelper.GetResourceString("icrbDownloadMsg");
                    break;
                case MyFtpUpDownProgressBox.Direction.UPLOAD_PASSWORD_DATA :
                    this.lblMessage.Text = ResourceDictionaryHelper.GetResourceString("icrbUploadMsg");
                    break;
            }
            // The resource format strings get the version number as {0}, the short date as {1} and
            // the short time as {2}, each in the current culture's format.
            this.radLocalFile.Content = string.Format(ResourceDictionaryHelper.GetResourceString("icrbLocalVersionInfo"),
                                                               incEx.LocalVersion.VersionNumber.ToString(),
                                                               incEx.LocalVersion.VersionDateTime.ToShortDateString(),
                                                               incEx.LocalVersion.VersionDateTime.ToShortTimeString());
            this.radRemoteFile.Content = string.Format(ResourceDictionaryHelper.GetResourceString("icrbRemoteVersionInfo"),
                                                               incEx.RemoteVersion.VersionNumber.ToString(),
                                                               incEx.RemoteVersion.VersionDateTime.ToShortDateString(),
                                                               incEx.RemoteVersion.VersionDateTime.ToShortTimeString());
        }


        /// <summary>
        /// The method hides Window.ShowDialog with "new", so a call through a Window-typed
        /// reference runs the base method and loses the choice.
        /// </summary>
        public new MyInconsistencyResolveBox.InconsistencyResolveResult ShowDialog()
        {
            base.ShowDialog();
            return returnResult;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Keyboard focus starts on Cancel, not on either file choice.
            this.btnCancel.Focus();
        }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        { 
            // The local option is checked first; if neither option is checked the window stays
            // open and the result is unchanged.
            if( this.radLocalFile.IsChecked == true )
            {
                returnResult = InconsistencyResolveResult.LOCAL_FILE_SELECTED;
                this.Close();
                return;
            }
            if( this.radRemoteFile.IsChecked == true )
            {
                returnResult = InconsistencyResolveResult.REMOTE_FILE_SELELECTED;
                this.Close();
            }
        }


        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        public enum InconsistencyResolveResult
        {
            CANCEL,
            LOCAL_FILE_SELECTED,
            REMOTE_FILE_SELELECTED
        };
    }
}
