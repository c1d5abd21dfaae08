/*
 * Downloads a new application installer in the background and lets the user run it once the file
 * is on disk. The constructor sets the texts, builds the download URI and the local target path
 * from application settings, and starts the download at once. WebClient callbacks update the
 * progress value and, on completion, the subtitle, the command text and CommandEnabled.
 * InstallCommand starts the downloaded file only if the completion callback recorded success;
 * after a failure the command is enabled but does nothing.
 */
using BusinessLogicLayer.Utils;
using Home.Properties;
using Home.Common;
using System;
using System.Windows.Input;
using Home.Utils;
using System.Net;
using System.Diagnostics;

namespace Home.ViewModels
{
    internal class AppUpdateViewModel : BaseViewModel
    {

        #region Membres privés

        private string _installerWebUri = string.Empty;
        private string _installerLocalPath = string.Empty;

        /// <summary>
        /// Set only by downloadInstaller_completed and read by installNewVersion to decide whether
        /// the installer may be started.
        /// </summary>
        private bool _downloadSuccess;

        private string _updateTitle;
        private string _updateSubtitle;
        private int _waitingDownloadInstallerValue;
        private bool _commandEnabled;

        private string _contentCommand;   // "Télécharger une mise à jour" ou "Installer la mise à jour".

        private ICommand _installCommand;

        #endregion


        #region Constructeur

        /// <summary>
        /// appUpdateFolderUriIndex selects the server: 0 uses the primary folder URI, and any other
        /// value, negative ones included, uses the secondary one.
        /// </summary>
        public AppUpdateViewModel(string versionNumToUpdate, int appUpdateFolderUriIndex)
        {
            try
            {
                this.UpdateTitle = ResourceDictionaryHelper.GetResourceString("apuvmUpdateTitle") + " (version " + versionNumToUpdate + ")";
                this.UpdateSubtitle = ResourceDictionaryHelper.GetResourceString("apuvmUpdateDownloadSubTitle1") + " " +
                                    Settings.Default.ApplicationName + " " + ResourceDictionaryHelper.GetResourceString("apuvmUpdateDownloadSubTitle2");
                this.ContentCommand = ResourceDictionaryHelper.GetResourceString("apuvmCommandWait");

                // The command stays disabled, showing the waiting text, until the download
                // completes.
                _downloadSuccess = false;
                this.CommandEnabled = false;

                // calcul des URI web/locales (utilisées pour le téléchargement)
                string installerShortName = Settings.Default.ApplicationUpdateInstallerPrefixName +
                                           versionNumToUpdate +
                                           Settings.Default.ApplicationUpdateInstallerExtension;

                if (appUpdateFolderUriIndex == 0)
                {
                    // For versionNumToUpdate 2.3 the URI is the primary folder URI, a slash, then
                    // the settings prefix, 2.3 and the settings extension joined with no
                    // separator.
                    _installerWebUri = Settings.Default.ApplicationUpdateFolderPrimaryUri + "/" + installerShortName;
                }
                else
                {
                    _installerWebUri = Settings.Default.ApplicationUpdateFolderSecondaryUri + "/" + installerShortName;
                }

                // The local copy goes into a folder named by AppDataFolderName under the user's
                // roaming ApplicationData folder, and keeps the same short name as the remote
                // file.
                string appPath_AppData = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Settings.Default.AppDataFolderName);
                _installerLocalPath = appPath_AppData + "\\" + installerShortName;

                // lancement du téléchargement.
                downloadInstaller();
            }
            catch (Exception ex)
            {
                // Any failure while preparing or starting the download is wrapped with a generic
                // message, so construction of the view model fails.
                throw new Exception("Impossible de lancer le téléchargement de la dernière version de l'application.", ex);
            }
        }

        #endregion


        #region Propriétés

        public string UpdateTitle
        {
            get { return _updateTitle; }
            set
            {
                _updateTitle = value;
                OnPropertyChanged("UpdateTitle");
            }
        }


        public string UpdateSubtitle
        {
            get { return _updateSubtitle; }
            set
            {
                _updateSubtitle = value;
                OnPropertyChanged("UpdateSubtitle");
            }
        }


        public int WaitingDownloadInstallerValue
        {
            get { return _waitingDownloadInstallerValue; }
            set
            {
                _waitingDownloadInstallerValue = value;
                OnPropertyChanged("WaitingDownloadInstallerValue");
            }
        }


        public bool CommandEnabled
        {
            get { return _commandEnabled; }
            set
            {
                _commandEnabled = value;
                OnPropertyChanged("CommandEnabled");
            }
        }


        public string ContentCommand
        {
            get { return _contentCommand; }
            set
            {
                _contentCommand = value;
                OnPropertyChanged("ContentCommand");
            }
        }


        public ICommand InstallCommand
        {
            get
            {
                if (_installCommand == null)
                {
                    // Created once on first read; canInstallNewVersion always returns true, so the
                    // command never refuses to run, and whether a click does anything depends on
                    // _downloadSuccess in installNewVersion.
                    _installCommand = new Command(() => installNewVersion(),
                                                 () => canInstallNewVersion());
                }

                return _installCommand;
            }
        }

        #endregion


        #region Méthodes privés

        /// <summary>
        /// Télécharge le fichier ralritro_setup vers le dossier appdata.
        /// </summary>
        private void downloadInstaller()
        {
            // DownloadFileAsync returns at once; progress and completion arrive through the two
            // handlers subscribed just before it.
            WebClient client = new WebClient();
            client.DownloadProgressChanged += downloadInstaller_progressChanged;
            client.DownloadFileCompleted += downloadInstaller_completed;

            client.DownloadFileAsync(new Uri(_installerWebUri),       // url de téléchargement
                                     _installerLocalPath              // copie locale
            );
        }

        /// <summary>
        /// Méthode de callback appelée quand la valeur de progression du téléchargement change.
        /// </summary>
        private void downloadInstaller_progressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // ProgressPercentage runs from 0 to 100; any error raised while notifying the
                // property change is ignored.
                this.WaitingDownloadInstallerValue = e.ProgressPercentage;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Méthode de callback appelée à la fin du téléchargement du nouvel installeur.
        /// </summary>
        private void downloadInstaller_completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                // A non-null e.Error is rethrown so that every failure goes through the catch
                // block below.
                if ((e.Error == null))
                {
                    // le téléchargement s'est déroulé avec succès. Etat du viewmodel mis à jour avec affichage du bouton sous les couleurs du succès (vert).
                    _downloadSuccess = true;

                    this.UpdateSubtitle = ResourceDictionaryHelper.GetResourceString("apuvmInfoDownloadDone");
                    this.ContentCommand = ResourceDictionaryHelper.GetResourceString("apuvmCommandInstall");
                    this.CommandEnabled = true;

                    LoggerService.Log(LogModule.AUTO_UPDATE, LogType.Info, "Download new version done.");
                }
                else
                {
                    // le téléchargement a foiré. On gère l'erreur. On consigne un log succint dans le fichier log log4net.
                    throw e.Error;
                }
            }
            catch (Exception ex)
            {
                // le téléchargement a foiré. On modifie l'état du viewmodel. Affichage du bouton sous un thême rouge.
                try
                {
                    // The command is re-enabled with the close text, but with _downloadSuccess
                    // false a click on it starts nothing.
                    _downloadSuccess = false;

                    this.UpdateSubtitle = ResourceDictionaryHelper.GetResourceString("apuvmInfoDownloadFailed");
                    this.ContentCommand = ResourceDictionaryHelper.GetResourceString("apuvmCommandClode");
                    this.CommandEnabled = true;

                    LoggerService.Log(LogModule.AUTO_UPDATE, LogType.Error, string.Format("Error to download new version : {0}", ex.Message));
                }
                catch (Exception)
                { }
            }


        }

        private bool canInstallNewVersion()
        {
            return true;
        }

        private void installNewVersion()
        {
            try
            {
                if (_downloadSuccess == true)
                {
                    // Starts the downloaded file directly by its local path; a failure to start it
                    // is only logged.
                    Process.Start(_installerLocalPath);
                }
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.AUTO_UPDATE, LogType.Error, string.Format("Error to launch process of new version installer (setup filepath : [{0}]) : {1}", _installerLocalPath, ex.Message));
            }
        }

        #endregion

    }
}
