/*
 * Runs a password-data transfer in a background worker while this window shows a waiting message,
 * then reports the outcome and closes itself. The constructor picks the label text from the
 * direction and starts the worker at once, passing the version-conflict flag as the worker
 * argument. bw_DoWork tests the connection parameters and calls the download or upload on the
 * password logic. It stores known failures as a localized string and any caught exception as an
 * object in e.Result. bw_RunWorkerCompleted reads that result: null means success, a string is
 * shown in a message box, and an exception is rethrown and then either passed on or handed to
 * ExceptionHandler.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BusinessLogicLayer.Common;
using BusinessLogicLayer.PasswordBLL;
using Home.Common;
using Home.Utils;

namespace Home.DialogBox
{
    /// <summary>
    /// Logique d'interaction pour myFtpUpDownProgressBox.xaml
    /// </summary>
    public partial class MyFtpUpDownProgressBox : Window
    {

        #region Enumerations

        /// <summary>
        /// Selects which transfer bw_DoWork performs and which localized texts the constructor and
        /// the completion handler use.
        /// </summary>
        public enum Direction
        {
            DOWNLOAD_PASSWORD_DATA,
            UPLOAD_PASSWORD_DATA
        }

        #endregion


        #region Membres

        /// <summary>
        /// When false, only the success dialog is suppressed; error messages are still shown by
        /// bw_RunWorkerCompleted.
        /// </summary>
        private bool _displayResultMessage = true;
        private IPasswordLogic _passwordLogic;
        private Direction _direction;

        /// <summary>
        /// Created with the window and disposed at the start of bw_RunWorkerCompleted, so each
        /// window instance runs one transfer.
        /// </summary>
        private BackgroundWorker _bw = new BackgroundWorker();

        #endregion


        #region Constructeur

        /// <summary>
        /// ignoreVersionInconsistenciesVersionConflict is not stored in a field; it only reaches
        /// the work through the worker argument.
        /// </summary>
        public MyFtpUpDownProgressBox(IPasswordLogic passwordLogic, Direction direction, bool displayResultMessage, bool ignoreVersionInconsistenciesVersionConflict)
        {
            InitializeComponent();

            this._passwordLogic = passwordLogic;
            this._direction = direction;
            this._displayResultMessage = displayResultMessage;

            // A direction outside both cases leaves the waiting label text unchanged.
            switch (_direction)
            {
                case Direction.DOWNLOAD_PASSWORD_DATA:
                    lblWaitingText.Text = ResourceDictionaryHelper.GetResourceString("udpbDownloadMsg");
                    break;

                case Direction.UPLOAD_PASSWORD_DATA:
                    lblWaitingText.Text = ResourceDictionaryHelper.GetResourceString("udpbUploadMsg");
                    break;
            }

            btnCancel.Content = ResourceDictionaryHelper.GetResourceString("udpbCancelAction");
            btnCancel.Visibility = System.Windows.Visibility.Hidden;        // fonctionnalité de cancel non prise en charge pour le moment.

            // Neither cancellation nor progress reporting is switched on, in line with the hidden
            // cancel button.
            _bw.WorkerSupportsCancellation = false;
            _bw.WorkerReportsProgress = false;                              // fonctionnalité non active pour le moment.
            _bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            _bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            _bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // The work starts here, before the constructor returns; the window closes itself from
            // bw_RunWorkerCompleted once the work finishes.
            _bw.RunWorkerAsync(ignoreVersionInconsistenciesVersionConflict);
        }

        #endregion


        #region Evénements

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Acts only while the worker runs; the button is disabled so the request is made once,
            // and the state label switches to the cancelling text.
            if (_bw.IsBusy)
            {
                _bw.CancelAsync();
                btnCancel.IsEnabled = false;
                lblWaitingState.Text = ResourceDictionaryHelper.GetResourceString("udpbCancelInProgress");
            }
        }

        #endregion


        #region Méthodes privés

        /// <summary>
        /// Méthode exécutée par le Worker. Initialisation des paramètres de connexion et téléchargement du fichier de mots de passe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every failure is caught here so that it reaches bw_RunWorkerCompleted through
            // e.Result rather than e.Error; that handler never reads e.Error.
            try
            {
                bool ignoreVersionInconsistenciesVersionConflict = false;
                // A missing or non-bool argument keeps the default of false.
                if (e.Argument != null && e.Argument is bool)
                {
                    ignoreVersionInconsistenciesVersionConflict = (bool)e.Argument;
                }

                ConnectionState result = ConnectionState.NO_INITIALIZED;
                switch (_direction)
                {
                    case Direction.DOWNLOAD_PASSWORD_DATA:
                        // Download goes ahead only on CONNECTED; a missing remote file gets its
                        // own message, and every other state gets the generic connection-failure
                        // message.
                        result = _passwordLogic.TestFtpConnectionParameters(this._passwordLogic.GetGeneralParameters());
                        switch (result)
                        {
                            case ConnectionState.CONNECTED:
                                _passwordLogic.DownloadFtpPasswordDataFile(ignoreVersionInconsistenciesVersionConflict);
                                break;

                            case ConnectionState.NO_EXIST_REMOTE_PASSWORD_DATAFILE:
                                e.Result = ResourceDictionaryHelper.GetResourceString("udpbDownloadFileNoExists");
                                break;

                            default:
                                e.Result = ResourceDictionaryHelper.GetResourceString("udpbDownloadConnectionFailed");
                                break;
                        }
                        break;

                    case Direction.UPLOAD_PASSWORD_DATA:
                        result = _passwordLogic.TestFtpConnectionParameters(this._passwordLogic.GetGeneralParameters());
                        switch (result)
                        {
                            // Unlike download, upload also proceeds when the remote data file does
                            // not exist yet.
                            case ConnectionState.CONNECTED:
                            case ConnectionState.NO_EXIST_REMOTE_PASSWORD_DATAFILE:
                                _passwordLogic.UploadFtpPasswordDataFile(ignoreVersionInconsistenciesVersionConflict);
                                break;

                            default:
                                e.Result = ResourceDictionaryHelper.GetResourceString("udpbUploadConnectionFailed");
                                break;
                        }
                        break;
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file means something different per direction: the no-account message
                // for upload and a second file-missing message for download; the last branch
                // serves only a direction value outside the enum's two members.
                if (_direction == Direction.UPLOAD_PASSWORD_DATA)
                {
                    e.Result = ResourceDictionaryHelper.GetResourceString("udpbUploadNoAccount");
                }
                else
                    if (_direction == Direction.DOWNLOAD_PASSWORD_DATA)
                    {
                        e.Result = ResourceDictionaryHelper.GetResourceString("udpbDownloadFileNoExists2");
                    }
                    else
                    {
                        e.Result = ResourceDictionaryHelper.GetResourceString("udpbFileNoExists");
                    }
            }
            catch (ConflictRemotePasswordDataFileChangedException crpdx)
            {
                // The exception object itself is stored so bw_RunWorkerCompleted can recognise its
                // type and rethrow it past its own error reporting.
                e.Result = crpdx;
            }
            catch (InconsistencyPasswordDataFileException ipdfx)
            {
                e.Result = ipdfx;
            }
            catch (Exception ex)
            {
                // Any other failure is also passed on as an object and ends in ExceptionHandler
                // with the direction's error text.
                e.Result = ex;
            }
        }

        /// <summary>
        /// Méthode appelée à chaque incrément du Worker. Mise à jour du texte de la barre de progression.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage is copied straight to the bar.
            this.progressBarWainting.Value = e.ProgressPercentage;

            // Once cancellation is pending, the state label keeps the cancelling text set by
            // btnCancel_Click; a null or non-string UserState clears the label.
            if (_bw.CancellationPending == false)
            {
                this.lblWaitingState.Text = (e.UserState as string) ?? string.Empty;
            }
        }

        /// <summary>
        /// Méthode appelée à la fin du Worker. Affichage d'un message, selon les différents cas.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The finally block closes the window on every path, including when the two data-file
            // exceptions leave this handler.
            try
            {
                try
                {
                    // dispose le bw
                    if (_bw != null)
                    {
                        // The worker's run is over at this point; the result is still read
                        // afterwards from the event arguments, not from the worker.
                        _bw.Dispose();
                    }

                    if (e.Result != null)
                    {
                        // Order matters: both specific types derive from Exception, so they must
                        // be tested before the general branch, or they would be reported by
                        // ExceptionHandler instead of leaving the handler.
                        if (e.Result is ConflictRemotePasswordDataFileChangedException)
                        {
                            throw (ConflictRemotePasswordDataFileChangedException)e.Result;
                        }
                        else if (e.Result is InconsistencyPasswordDataFileException)
                        {
                            throw (InconsistencyPasswordDataFileException)e.Result;
                        }
                        else if (e.Result is Exception)       // par convention, si e.Result contient une exception, on la jette.
                        {
                            throw (Exception)e.Result;
                        }
                        else if (e.Result is String)         // par convention, si e.Result contient un string, on affiche un dialog box accompagné par le message.
                        {
                            // Strings are the expected failures prepared in bw_DoWork, shown with
                            // the error caption and a Hand icon.
                            var returnMessage = new MyMessageBox((string)e.Result, ResourceDictionaryHelper.GetResourceString("udpbErrorCaption"), MessageBoxButton.OK, MessageBoxImage.Hand)
                            {
                                ShowInTaskbar = true
                            };
                            returnMessage.ShowDialog();
                        }
                    }
                    else
                    {
                        // pas d'erreur à signaler, on peut choisir (ou non) d'afficher un dialog box pour signaler que le téléchargement s'est déroulé sans problème.
                        MyMessageBox messageBox = null;
                        // A null result means the transfer call returned without throwing.
                        switch (_direction)
                        {

                            case Direction.DOWNLOAD_PASSWORD_DATA:
                                // affichage d'un dialogbox
                                messageBox = new MyMessageBox(ResourceDictionaryHelper.GetResourceString("udpbDownloadOkMsg"),
                                                              ResourceDictionaryHelper.GetResourceString("udpbDownloadOkCaption"),
                                                              MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                break;

                            case Direction.UPLOAD_PASSWORD_DATA:
                                messageBox = new MyMessageBox(ResourceDictionaryHelper.GetResourceString("udpbUploadOkMsg"),
                                                              ResourceDictionaryHelper.GetResourceString("udpbUploadOkCaption"),
                                                              MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                break;
                        }

                        // messageBox stays null for a direction outside both cases, so nothing is
                        // shown.
                        if (_displayResultMessage && messageBox != null)
                        {
                            messageBox.ShowInTaskbar = true;
                            messageBox.ShowDialog();
                        }
                    }
                }
                catch (ConflictRemotePasswordDataFileChangedException)
                {
                    // En cas d'erreur, remontée de l'exception pour la stopper.
                    throw;
                }
                catch (InconsistencyPasswordDataFileException)
                {
                    // En cas d'erreur, remontée de l'exception pour la stopper.
                    throw;
                }
                catch (Exception ex)
                {
                    // Every other exception, including those rethrown from e.Result above, is
                    // reported here with a direction-specific message and does not leave the
                    // handler; for a direction outside both cases it is dropped silently.
                    switch (_direction)
                    {
                        case Direction.DOWNLOAD_PASSWORD_DATA:
                            // gestion de l'erreur avec affichage de message d'erreur dialogbox.
                            ExceptionHandler.HandleException(ex, ResourceDictionaryHelper.GetResourceString("udpbDownloadException"));
                            break;

                        case Direction.UPLOAD_PASSWORD_DATA:
                            ExceptionHandler.HandleException(ex, ResourceDictionaryHelper.GetResourceString("udpbUploadException"));
                            break;
                    }
                }
            }
            finally
            {
               // referme la fenetre dialogbox
                this.Close();
            }
        }

        #endregion

    }
}
