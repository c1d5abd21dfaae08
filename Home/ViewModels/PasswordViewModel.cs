/*
 * Drives the password screen: sign-in checks the typed credentials with IPasswordLogic, decrypts
 * the data into _passwordsData and wraps each entry in a PasswordDetailViewModel. Each add, edit
 * of a watched field or delete rebuilds the entry list and saves it with the master password kept
 * from sign-in; signOut drops both. Exchanges of the remote data file go through
 * runFtpProgressBox, which on a version conflict asks which file to keep and repeats the transfer
 * forced in that direction. Account, parameters, backup, restore and reset each open a dialog,
 * call the logic, then usually sign out so the data is read again.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using BusinessEntities.PasswordEntities;
using BusinessLogicLayer.Common;
using BusinessLogicLayer.PasswordBLL;
using BusinessLogicLayer.Utils;
using Home.Common;
using Home.DialogBox;
using Home.Properties;
using Home.Utils;
using Home.Views;

namespace Home.ViewModels
{
    /// <summary>
    /// View model of the password module: sign-in, account, entries, parameters and the remote
    /// copy of the data file. MainViewModel builds it on a worker thread, so the constructor
    /// creates no WPF object.
    /// </summary>
    internal class PasswordViewModel : BaseViewModel
    {
        #region Fields declaration

        /// <summary>
        /// The password logic business object.
        /// </summary>
        private IPasswordLogic _passwordLogic;
        /// <summary>
        /// The data decrypted at sign-in; null while nobody is signed in.
        /// </summary>
        private PasswordsDataEntity _passwordsData;
        /// <summary>
        /// The master password typed at sign-in, kept to save the data.
        /// </summary>
        private string _masterPassword;
        /// <summary>
        /// Indicates if the remote data file was downloaded before the first sign-in.
        /// </summary>
        private bool _ftpDownloadDone;

        private string _username;
        /// <summary>
        /// Follows the password box at every change; _masterPassword only takes its value after a
        /// sign-in succeeds.
        /// </summary>
        private string _typedMasterPassword;
        private string _errorMessage;
        private string _dataVersion;
        private bool _isAuthenticated;
        /// <summary>
        /// The sign-in panel is open at start; IsAuthenticated then keeps the two expanders
        /// opposite.
        /// </summary>
        private bool _isAuthenticationExpanded = true;
        private bool _isDataExpanded;
        private ObservableCollection<PasswordDetailViewModel> _passwords = new ObservableCollection<PasswordDetailViewModel>();
        private PasswordDetailViewModel _selectedPassword;
        private string _alphaAnchor;

        /// <summary>
        /// The parameters being edited, and their window while it is open.
        /// </summary>
        private GeneralParametersEntity _generalParameters;
        /// <summary>
        /// Set only while setParameters' dialog is open; testFtpConnection reads the FTP password
        /// box through it.
        /// </summary>
        private PasswordParametersSettingView _parametersView;
        private ConnectionState _connectionTestState;
        private string _connectionTestResult;
        /// <summary>
        /// True while a test runs, which disables TestFtpConnectionCommand.
        /// </summary>
        private bool _isFtpConnectionTesting;

        #region Commands binding

        private ICommand _validAuthenticationCommand;
        private ICommand _resetAccountCommand;
        private ICommand _addPasswordCommand;
        private ICommand _moveToAlphaAnchorCommand;
        private ICommand _setParametersGeneralCommand;
        private ICommand _setParametersFtpCommand;
        private ICommand _testFtpConnectionCommand;
        private ICommand _saveAccountAndDataCommand;
        private ICommand _restoreAccountAndDataCommand;
        private ICommand _resetApplicationCommand;

        #endregion

        #endregion

        #region Constructor

        public PasswordViewModel()
        {
            // Only the logic object is made here; no window or control, since this runs off the UI
            // thread.
            _passwordLogic = new PasswordLogic(Settings.Default.AppDataFolderName, Settings.Default.DataFolderName);
        }

        #endregion

        #region Properties

        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                OnPropertyChanged("Username");
            }
        }

        /// <summary>
        /// The text of the password box, handed over by the view.
        /// </summary>
        public string MasterPassword
        {
            get { return _typedMasterPassword; }
            // No change notification: the view pushes the box's text in, and nothing binds back to
            // it.
            set { _typedMasterPassword = value; }
        }

        /// <summary>
        /// The reason of a refused sign-in.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public string DataVersion
        {
            get { return _dataVersion; }
            set
            {
                _dataVersion = value;
                OnPropertyChanged("DataVersion");
            }
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set
            {
                _isAuthenticated = value;
                OnPropertyChanged("IsAuthenticated");
                // true collapses the sign-in expander and opens the data one; false does the
                // reverse.
                IsAuthenticationExpanded = !value;
                IsDataExpanded = value;
            }
        }

        public bool IsAuthenticationExpanded
        {
            get { return _isAuthenticationExpanded; }
            set
            {
                _isAuthenticationExpanded = value;
                OnPropertyChanged("IsAuthenticationExpanded");
            }
        }

        public bool IsDataExpanded
        {
            get { return _isDataExpanded; }
            set
            {
                _isDataExpanded = value;
                OnPropertyChanged("IsDataExpanded");
            }
        }

        /// <summary>
        /// The entries, sorted by title when they are read.
        /// </summary>
        public ObservableCollection<PasswordDetailViewModel> Passwords
        {
            get { return _passwords; }
        }

        public PasswordDetailViewModel SelectedPassword
        {
            get { return _selectedPassword; }
            set
            {
                _selectedPassword = value;
                OnPropertyChanged("SelectedPassword");
            }
        }

        /// <summary>
        /// The letter of the alphabet bar, "#" for the titles that start with no letter.
        /// </summary>
        public string AlphaAnchor
        {
            get { return _alphaAnchor; }
            set
            {
                _alphaAnchor = value;
                OnPropertyChanged("AlphaAnchor");
            }
        }

        /// <summary>
        /// The parameters shown by PasswordParametersSettingView.
        /// </summary>
        public GeneralParametersEntity GeneralParameters
        {
            get { return _generalParameters; }
            set
            {
                _generalParameters = value;
                OnPropertyChanged("GeneralParameters");
            }
        }

        public ConnectionState ConnectionTestState
        {
            get { return _connectionTestState; }
            set
            {
                _connectionTestState = value;
                OnPropertyChanged("ConnectionTestState");
            }
        }

        public string ConnectionTestResult
        {
            get { return _connectionTestResult; }
            set
            {
                _connectionTestResult = value;
                OnPropertyChanged("ConnectionTestResult");
            }
        }

        public bool IsFtpConnectionTesting
        {
            get { return _isFtpConnectionTesting; }
            set
            {
                _isFtpConnectionTesting = value;
                OnPropertyChanged("IsFtpConnectionTesting");
            }
        }

        #region Commands binding

        public ICommand ValidAuthenticationCommand
        {
            get
            {
                if (_validAuthenticationCommand == null)
                {
                    _validAuthenticationCommand = new Command(() => validAuthentication(), null);
                }
                return _validAuthenticationCommand;
            }
        }

        /// <summary>
        /// Creates the account when none exists, else changes it.
        /// </summary>
        public ICommand ResetAccountCommand
        {
            get
            {
                if (_resetAccountCommand == null)
                {
                    _resetAccountCommand = new Command(() => resetAccount(), null);
                }
                return _resetAccountCommand;
            }
        }

        public ICommand AddPasswordCommand
        {
            get
            {
                if (_addPasswordCommand == null)
                {
                    // Enabled only after sign-in, because addPassword saves through
                    // _passwordsData, which is null before.
                    _addPasswordCommand = new Command(() => addPassword(), () => IsAuthenticated);
                }
                return _addPasswordCommand;
            }
        }

        public ICommand MoveToAlphaAnchorCommand
        {
            get
            {
                if (_moveToAlphaAnchorCommand == null)
                {
                    // Needs at least one entry and a chosen letter, so moveToAlphaAnchor always
                    // has both.
                    _moveToAlphaAnchorCommand = new Command(() => moveToAlphaAnchor(), () => Passwords.Count > 0 && !string.IsNullOrEmpty(AlphaAnchor));
                }
                return _moveToAlphaAnchorCommand;
            }
        }

        public ICommand SetParametersGeneralCommand
        {
            get
            {
                if (_setParametersGeneralCommand == null)
                {
                    _setParametersGeneralCommand = new Command(() => setParameters(PasswordParametersSettingView.TabItemType.GENERAL), null);
                }
                return _setParametersGeneralCommand;
            }
        }

        public ICommand SetParametersFtpCommand
        {
            get
            {
                if (_setParametersFtpCommand == null)
                {
                    _setParametersFtpCommand = new Command(() => setParameters(PasswordParametersSettingView.TabItemType.FTP), null);
                }
                return _setParametersFtpCommand;
            }
        }

        /// <summary>
        /// Tests the FTP parameters typed in the open parameters window.
        /// </summary>
        public ICommand TestFtpConnectionCommand
        {
            get
            {
                if (_testFtpConnectionCommand == null)
                {
                    // Re-checked at the end of the test through
                    // CommandManager.InvalidateRequerySuggested.
                    _testFtpConnectionCommand = new Command(() => testFtpConnection(), () => !IsFtpConnectionTesting);
                }
                return _testFtpConnectionCommand;
            }
        }

        public ICommand SaveAccountAndDataCommand
        {
            get
            {
                if (_saveAccountAndDataCommand == null)
                {
                    _saveAccountAndDataCommand = new Command(() => saveAccountAndData(), null);
                }
                return _saveAccountAndDataCommand;
            }
        }

        public ICommand RestoreAccountAndDataCommand
        {
            get
            {
                if (_restoreAccountAndDataCommand == null)
                {
                    _restoreAccountAndDataCommand = new Command(() => restoreAccountAndData(), null);
                }
                return _restoreAccountAndDataCommand;
            }
        }

        public ICommand ResetApplicationCommand
        {
            get
            {
                if (_resetApplicationCommand == null)
                {
                    _resetApplicationCommand = new Command(() => resetApplication(), null);
                }
                return _resetApplicationCommand;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Sends the data file to the FTP server when it is in use and the data changed since it
        /// was loaded.
        /// </summary>
        public void CheckForSaveFtpPasswordDataFile()
        {
            // Not signed in means no data to compare, and without remote use there is nothing to
            // send.
            if (_passwordsData == null || !_passwordLogic.UseFtpPasswordDataFile())
            {
                return;
            }
            DataVersionEntity initialVersion = _passwordLogic.InitialLocalDataVersion;
            // Only version numbers are compared: an initial version 5 and a current version 7 give
            // an upload, and a null initial version, meaning no exchange yet, also counts as
            // changed. The upload is neither forced nor followed by a result message.
            if (initialVersion == null || initialVersion.VersionNumber != _passwordsData.Version.VersionNumber)
            {
                LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Local data changed : upload of the password data file.");
                runFtpProgressBox(MyFtpUpDownProgressBox.Direction.UPLOAD_PASSWORD_DATA, false, false);
            }
        }

        #region Account and sign-in

        /// <summary>
        /// Downloads the remote data file the first time, then checks the username and master
        /// password and lists the entries.
        /// </summary>
        private void validAuthentication()
        {
            try
            {
                MyCursor = Cursors.Wait;
                ErrorMessage = string.Empty;

                // The remote file is fetched at most once before sign-in, so the account is
                // checked against it. The flag is set before the transfer, so a failed or
                // cancelled download isn't tried again at the next attempt; resetApplication
                // clears it.
                if (!_ftpDownloadDone && _passwordLogic.UseFtpPasswordDataFile())
                {
                    _ftpDownloadDone = true;
                    runFtpProgressBox(MyFtpUpDownProgressBox.Direction.DOWNLOAD_PASSWORD_DATA, false, false);
                }

                // The early return below still goes through finally, so the cursor comes back.
                if (!_passwordLogic.CheckAuthentication(Username, MasterPassword))
                {
                    ErrorMessage = ResourceDictionaryHelper.GetResourceString("pvmMsgAuthenticationFailed");
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Warning, "Authentication refused.");
                    return;
                }

                // Kept for every later save, which encrypts with it.
                _masterPassword = MasterPassword;
                _passwordsData = _passwordLogic.GetPasswordsDataDecrypted(_masterPassword);
                // Emptied first so a second sign-in doesn't add the entries twice.
                Passwords.Clear();
                foreach (PasswordEntity entity in _passwordsData.PasswordList)
                {
                    addPasswordDetail(entity);
                }
                showDataVersion();
                IsAuthenticated = true;
                LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Authentication done.");
            }
            catch (Exception ex)
            {
                // An empty field ends here with the logic's message.
                ErrorMessage = ex.Message;
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Back to the sign-in, the entries forgotten.
        /// </summary>
        private void signOut()
        {
            // With _passwordsData null, CheckForSaveFtpPasswordDataFile sends nothing until the
            // next sign-in.
            _passwordsData = null;
            _masterPassword = null;
            Passwords.Clear();
            SelectedPassword = null;
            DataVersion = string.Empty;
            // Set last, so the sign-in panel opens only once the entries are cleared.
            IsAuthenticated = false;
        }

        /// <summary>
        /// Opens PasswordAccountSettingView: the account is created when none exists, else changed
        /// after the current password is checked. The account may also come from the remote file.
        /// </summary>
        private void resetAccount()
        {
            try
            {
                bool accountExists = _passwordLogic.IsPasswordsAccountExist();
                // The username offered is the UserNameEncrypted of the loaded data when signed in,
                // else the text of the sign-in box.
                AccountSettingEntity setting = new AccountSettingEntity
                {
                    SettingMode = accountExists ? AccountSettingMode.EDITION : AccountSettingMode.CREATION,
                    Username = _passwordsData != null ? _passwordsData.UserNameEncrypted : Username
                };
                // Kept before the dialog, which may change setting.Username through its binding,
                // while UpdateAccount needs the old name.
                string oldUsername = setting.Username;

                PasswordAccountSettingView view = new PasswordAccountSettingView { DataContext = setting, ShowInTaskbar = true };
                GrayVeilVisible();
                MessageBoxResult result = view.ShowDialog();
                GrayVeilHidden();
                if (result != MessageBoxResult.OK)
                {
                    return;
                }

                // The password boxes cannot bind: their texts are read here.
                setting.ActualPasswordKey = view.txtOldPassword.Password;
                setting.NewPassword = view.txtNewPassword.Password;
                setting.NewPasswordConfirmed = view.txtNewPasswordConfirm.Password;
                setting.SettingInfoToUse = view.chkExternalAccountFtpFileExist.IsChecked == true ? AccountSettingInfoToUse.FTP : AccountSettingInfoToUse.FORM;

                // Taking the account from the remote file changes nothing locally: a forced
                // download with its result message, then sign-out so the next sign-in reads the
                // downloaded account.
                if (setting.SettingInfoToUse == AccountSettingInfoToUse.FTP)
                {
                    runFtpProgressBox(MyFtpUpDownProgressBox.Direction.DOWNLOAD_PASSWORD_DATA, true, true);
                    // Marked done so validAuthentication doesn't download the same file again.
                    _ftpDownloadDone = true;
                    signOut();
                    return;
                }

                // On a mismatch the dialog is opened again with a fresh setting, so the typed
                // passwords are lost; the return stops this call from doing anything after the
                // retry ends.
                if (setting.NewPassword != setting.NewPasswordConfirmed)
                {
                    new MyMessageBox(ResourceDictionaryHelper.GetResourceString("pvmMsgPasswordsMismatch"), ResourceDictionaryHelper.GetResourceString("pvmAccountCaption"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation) { ShowInTaskbar = true }.ShowDialog();
                    resetAccount();
                    return;
                }

                if (setting.SettingMode == AccountSettingMode.CREATION)
                {
                    _passwordLogic.CreateAccount(setting.Username, setting.NewPassword);
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Account created.");
                }
                else
                {
                    _passwordLogic.UpdateAccount(oldUsername, setting.ActualPasswordKey, setting.Username, setting.NewPassword);
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Account changed.");
                }
                // Signing out makes the next sign-in read the data with the new credentials; the
                // username box is then filled in for it.
                signOut();
                Username = setting.Username;
            }
            catch (Exception ex)
            {
                // A refused or incomplete account gets the logic's message alone.
                LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Error, ex.Message);
                // Only the message is passed, with no exception object.
                ExceptionHandler.HandleException(null, ex.Message);
            }
        }

        #endregion

        #region Entries

        private void addPasswordDetail(PasswordEntity entity)
        {
            PasswordDetailViewModel detail = new PasswordDetailViewModel(entity);
            // The detail's events feed back here: field changes save, a delete request removes the
            // entry, and the veil requests are relayed to this view model.
            detail.OnDeletePassordEntryAsked += passwordDetail_DeleteAsked;
            detail.PropertyChanged += passwordDetail_PropertyChanged;
            detail.GrayVeilVisibleAsked += (sender, e) => GrayVeilVisible();
            detail.GrayVeilHiddenAsked += (sender, e) => GrayVeilHidden();
            Passwords.Add(detail);
        }

        private void addPassword()
        {
            try
            {
                PasswordEntity entity = new PasswordEntity
                {
                    Id = Passwords.Count == 0 ? 1 : Passwords.Max(p => p.Id) + 1,
                    Title = ResourceDictionaryHelper.GetResourceString("pvmNewEntryTitle")
                };
                addPasswordDetail(entity);
                // Add appends, so the last item is the entry just made.
                Passwords.Last().IsNewPasswordEntity = true;
                SelectedPassword = Passwords.Last();
                // Saved at once, so the new entry and a new version exist before any edit.
                savePasswordsData();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'ajouter une entrée de mot de passe.");
            }
        }

        /// <summary>
        /// Each change of an entry's fields is saved at once.
        /// </summary>
        private void passwordDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only these five names save; other notifications, such as IsNewPasswordEntity,
                // don't.
                if (new[] { "Title", "Login", "Pswd", "Url", "Description" }.Contains(e.PropertyName))
                {
                    savePasswordsData();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'enregistrer l'entrée de mot de passe.");
            }
        }

        private void passwordDetail_DeleteAsked(object sender, DeletePasswordAskedEventArgs e)
        {
            try
            {
                // The entry is found by its entity's reference, not by Id; an unknown entity
                // changes nothing.
                PasswordDetailViewModel detail = Passwords.FirstOrDefault(p => p.MyPasswordEntity == e.PasswordToDelete);
                if (detail != null)
                {
                    Passwords.Remove(detail);
                    savePasswordsData();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de supprimer l'entrée de mot de passe.");
            }
        }

        /// <summary>
        /// Saves the entries encrypted, with a new version stamp.
        /// </summary>
        private void savePasswordsData()
        {
            // The saved list follows the displayed order, including entries just added or removed.
            _passwordsData.PasswordList = Passwords.Select(p => p.MyPasswordEntity).ToList();
            _passwordLogic.SavePasswordsData(_passwordsData, _masterPassword);
            // Run after the save so the shown version is the one the logic has just stamped.
            showDataVersion();
        }

        private void showDataVersion()
        {
            // The resource text takes the number as {0} and the date as {1}.
            DataVersion = string.Format(ResourceDictionaryHelper.GetResourceString("pvmDataVersion"),
                _passwordsData.Version.VersionNumber, _passwordsData.Version.VersionDateTime);
        }

        /// <summary>
        /// Selects the first entry whose title starts with the anchor letter, or with no letter
        /// for "#".
        /// </summary>
        private void moveToAlphaAnchor()
        {
            // "#" matches an empty title or one whose first char isn't a letter, such as "7 days";
            // any other letter matches a title starting with it in any case, so "g" finds
            // "garden". The first match in list order wins, and none leaves the selection as it
            // is.
            PasswordDetailViewModel found = Passwords.FirstOrDefault(p =>
                AlphaAnchor == "#"
                    ? string.IsNullOrEmpty(p.Title) || !char.IsLetter(p.Title[0])
                    : p.Title != null && p.Title.StartsWith(AlphaAnchor, StringComparison.CurrentCultureIgnoreCase));
            if (found != null)
            {
                SelectedPassword = found;
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Opens PasswordParametersSettingView on the given tab; Valider saves the parameters.
        /// </summary>
        private void setParameters(PasswordParametersSettingView.TabItemType tab)
        {
            try
            {
                // Read fresh each time, so edits of a cancelled dialog are dropped.
                GeneralParameters = _passwordLogic.GetGeneralParameters();
                ConnectionTestState = ConnectionState.NO_INITIALIZED;
                ConnectionTestResult = string.Empty;

                _parametersView = new PasswordParametersSettingView(tab) { DataContext = this, ShowInTaskbar = true };
                // The password box can't bind, so it is filled by hand; GetGeneralParameters gives
                // this field decrypted despite its name.
                _parametersView.txtFtpPassword.Password = GeneralParameters.FtpPasswordEncrypted;
                GrayVeilVisible();
                MessageBoxResult result = _parametersView.ShowDialog();
                GrayVeilHidden();
                if (result == MessageBoxResult.OK)
                {
                    // Only OK saves; the logic encrypts the password again into the entity.
                    GeneralParameters.FtpPasswordEncrypted = _parametersView.txtFtpPassword.Password;
                    _passwordLogic.SaveGeneralParameters(GeneralParameters);
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "General parameters saved.");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'enregistrer les paramètres.");
            }
            finally
            {
                // Cleared on every path, including a failure, so no closed window is kept.
                _parametersView = null;
            }
        }

        /// <summary>
        /// Tests the typed FTP parameters on a worker thread, the loader shown meanwhile.
        /// </summary>
        private void testFtpConnection()
        {
            // The values are copied on the UI thread: the password box can't be read from the
            // worker, and later edits in the window don't change a running test.
            GeneralParametersEntity typed = new GeneralParametersEntity
            {
                FtpServerName = GeneralParameters.FtpServerName,
                FtpPort = GeneralParameters.FtpPort,
                FtpUsername = GeneralParameters.FtpUsername,
                FtpPasswordEncrypted = _parametersView.txtFtpPassword.Password,
                FtpDirectory = GeneralParameters.FtpDirectory,
                FtpDataFilename = GeneralParameters.FtpDataFilename
            };
            IsFtpConnectionTesting = true;
            ConnectionTestResult = string.Empty;

            BackgroundWorker worker = new BackgroundWorker();
            // Runs on the worker; Result brings the ConnectionState back to RunWorkerCompleted,
            // which runs on the UI thread that started it.
            worker.DoWork += (sender, e) => e.Result = _passwordLogic.TestFtpConnectionParameters(typed);
            worker.RunWorkerCompleted += (sender, e) =>
            {
                ConnectionTestState = (ConnectionState)e.Result;
                switch (ConnectionTestState)
                {
                    // Both a connection and a connection with no remote file count as success,
                    // with their own texts; any other state counts as a failure.
                    case ConnectionState.CONNECTED:
                        ConnectionTestResult = ResourceDictionaryHelper.GetResourceString("pvmConnectionOk");
                        break;
                    case ConnectionState.NO_EXIST_REMOTE_PASSWORD_DATAFILE:
                        ConnectionTestResult = ResourceDictionaryHelper.GetResourceString("pvmConnectionOkNoFile");
                        break;
                    default:
                        ConnectionTestResult = ResourceDictionaryHelper.GetResourceString("pvmConnectionFailed");
                        break;
                }
                IsFtpConnectionTesting = false;
                // WPF otherwise re-checks CanExecute only on input, so the test button would stay
                // disabled until the next click or key.
                CommandManager.InvalidateRequerySuggested();
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }

        #endregion

        #region Remote data file (FTP)

        /// <summary>
        /// Downloads or uploads through MyFtpUpDownProgressBox. Versions that disagree, or a remote
        /// file changed meanwhile, let the user keep the local or the remote file; Cancel leaves
        /// both as they are.
        /// </summary>
        private void runFtpProgressBox(MyFtpUpDownProgressBox.Direction direction, bool displayResultMessage, bool force)
        {
            try
            {
                // The box performs the transfer; an inconsistency raised inside it comes out of
                // ShowDialog, including the subclass for a remote file changed meanwhile.
                new MyFtpUpDownProgressBox(_passwordLogic, direction, displayResultMessage, force) { ShowInTaskbar = true }.ShowDialog();
            }
            catch (InconsistencyPasswordDataFileException ex)
            {
                // Keeping the local file forces an upload, keeping the remote file forces a
                // download, both with a result message; any other result does nothing.
                switch (new MyInconsistencyResolveBox(ex, direction) { ShowInTaskbar = true }.ShowDialog())
                {
                    case MyInconsistencyResolveBox.InconsistencyResolveResult.LOCAL_FILE_SELECTED:
                        runFtpProgressBox(MyFtpUpDownProgressBox.Direction.UPLOAD_PASSWORD_DATA, true, true);
                        break;
                    case MyInconsistencyResolveBox.InconsistencyResolveResult.REMOTE_FILE_SELELECTED:
                        runFtpProgressBox(MyFtpUpDownProgressBox.Direction.DOWNLOAD_PASSWORD_DATA, true, true);
                        // the data shown is no longer the data of the file
                        if (IsAuthenticated)
                        {
                            // The data and master password in memory belong to the replaced file,
                            // so the user signs in again.
                            signOut();
                        }
                        break;
                }
            }
        }

        #endregion

        #region Backup, restore and reset

        private void saveAccountAndData()
        {
            try
            {
                // The suggested name and the filter both use the application name, with the .xml
                // extension.
                SaveFileDialog dialog = new SaveFileDialog { Filter = Settings.Default.ApplicationName + " (*.xml)|*.xml", FileName = Settings.Default.ApplicationName + ".xml" };
                if (dialog.ShowDialog() == true)
                {
                    _passwordLogic.SaveAccountAndDataToXmlFile(dialog.FileName);
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Account and data saved to a file.");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de sauvegarder le compte et les données.");
            }
        }

        private void restoreAccountAndData()
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog { Filter = Settings.Default.ApplicationName + " (*.xml)|*.xml" };
                if (dialog.ShowDialog() == true)
                {
                    _passwordLogic.RestoreAccountAndDataFromXmlFile(dialog.FileName);
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Account and data restored from a file.");
                    // The restored account and data replace what is shown, so they are read again
                    // at the next sign-in.
                    signOut();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de restaurer le compte et les données.");
            }
        }

        /// <summary>
        /// After confirmation, the data files are removed and the parameters set back; the account
        /// is then created anew.
        /// </summary>
        private void resetApplication()
        {
            try
            {
                MyMessageBox confirm = new MyMessageBox(ResourceDictionaryHelper.GetResourceString("pvmMsgResetApplicationConfirm"),
                    ResourceDictionaryHelper.GetResourceString("pvmResetApplicationCaption"), MessageBoxButton.YesNo, MessageBoxImage.Question) { ShowInTaskbar = true };
                if (confirm.ShowDialog() != MessageBoxResult.Yes)
                {
                    return;
                }
                _passwordLogic.ResetApplication();
                LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Application reset.");
                signOut();
                // Cleared so the next sign-in downloads the remote file again.
                _ftpDownloadDone = false;
                // With the account removed by the reset, the account dialog is expected to open in
                // creation mode.
                resetAccount();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de réinitialiser l'application.");
            }
        }

        #endregion

        #endregion
    }
}
