using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.CodeDom.Compiler;
using Home.Properties;
using Home.DialogBox;
using BusinessLogicLayer.TransverseBLL;
using BusinessEntities.TransverseEntities;


namespace Home.Common.AboutBox
{
    /// <summary>
    /// Logique d'interaction pour AboutBox.xaml
    /// </summary>
    public partial class AboutBox : Window
    {
        private bool _isBetaTestMode;
        private AppVersionType _appVersionType;
        private Version _appVersionNum;
        private string _copyrightText;



        public AboutBox(bool isBetaTestMode, AppVersionType appVersionType, Version appVersionNum, string copyrightText)
        {
            this.InitializeComponent();

            _isBetaTestMode = isBetaTestMode;
            _appVersionType = appVersionType;
            _appVersionNum  = appVersionNum;
            _copyrightText  = copyrightText;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new logic instance is built on every load, using the application-data and data
                // folder names from the application settings.
                ITransverseLogic t = new TransverseLogic(Settings.Default.AppDataFolderName, Settings.Default.DataFolderName);
                UserInfosEntity ui;
                // In beta-test mode the licence fields show the beta tester's identity rather than
                // the registered user's.
                if( ! _isBetaTestMode )
                {
                    ui = t.GetUserInfos();
                }
                else
                {
                    ui = t.GetBetaTesterInfos();
                }
                // Fields are filled one after another, so an exception from here onward skips the
                // remaining assignments and leaves those controls at their XAML defaults.
                this.txtLicenceDataUserPseudo.Text = ui.Pseudo;
                this.txtLicenceDataUserEmail.Text  = ui.Email;
                this.txtLicenceDataUserGuid.Text   = ui.Id.ToString();

                this.txtSoftwareName.Text = Settings.Default.ApplicationName;

                this.txtCopyright.Text = _copyrightText;

                switch( _appVersionType )
                {
                    case AppVersionType.ALPHA :
                        this.txtSotwareVersion.Text = string.Format("{0} {1} alpha", "Version :", _appVersionNum.ToString());
                        break;
                    case AppVersionType.BETA :
                        this.txtSotwareVersion.Text = string.Format("{0} {1} bêta", "Version :", _appVersionNum.ToString());
                        break;
                    case AppVersionType.RC :
                        this.txtSotwareVersion.Text = string.Format("{0} {1} RC", "Version :", _appVersionNum.ToString());
                        break;
                    case AppVersionType.FINAL :
                        this.txtSotwareVersion.Text = string.Format("{0} {1}", "Version :", _appVersionNum.ToString());
                        break;
                }


                this.txtReproduction.Text = ResourceDictionaryHelper.GetResourceString("abobReproductionRights");
            }
            catch( Exception ex )
            {
                MyMessageBox box = new MyMessageBox(ex.Message,
                                                    "Erreur",
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Error);
                box.ShowInTaskbar = true;
                box.ShowDialog();
            }
        }


        private void btnLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The path is resolved against the process's current working directory, which need
                // not be the executable's folder.
                Process.Start(Directory.GetCurrentDirectory() + "\\" + "License.txt");
            }
            catch( Exception ex )
            {
                MyMessageBox box = new MyMessageBox(ex.Message,
                                                    "Erreur",
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Error);
                box.ShowInTaskbar = true;
                box.ShowDialog();
            }
        }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
