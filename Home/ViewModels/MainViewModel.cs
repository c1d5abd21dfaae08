using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Home.Common;
using Home.Utils;
using Home.Properties;
using BusinessEntities.TransverseEntities;
using BusinessLogicLayer.TransverseBLL;
using SystemParameters = System.Windows.SystemParameters;
using BusinessLogicLayer.Utils;
using Home.Common.AboutBox;
using System.Diagnostics;
using Home.Views;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Home.DialogBox;
using BusinessLogicLayer.PasswordBLL;
using Cursors = System.Windows.Input.Cursors;

namespace Home.ViewModels
{
    /// <summary>
    /// Main view model hosting the Password module and the application menu.
    /// </summary>
    internal class MainViewModel : BaseViewModel
    {
        #region Fields declaration

        /// <summary>
        /// The transverse logic business object.
        /// </summary>
        private ITransverseLogic _transverseLogic;
        /// <summary>
        /// The asynchronous worker object.
        /// </summary>
        private BackgroundWorker _waitingAsyncWorker;

        /// <summary>
        /// Indicates if the loading of culture first in dataContext.
        /// </summary>
        private static bool _firstLoadingCultureDone;

        /// <summary>
        /// The current user.
        /// </summary>
        private UserInfosEntity _currentUser;
        /// <summary>
        /// The culture available.
        /// </summary>
        private List<CultureEntity> _culturesAvailable;
        /// <summary>
        /// The height when the window is closed.
        /// </summary>
        private double _heightWindowClosed;
        /// <summary>
        /// The width when the window is closed.
        /// </summary>
        private double _widthWindowClosed;
        /// <summary>
        /// The Y top position when the window is closed.
        /// </summary>
        private double _topWindowClosed;
        /// <summary>
        /// The X left position when the window is closed.
        /// </summary>
        private double _leftWindowClosed;
        /// <summary>
        /// The height when the window is opened.
        /// </summary>
        private double _heightWindowOpened;
        /// <summary>
        /// The width when the window is opened.
        /// </summary>
        private double _widthWindowOpened;
        /// <summary>
        /// The Y top position when the window is opened.
        /// </summary>
        private double _topWindowOpened;
        /// <summary>
        /// The X left position when the window is opened.
        /// </summary>
        private double _leftWindowOpened;
        /// <summary>
        /// The flag indicating if the application is on beta-test mode or not.
        /// </summary>
        private bool _isBetaTestMode;
        /// <summary>
        /// The application version type.
        /// </summary>
        private AppVersionType _appVersionType;
        /// <summary>
        /// The application version number
        /// </summary>
        private Version _appVersionNum;
        /// <summary>
        /// The application copyright text.
        /// </summary>
        private string _copyrightText;
        /// <summary>
        /// The uri of the report bug web page.
        /// </summary>
        private string _reportBugURI;
        /// <summary>
        /// The uri of the documentation web page.
        /// </summary>
        private string _documentationURI;
        /// <summary>
        /// The uri of the APP survey web page.
        /// </summary>
        private string _appSurveyURI;
        /// <summary>
        /// The uri of the editor web page.
        /// </summary>
        private string _editorURI;
        /// <summary>
        /// The uri of the facebook page.
        /// </summary>
        private string _facebookURI;
        /// <summary>
        /// Indicates if the parent grid's effect is visible.
        /// </summary>
        private bool _isGrayVeilVisible;
        /// <summary>
        /// The current view model.
        /// </summary>
        private BaseViewModel _currentViewModel;
        /// <summary>
        /// The current view.
        /// </summary>
        private UserControl _currentView;
        /// <summary>
        /// Indicates if the navigation to password's case is available or not.
        /// </summary>
        private bool _canGoToPasswordCase = true;

        #region Commands binding

        /// <summary>
        /// The command on the menu User.
        /// </summary>
        private ICommand _goMenuReducedCommand;
        /// <summary>
        /// The command on the menu Password.
        /// </summary>
        private ICommand _goPasswordCaseCommand;
        /// <summary>
        /// The command on the menu Documentation.
        /// </summary>
        private ICommand _navigateToDocumentationUriCommand;
        /// <summary>
        /// The command on the menu Report Bug.
        /// </summary>
        private ICommand _navigateToReportBugUriCommand;
        /// <summary>
        /// The command on the menu App Survey.
        /// </summary>
        private ICommand _navigateToAppSurveyUriCommand;
        /// <summary>
        /// The command to navigate to website uri of the editor.
        /// </summary>
        private ICommand _navigateToEditorWebsiteUriCommand;
        /// <summary>
        /// The command on the menu  Close.
        /// </summary>
        private ICommand _closeApplicationCommand;
        /// <summary>
        /// The command on the menu help.
        /// </summary>
        private ICommand _showAboutBoxCommand;

        /// <summary>
        /// The command to execute the shortcut of parameters general command of the Password control.
        /// </summary>
        private ICommand _setParametersGeneralShortcutPasswordVMCommand;
        /// <summary>
        /// The command to execute the shortcut of parameters ftp command of the Password control.
        /// </summary>
        private ICommand _setParametersFtpShortcutPasswordVMCommand;
        /// <summary>
        /// The command to execute the shortcut of save account and data command of the Password control.
        /// </summary>
        private ICommand _saveAccountAndDataShortcutPasswordVMCommand;
        /// <summary>
        /// The command to execute the shortcut of restore account and data command of the Password control.
        /// </summary>
        private ICommand _restoreAccountAndDataShortcutPasswordVMCommand;
        /// <summary>
        /// The command to execute the shortcut of reset application command of the Password control.
        /// </summary>
        private ICommand _resetApplicationShortcutPasswordVMCommand;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// New instance with the specified parameter.
        /// </summary>
        /// <param name="currentUser">The current user.</param>
        /// <param name="isBetaTestMode">Indicates if the application is on beta-test mode or not.</param>
        /// <param name="reportBugURI">Uri of report bug web page.</param>
        /// <param name="appSurveyURI">Uri of app survey web page.</param>
        /// <param name="appVersionType">The application version type.</param>
        /// <param name="appVersionNum">The application version number.</param>
        /// <param name="copyrightText">The application copyright text.</param>
        public MainViewModel(UserInfosEntity currentUser, bool isBetaTestMode, string reportBugURI, string appSurveyURI,
            AppVersionType appVersionType, Version appVersionNum, string copyrightText)
        {
            // Any failure here goes to ExceptionHandler, and the constructor still returns; later
            // members then find null fields.
            try
            {
                _transverseLogic = new TransverseLogic(Settings.Default.AppDataFolderName, Settings.Default.DataFolderName);

                // A null user is rejected at once, because every culture read and save below
                // dereferences it.
                if (currentUser == null)
                {
                    throw new NullReferenceException("UserInfosEntity user = null");
                }

                // Recovery of the current user.
                _currentUser = currentUser;

                // The list is loaded once here; the CulturesAvailable setter is the only way to
                // replace it.
                _culturesAvailable = _transverseLogic.GetAllCultures();

                CultureEntity culture;
                // A CultureId of 0 means no language has been saved yet. It defaults to fr-FR and
                // is saved straight away so the choice persists.
                if (_currentUser.CultureId == 0)
                {
                    culture = _transverseLogic.GetCultureByLanguageCodeAndCountryCode("fr", "FR");
                    // If fr-FR is not in the culture list, CultureId stays 0 and nothing is saved.
                    if (culture != null)
                    {
                        _currentUser.CultureId = culture.Id;
                        SaveCurrentUserInfos(_currentUser, isBetaTestMode);
                    }
                }

                // Sizes come from the primary monitor's work area, so the taskbar is excluded.
                double heightPriMonitor = SystemParameters.WorkArea.Height;
                double widthPriMonitor = SystemParameters.WorkArea.Width;

                // The closed state has zero size, so its Top and Left below fall in the middle of
                // the work area.
                HeightWindowClosed = 0;
                WidthWindowClosed = 0;
                // The opened window fills 90% of the height and 80% of the width, cut to whole
                // units. On a 1040 x 1920 work area that gives 936 x 1536.
                HeightWindowOpened = (int)(heightPriMonitor * 0.9);
                WidthWindowOpened = (int)(widthPriMonitor * 0.8);

                TopWindowClosed = (heightPriMonitor - HeightWindowClosed) / 2;
                LeftWindowClosed = (widthPriMonitor - WidthWindowClosed) / 2;
                // This centres the opened window; with the figures above, Top = (1040 - 936) / 2 =
                // 52 and Left = (1920 - 1536) / 2 = 192.
                TopWindowOpened = (heightPriMonitor - HeightWindowOpened) / 2;
                LeftWindowOpened = (widthPriMonitor - WidthWindowOpened) / 2;

                IsBetaTestMode = isBetaTestMode;
                AppVersionType = appVersionType;
                AppVersionNum = appVersionNum;
                CopyrightText = copyrightText;
                ReportBugURI = reportBugURI;
                AppSurveyURI = appSurveyURI;
                DocumentationURI = Settings.Default.UserGuideAndDocumentationUri;
                EditorURI = Settings.Default.EditorUri;
                FacebookURI = Settings.Default.FacebookUri;
                IsGrayVeilVisible = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Erreur de démarrage de l'application (2).");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The current user.
        /// </summary>
        public UserInfosEntity CurrentUser
        {
            get { return _currentUser; }
        }

        /// <summary>
        /// The culture id selected.
        /// </summary>
        public int CultureIdSelected
        {
            get
            {
                // The first read of this property raises CultureChanged once per process, since
                // the flag is static, so the window applies the saved language when binding
                // starts. If no handler is attached yet, the event is held back until a later
                // read.
                if (!_firstLoadingCultureDone && _cultureChanged != null)
                {
                    _firstLoadingCultureDone = true;
                    _cultureChanged(this, new EventArgs());
                }

                // The getter assumes the constructor set _currentUser; if it failed, this throws.
                return _currentUser.CultureId;
            }
            set
            {
                _currentUser.CultureId = value;

                // Each change of language is saved to disk at once, either as beta-tester data or
                // as user data, following the beta flag.
                SaveCurrentUserInfos(_currentUser, _isBetaTestMode);

                // The event is raised before the property notifications, so listeners switch
                // resources before the bindings refresh.
                if (_cultureChanged != null)
                {
                    _cultureChanged(this, new EventArgs());
                }
                OnPropertyChanged("CultureIdSelected");
                // The flag image is derived from CultureIdSelected, so it has to be refreshed by
                // hand.
                OnPropertyChanged("CultureSelectedImageSource");
                // CurrentUser has no setter, and this notification makes its bindings show the
                // changed CultureId.
                OnPropertyChanged("CurrentUser");
            }
        }

        /// <summary>
        /// The source of image bind to the image of flag of famous country's language.
        /// </summary>
        public BitmapImage CultureSelectedImageSource
        {
            get
            {
                // Reading CultureIdSelected here can also trigger the first-load CultureChanged
                // event.
                CultureEntity culture = _transverseLogic.GetCultureById(CultureIdSelected);
                // A missing culture, a missing country or an empty two-letter code falls back to
                // the generic flag image.
                if (culture != null && culture.Country != null && !string.IsNullOrEmpty(culture.Country.Code2))
                {
                    // The image is picked by country code; for example Code2 "FR" loads
                    // Flags/FR.jpg from the Kipipass resources.
                    return new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/Flags/" + culture.Country.Code2 + ".jpg",
                        UriKind.Relative));
                }
                else
                {
                    return new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/Flags/unknow.jpg", UriKind.Relative));
                }
            }
        }

        /// <summary>
        /// The culture available.
        /// </summary>
        public List<CultureEntity> CulturesAvailable
        {
            get
            {
                return _culturesAvailable;
            }
            set
            {
                _culturesAvailable = value;

                OnPropertyChanged("CulturesAvailable");
            }
        }

        /// <summary>
        /// The height when the window is closed.
        /// </summary>
        public double HeightWindowClosed
        {
            get { return _heightWindowClosed; }
            set
            {
                _heightWindowClosed = value;

                OnPropertyChanged("HeightWindowClosed");
            }
        }
        /// <summary>
        /// The width when the window is closed.
        /// </summary>
        public double WidthWindowClosed
        {
            get { return _widthWindowClosed; }
            set
            {
                _widthWindowClosed = value;

                OnPropertyChanged("WidthWindowClosed");
            }
        }
        /// <summary>
        /// The Y top position when the window is closed.
        /// </summary>
        public double TopWindowClosed
        {
            get { return _topWindowClosed; }
            set
            {
                _topWindowClosed = value;

                OnPropertyChanged("TopWindowClosed");
            }
        }
        /// <summary>
        /// The X left position when the window is closed.
        /// </summary>
        public double LeftWindowClosed
        {
            get { return _leftWindowClosed; }
            set
            {
                _leftWindowClosed = value;

                OnPropertyChanged("LeftWindowClosed");
            }
        }
        /// <summary>
        /// The height when the window is opened.
        /// </summary>
        public double HeightWindowOpened
        {
            get { return _heightWindowOpened; }
            set
            {
                _heightWindowOpened = value;

                OnPropertyChanged("HeightWindowOpened");
            }
        }
        /// <summary>
        /// The width when the window is opened
        /// </summary>
        public double WidthWindowOpened
        {
            get { return _widthWindowOpened; }
            set
            {
                _widthWindowOpened = value;

                OnPropertyChanged("WidthWindowOpened");
            }
        }
        /// <summary>
        /// The Y top position when the window is opened.
        /// </summary>
        public double TopWindowOpened
        {
            get { return _topWindowOpened; }
            set
            {
                _topWindowOpened = value;

                OnPropertyChanged("TopWindowOpened");
            }
        }
        /// <summary>
        /// The X left position when the window is opened.
        /// </summary>
        public double LeftWindowOpened
        {
            get { return _leftWindowOpened; }
            set
            {
                _leftWindowOpened = value;

                OnPropertyChanged("LeftWindowOpened");
            }
        }

        /// <summary>
        /// The flag indicating if the application is on beta-test mode or not.
        /// </summary>
        public bool IsBetaTestMode
        {
            get { return _isBetaTestMode; }
            set
            {
                _isBetaTestMode = value;

                OnPropertyChanged("IsBetaTestMode");
            }
        }

        /// <summary>
        /// The application version type.
        /// </summary>
        public AppVersionType AppVersionType
        {
            get { return _appVersionType; }
            set
            {
                _appVersionType = value;

                OnPropertyChanged("AppVersionType");
            }
        }

        /// <summary>
        /// The application version number.
        /// </summary>
        public Version AppVersionNum
        {
            get { return _appVersionNum; }
            set
            {
                _appVersionNum = value;

                OnPropertyChanged("AppVersionNum");
            }
        }

        /// <summary>
        /// The application copyright text.
        /// </summary>
        public string CopyrightText
        {
            get { return _copyrightText; }
            set
            {
                _copyrightText = value;

                OnPropertyChanged("CopyrightText");
            }
        }

        /// <summary>
        /// The uri of the report bug web page.
        /// </summary>
        public string ReportBugURI
        {
            get { return _reportBugURI; }
            set
            {
                _reportBugURI = value;

                OnPropertyChanged("ReportBugURI");
            }
        }

        /// <summary>
        /// The uri of the documentation web page.
        /// </summary>
        public string DocumentationURI
        {
            get { return _documentationURI; }
            set
            {
                _documentationURI = value;

                OnPropertyChanged("DocumentationURI");
            }
        }

        /// <summary>
        /// The uri of the APP survey web page.
        /// </summary>
        public string AppSurveyURI
        {
            get { return _appSurveyURI; }
            set
            {
                _appSurveyURI = value;

                OnPropertyChanged("AppSurveyURI");
            }
        }

        /// <summary>
        /// The uri of the editor web page.
        /// </summary>
        public string EditorURI
        {
            get { return _editorURI; }
            set
            {
                _editorURI = value;

                OnPropertyChanged("EditorURI");
            }
        }

        /// <summary>
        /// The uri of the facebook page.
        /// </summary>
        public string FacebookURI
        {
            get { return _facebookURI; }
            set
            {
                _facebookURI = value;

                OnPropertyChanged("FacebookURI");
            }
        }

        /// <summary>
        /// Indicates if the parent grid's effect is visible.
        /// </summary>
        public bool IsGrayVeilVisible
        {
            get { return _isGrayVeilVisible; }
            set
            {
                _isGrayVeilVisible = value;

                OnPropertyChanged("IsGrayVeilVisible");
            }
        }

        /// <summary>
        /// The current view model.
        /// </summary>
        public BaseViewModel CurrentViewModel
        {
            get
            {
                return _currentViewModel;
            }
            set
            {
                try
                {
                    _currentViewModel = value;
                    // A null value throws a NullReferenceException here, after the field has
                    // already been set to null.
                    _currentViewModel.PropertyChanged += CurrentViewModel_PropertyChanged;
                    _currentViewModel.GrayVeilVisibleAsked += grayVeilVisible;
                    _currentViewModel.GrayVeilHiddenAsked += grayVeilHidden;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The current view.
        /// </summary>
        public UserControl CurrentView
        {
            get
            {
                return _currentView;
            }
            set
            {
                try
                {
                    _currentView = value;
                    // The view takes whatever model is held at this moment, so CurrentViewModel
                    // must be assigned first.
                    _currentView.DataContext = _currentViewModel;

                    OnPropertyChanged("CurrentView");
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        #region Commands binding

        /// <summary>
        /// The command to navigate to the user menu.
        /// </summary>
        public ICommand GoMenuReducedCommand
        {
            get
            {
                if (_goMenuReducedCommand == null)
                {
                    _goMenuReducedCommand =
                        new Command(() => goToMenuReduced(), () => canGoToMenuReduced());
                }

                return _goMenuReducedCommand;
            }
        }
        /// <summary>
        /// The command to navigate to the password case.
        /// </summary>
        public ICommand GoPasswordCaseCommand
        {
            get
            {
                if (_goPasswordCaseCommand == null)
                {
                    _goPasswordCaseCommand =
                        new Command(() => goToPasswordCase(), () => canGoToPasswordCase());
                }

                return _goPasswordCaseCommand;
            }
        }
        /// <summary>
        /// The command to navigate to the documentation uri.
        /// </summary>
        public ICommand NavigateToDocumentationUriCommand
        {
            get
            {
                if (_navigateToDocumentationUriCommand == null)
                {
                    _navigateToDocumentationUriCommand =
                        new Command(() => navigateToDocumentationUri(), () => canNavigateToDocumentationUri());
                }

                return _navigateToDocumentationUriCommand;
            }
        }
        /// <summary>
        /// The command to navigate to report bug uri.
        /// </summary>
        public ICommand NavigateToReportBugUriCommand
        {
            get
            {
                if (_navigateToReportBugUriCommand == null)
                {
                    _navigateToReportBugUriCommand =
                        new Command(() => navigateToReportBugUri(), () => canNavigateToReportBugUri());
                }

                return _navigateToReportBugUriCommand;
            }
        }
        /// <summary>
        /// The command to navigate to the app survey uri.
        /// </summary>
        public ICommand NavigateToAppSurveyUriCommand
        {
            get
            {
                if (_navigateToAppSurveyUriCommand == null)
                {
                    _navigateToAppSurveyUriCommand =
                        new Command(() => navigateToAppSurveyUri(), () => canNavigateToAppSurveyUri());
                }

                return _navigateToAppSurveyUriCommand;
            }
        }
        /// <summary>
        /// The command to navigate to website uri of the editor.
        /// </summary>
        public ICommand NavigateToEditorWebsiteUriCommand
        {
            get
            {
                if (_navigateToEditorWebsiteUriCommand == null)
                {
                    _navigateToEditorWebsiteUriCommand =
                        new Command(() => navigateToEditorWebsiteUri(), () => canNavigateToEditorWebsiteUri());
                }

                return _navigateToEditorWebsiteUriCommand;
            }
        }
        /// <summary>
        /// The command to close the application.
        /// </summary>
        public ICommand CloseApplicationCommand
        {
            get
            {
                if (_closeApplicationCommand == null)
                {
                    _closeApplicationCommand =
                        new Command(() => closeApplication(), () => canCloseApplication());
                }
                return _closeApplicationCommand;
            }
        }
        /// <summary>
        /// The command to show about box.
        /// </summary>
        public ICommand ShowAboutBoxCommand
        {
            get
            {
                if (_showAboutBoxCommand == null)
                {
                    _showAboutBoxCommand =
                        new Command(() => showAboutBox(), () => canShowAboutBox());
                }
                return _showAboutBoxCommand;
            }
        }

        /// <summary>
        /// The command to execute the shortcut of parameters general command of the Password control.
        /// </summary>
        public ICommand SetParametersGeneralShortcutPasswordVMCommand
        {
            get
            {
                if (_setParametersGeneralShortcutPasswordVMCommand == null)
                {
                    _setParametersGeneralShortcutPasswordVMCommand =
                        new Command(() =>
                            setParametersShortcutPasswordVM(
                                PasswordParametersSettingView.TabItemType.GENERAL),
                            () => canSetParametersShortcutPasswordVM(
                                PasswordParametersSettingView.TabItemType.GENERAL)
                        );
                }

                return _setParametersGeneralShortcutPasswordVMCommand;
            }
        }
        /// <summary>
        /// The command to execute the shortcut of parameters ftp command of the Password control.
        /// </summary>
        public ICommand SetParametersFtpShortcutPasswordVMCommand
        {
            get
            {
                if (_setParametersFtpShortcutPasswordVMCommand == null)
                {
                    _setParametersFtpShortcutPasswordVMCommand =
                        new Command(() =>
                            setParametersShortcutPasswordVM(
                                PasswordParametersSettingView.TabItemType.FTP),
                            () => canSetParametersShortcutPasswordVM(
                                PasswordParametersSettingView.TabItemType.FTP)
                        );
                }

                return _setParametersFtpShortcutPasswordVMCommand;
            }
        }
        /// <summary>
        /// The command to execute the shortcut of save account and data command of the Password control.
        /// </summary>
        public ICommand SaveAccountAndDataShortcutPasswordVMCommand
        {
            get
            {
                if (_saveAccountAndDataShortcutPasswordVMCommand == null)
                {
                    _saveAccountAndDataShortcutPasswordVMCommand =
                        new Command(() =>
                            saveAccountAndDataShortcutPasswordVM(),
                            () => canSaveAccountAndDataShortcutPasswordVM()
                        );
                }

                return _saveAccountAndDataShortcutPasswordVMCommand;
            }
        }
        /// <summary>
        /// The command to execute the shortcut of restore account and data command of the Password control.
        /// </summary>
        public ICommand RestoreAccountAndDataShortcutPasswordVMCommand
        {
            get
            {
                if (_restoreAccountAndDataShortcutPasswordVMCommand == null)
                {
                    _restoreAccountAndDataShortcutPasswordVMCommand =
                        new Command(() =>
                            restoreAccountAndDataShortcutPasswordVM(),
                            () => canRestoreAccountAndDataShortcutPasswordVM()
                        );
                }

                return _restoreAccountAndDataShortcutPasswordVMCommand;
            }
        }
        /// <summary>
        /// The command to execute the shortcut of reset application command of the Password control.
        /// </summary>
        public ICommand ResetApplicationShortcutPasswordVMCommand
        {
            get
            {
                if (_resetApplicationShortcutPasswordVMCommand == null)
                {
                    _resetApplicationShortcutPasswordVMCommand =
                        new Command(() =>
                            resetApplicationShortcutPasswordVM(),
                            () => canResetApplicationShortcutPasswordVM()
                        );
                }

                return _resetApplicationShortcutPasswordVMCommand;
            }
        }

        #endregion

        #endregion

        #region EventHandler

        /// <summary>
        /// Event to inform the main windows requesting the close application.
        /// </summary>
        private event EventHandler _closeApplicationAsked;
        /// <summary>
        /// Event to inform the main windows requesting the close application.
        /// </summary>
        public event EventHandler CloseApplicationAsked
        {
            add
            {
                _closeApplicationAsked += value;
            }
            remove
            {
                _closeApplicationAsked -= value;
            }
        }

        /// <summary>
        /// Event to inform the main windows requesting the language change.
        /// </summary>
        private event EventHandler _cultureChanged;
        /// <summary>
        /// Event to inform the main windows requesting the language change.
        /// </summary>
        public event EventHandler CultureChanged
        {
            add
            {
                _cultureChanged += value;
            }
            remove
            {
                _cultureChanged -= value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks resource data files for save data.
        /// </summary>
        public void CheckForSaveData()
        {
            try
            {
                // Only the password module holds FTP data to check; the type is compared by full
                // name.
                if (_currentViewModel != null && _currentViewModel.GetType().FullName == typeof(PasswordViewModel).FullName)
                {
                    (_currentViewModel as PasswordViewModel).CheckForSaveFtpPasswordDataFile();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Launch the application updater with the specified web update app version number.
        /// </summary>
        /// <param name="webUpdateVersionNum">Web update app version number.</param>
        /// <param name="appUpdateFolderUriIndex">The index of application updater folder uri.</param>
        public void LaunchAppUpdateInstaller(string webUpdateVersionNum, int appUpdateFolderUriIndex)
        {
            try
            {
                LoggerService.Log(LogModule.Transverse, LogType.Info,
                    string.Format("Download new version starts ({0}).",
                        webUpdateVersionNum));

                // Errors in building or showing the updater are only logged and never reach the
                // caller.
                AppUpdateViewModel appUpdateViewModel =
                    new AppUpdateViewModel(webUpdateVersionNum, appUpdateFolderUriIndex);

                // ShowDialog blocks until the updater window closes.
                new AppUpdateView
                {
                    DataContext = appUpdateViewModel,
                    ShowInTaskbar = true
                }.ShowDialog();
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.Transverse, LogType.Error,
                    string.Format("Error to launch the download of new version ({0}) : {1}",
                        webUpdateVersionNum, ex.Message));
            }
        }

        /// <summary>
        /// Checks if the current user is blocked by the cloud services for the specified blacklist functionalities.
        /// </summary>
        /// <param name="passwordSubFunctionnalities">The array of blacklist password subfunctionalities.</param>
        public void CheckFunctionnalitiesInCurrentUserBlackList(
            BlackListFunctionality[] passwordSubFunctionnalities)
        {
            // Valeur du nullable type.
            // Check blackListInfo if object can't be null.
            var blackListInfo = UserBlackListedServiceUtils.GetBlackListInfoOfCurrentUserByFunctionality(BlackListFunctionality.All);
            // A null result means no block covers the whole application. A Blocking entry turns
            // off password navigation, while a Warning entry only shows a message.
            if (blackListInfo != null)
            {
                var bl = blackListInfo.Value;
                if (bl.Key == BlackListType.BLOCKING)
                {
                    _canGoToPasswordCase = false;
                }
                // Launch a message dialog box.
                blackListAlertMessageBox(blackListInfo.Value, "application " + Settings.Default.ApplicationName);
            }

            // Once the whole application is blocked, per-feature messages are skipped so the user
            // sees only one alert.
            if (_canGoToPasswordCase)
            {
                // Check blackListInfos for the functionality.
                var blackListInfos = UserBlackListedServiceUtils.BlackListInfoOfCurrentUser;
                if (blackListInfos != null)
                {
                    // This keeps only the entries whose functionality is in the given array; each
                    // match shows its own modal box in list order.
                    var blinfoForPass =
                        blackListInfos.Where(bl => passwordSubFunctionnalities.Contains(bl.Fonctionality)).
                            ToList();
                    // The list from ToList is never null; an empty list shows no message.
                    if (blinfoForPass != null && blinfoForPass.Count > 0)
                    {
                        foreach (var item in blinfoForPass)
                        {
                            // An empty text keeps the caption to just the type word, with no " : "
                            // suffix.
                            blackListAlertMessageBox(new KeyValuePair<BlackListType, string>(item.Type, item.Message), string.Empty);
                        }

                    }
                }
            }
        }

        #region Navigation Methods

        /// <summary>
        /// Go to the principal view model window.
        /// </summary>
        private void goToMenuReduced()
        {
            try
            {
                MyCursor = Cursors.Wait;

                // Pending FTP data is checked before the password model is dropped, since
                // afterwards there is nothing left to check.
                CheckForSaveData();
                // Both fields are cleared and the window told, so the module leaves the screen;
                // the old model's event handlers stay attached.
                _currentViewModel = null;
                _currentView = null;
                OnPropertyChanged("CurrentView");
                LoggerService.Log(LogModule.Transverse, LogType.Info, "Go to Menu Reduced OK.");
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'accéder au menu principal.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a go to Menu window command is valid or not.
        /// </summary>
        /// <returns>True if a go to Menu window command is valid; false otherwise.</returns>
        private bool canGoToMenuReduced()
        {
            return true;
        }

        /// <summary>
        /// Go to the password view model window.
        /// </summary>
        private void goToPasswordCase()
        {
            try
            {
                // A new worker is created on each call; the completed handler disposes whatever
                // _waitingAsyncWorker holds at that time.
                _waitingAsyncWorker = new BackgroundWorker();
                _waitingAsyncWorker.DoWork += waitingNewPasswordViewModelAsync_DoWork;
                _waitingAsyncWorker.RunWorkerCompleted += waitingAsync_RunWorkerNewPasswordViewModelCompleted;
                _waitingAsyncWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers le module de gestion de mot de passe (1).");
            }
        }
        /// <summary>
        /// Gets a value indicating whether a go to password case command is valid or not.
        /// </summary>
        /// <returns>True if a go to password case command is valid; false otherwise.</returns>
        private bool canGoToPasswordCase()
        {
            return _canGoToPasswordCase;
        }
        /// <summary>
        /// Going to New Password ViewModel windows in asynchronous mode, do work method.
        /// </summary>
        /// <param name="sender">An asynchronous worker.</param>
        /// <param name="e">Storage of event parameter during asynchronous traitment.</param>
        private void waitingNewPasswordViewModelAsync_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                MyCursor = Cursors.Wait;
                IsGrayVeilVisible = true;
                // The setter hooks PropertyChanged and the two gray-veil events on the new model;
                // earlier models are never unhooked, so each navigation adds handlers only.
                CurrentViewModel = new PasswordViewModel();
                // The pause keeps the wait cursor and gray veil up for at least 400 ms on the
                // worker thread before the completed handler runs.
                Thread.Sleep(400);

                // A null Result tells the completed handler that the model was built; any
                // exception is passed back through Result instead of being thrown on the worker
                // thread.
                e.Result = null;
            }
            catch (Exception ex)
            {
                // Exceptions thrown in DoWork are caught here, so the completed handler sees them
                // in Result rather than in e.Error.
                e.Result = ex;
            }
        }
        /// <summary>
        /// Going to New Password ViewModel window in asynchronous mode, run work completed method.
        /// </summary>
        /// <param name="sender">An asynchronous worker.</param>
        /// <param name="e">Storage of event parameter during asynchronous traitment.</param>
        private void waitingAsync_RunWorkerNewPasswordViewModelCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_waitingAsyncWorker != null)
                {
                    _waitingAsyncWorker.Dispose();
                }

                if (e.Result == null)
                {
                    // CurrentView must be assigned after CurrentViewModel, because its setter
                    // copies _currentViewModel into the view's DataContext.
                    CurrentView = new PasswordView();
                    IPasswordLogic passwordLogic = new PasswordLogic(Settings.Default.AppDataFolderName, Settings.Default.DataFolderName);
                    // When no password account exists yet, the reset-account command runs straight
                    // away so the user starts by creating one.
                    if (!passwordLogic.IsPasswordsAccountExist())
                    {
                        // This cast relies on the DataContext set by CurrentView above being the
                        // PasswordViewModel built in DoWork.
                        var passwordViewModel = CurrentView.DataContext as PasswordViewModel;
                        passwordViewModel.ResetAccountCommand.Execute(null);
                    }
                    LoggerService.Log(LogModule.Transverse, LogType.Info, "Go to Password module OK.");
                }
                else
                {
                    // The worker's exception is rethrown here so it reaches the same handler and
                    // message as failures on the UI thread.
                    throw (Exception)e.Result;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers le module de gestion de mot de passe (3).");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
                IsGrayVeilVisible = false;
            }
        }

        /// <summary>
        /// Go to the Documentation uri.
        /// </summary>
        private void navigateToDocumentationUri()
        {
            try
            {
                MyCursor = Cursors.Wait;

                Process.Start(new ProcessStartInfo(DocumentationURI));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers l'uri de la page web de la documentation de l'application.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a go to navigate to documentation uri command is valid or not.
        /// </summary>
        /// <returns>True if a go to navigate to documentation uri command is valid; false otherwise.</returns>
        private bool canNavigateToDocumentationUri()
        {
            return true;
        }

        /// <summary>
        /// Go to the report bug uri.
        /// </summary>
        private void navigateToReportBugUri()
        {
            try
            {
                MyCursor = Cursors.Wait;

                Process.Start(new ProcessStartInfo(ReportBugURI));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers l'uri de la page web de signalement de bug.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a go to navigate to report bug uri command is valid or not.
        /// </summary>
        /// <returns>True if a go to navigate to report bug uri command is valid; false otherwise.</returns>
        private bool canNavigateToReportBugUri()
        {
            return true;
        }

        /// <summary>
        /// Go to the APP survey uri.
        /// </summary>
        private void navigateToAppSurveyUri()
        {
            try
            {
                MyCursor = Cursors.Wait;

                Process.Start(new ProcessStartInfo(AppSurveyURI));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers l'uri de la page web d'évaluation de l'application .");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a go to navigate to app survey uri command is valid or not.
        /// </summary>
        /// <returns>True if a go to navigate to app survey uri command is valid; false otherwise.</returns>
        private bool canNavigateToAppSurveyUri()
        {
            return true;
        }

        /// <summary>
        /// Go to the the editor website uri.
        /// </summary>
        private void navigateToEditorWebsiteUri()
        {
            try
            {
                MyCursor = Cursors.Wait;

                Process.Start(new ProcessStartInfo(EditorURI));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers l'uri du site web de l'éditeur.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a go to navigate to editor website uri command is valid or not.
        /// </summary>
        /// <returns>True if a go to navigate to editor website uri command is valid; false otherwise.</returns>
        private bool canNavigateToEditorWebsiteUri()
        {
            return true;
        }

        /// <summary>
        /// Go to the facebook app's page uri.
        /// </summary>
        private void navigateToFacebookPageUri()
        {
            try
            {
                MyCursor = Cursors.Wait;

                Process.Start(new ProcessStartInfo(FacebookURI));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible de naviguer vers l'uri de la page facebook.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a go to navigate to facebook uri page command is valid or not.
        /// </summary>
        /// <returns>True if a go to navigate to facebook uri page command is valid; false otherwise.</returns>
        private bool canNavigateToFacebookPageUri()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Close the application calling the closeApplicationAsked event.
        /// </summary>
        private void closeApplication()
        {
            try
            {
                // The cursor is never set back here, because closing is expected to end the
                // window.
                MyCursor = Cursors.Wait;

                // If no handler is attached, the command does nothing.
                if (_closeApplicationAsked != null)
                {
                    _closeApplicationAsked(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Erreur de fermeture de l'application.");
            }
        }
        /// <summary>
        /// Gets a value indicating whether a close application command is valid or not.
        /// </summary>
        /// <returns>True if a close application command is valid; false otherwise.</returns>
        private bool canCloseApplication()
        {
            return true;
        }

        /// <summary>
        /// Show the about box application.
        /// </summary>
        private void showAboutBox()
        {
            // The veil stays up for the whole modal about box, as ShowDialog blocks until it
            // closes.
            IsGrayVeilVisible = true;
            new AboutBox(IsBetaTestMode, AppVersionType, AppVersionNum, CopyrightText)
            {
                ShowInTaskbar = true
            }.ShowDialog();
            IsGrayVeilVisible = false;
        }

        /// <summary>
        /// Gets a value indicating whether a about box command is valid or not.
        /// </summary>
        /// <returns>True if a about box command is valid; false otherwise.</returns>
        private bool canShowAboutBox()
        {
            return true;
        }

        /// <summary>
        /// Indicates to event manager to show the gray veil effect in parent grid.
        /// </summary>
        /// <param name="baseViewModel">A base ViewModel.</param>
        /// <param name="e">Storage of event parameter.</param>
        private void grayVeilVisible(object baseViewModel, MyEventArgs e)
        {
            IsGrayVeilVisible = true;
        }

        /// <summary>
        /// Indicates to event manager to hide the gray veil effect in parent grid.
        /// </summary>
        /// <param name="baseViewModel">A base ViewModel.</param>
        /// <param name="e">Storage of event parameter.</param>
        private void grayVeilHidden(object baseViewModel, MyEventArgs e)
        {
            IsGrayVeilVisible = false;
        }

        /// <summary>
        /// Occurs when a property of the current ViewModel changes.
        /// </summary>
        /// <param name="sender">A BaseViewModel object.</param>
        /// <param name="e">Storage of event parameter.</param>
        private void CurrentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Execute the shortcut of the specified TabItem type of setParameters command of Password ViewModel.
        /// </summary>
        /// <param name="initialTabItemSelected">The TabItem type to select.</param>
        private void setParametersShortcutPasswordVM(
            PasswordParametersSettingView.TabItemType initialTabItemSelected)
        {
            try
            {
                MyCursor = Cursors.Wait;

                // Every shortcut does nothing when the current model is not the password module.
                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    switch (initialTabItemSelected)
                    {
                        case PasswordParametersSettingView.TabItemType.FTP:
                            passwordViewModel.SetParametersFtpCommand.Execute(null);
                            break;
                        // Any tab type other than FTP opens the general parameters.
                        default:
                            passwordViewModel.SetParametersGeneralCommand.Execute(null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour l'éxecution de la commande du paramétrage du module Password.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a the specified TabItem type of setParameters  command of Password ViewModel is valid or not.
        /// </summary>
        /// <param name="initialTabItemSelected">The TabItem type to select.</param>
        /// <returns>True if a the specified TabItem type of setParameters  command of Password ViewModel is valid; false otherwise.</returns>
        private bool canSetParametersShortcutPasswordVM(
            PasswordParametersSettingView.TabItemType initialTabItemSelected)
        {
            try
            {
                // When the password module is not shown, CanExecute is false, so the shortcut keys
                // are disabled.
                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    switch (initialTabItemSelected)
                    {
                        case PasswordParametersSettingView.TabItemType.FTP:
                            return passwordViewModel.SetParametersFtpCommand.CanExecute(null);
                        default:
                            return passwordViewModel.SetParametersGeneralCommand.CanExecute(null);
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors while CanExecute is being checked are reported and end as false, so the
                // command is turned off.
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour obtenir la valeur d'autorisation d'éxécuter la commande du paramétrage du module Password.");
                return false;
            }
        }

        /// <summary>
        /// Execute the shortcut of save account and data command of Password ViewModel.
        /// </summary>
        private void saveAccountAndDataShortcutPasswordVM()
        {
            try
            {
                MyCursor = Cursors.Wait;

                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    passwordViewModel.SaveAccountAndDataCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour l'éxecution de la commande de sauvegarde du compte et des données.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a save account and data command of Password ViewModel is valid or not.
        /// </summary>
        /// <returns>True if a save account and data command of Password ViewModel is valid; false otherwise.</returns>
        private bool canSaveAccountAndDataShortcutPasswordVM()
        {
            try
            {
                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    return passwordViewModel.SaveAccountAndDataCommand.CanExecute(null);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour obtenir la valeur d'autorisation d'éxécuter la commande de sauvegarde du compte et des données.");
                return false;
            }
        }

        /// <summary>
        /// Execute the shortcut of restore account and data command of Password ViewModel.
        /// </summary>
        private void restoreAccountAndDataShortcutPasswordVM()
        {
            try
            {
                MyCursor = Cursors.Wait;

                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    passwordViewModel.RestoreAccountAndDataCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour l'éxecution de la commande de restauration du compte et des données.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a restore account and data command of Password ViewModel is valid or not.
        /// </summary>
        /// <returns>True if a restore account and data command of Password ViewModel is valid; false otherwise.</returns>
        private bool canRestoreAccountAndDataShortcutPasswordVM()
        {
            try
            {
                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    return passwordViewModel.RestoreAccountAndDataCommand.CanExecute(null);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour obtenir la valeur d'autorisation d'éxécuter la commande de restauration du compte et des données.");
                return false;
            }
        }

        /// <summary>
        /// Execute the shortcut of reset application command of Password ViewModel.
        /// </summary>
        private void resetApplicationShortcutPasswordVM()
        {
            try
            {
                MyCursor = Cursors.Wait;

                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    passwordViewModel.ResetApplicationCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour l'éxecution de la commande de réinitialisation de l'application.");
            }
            finally
            {
                MyCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a reset application command of Password ViewModel is valid or not.
        /// </summary>
        /// <returns>True if a reset application command of Password ViewModel is valid; false otherwise.</returns>
        private bool canResetApplicationShortcutPasswordVM()
        {
            try
            {
                PasswordViewModel passwordViewModel = CurrentViewModel as PasswordViewModel;
                if (passwordViewModel != null)
                {
                    return passwordViewModel.ResetApplicationCommand.CanExecute(null);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "Impossible d'executer le raccourci PasswordViewModel, pour obtenir la valeur d'autorisation d'éxécuter la commande de réinitialisation de l'application.");
                return false;
            }
        }

        /// <summary>
        /// Saves the current user infos to the app data directory.
        /// </summary>
        /// <param name="currentUser">The current user.</param>
        /// <param name="isBetaTestMode">The flag indicating if the app is on beta test mode.</param>
        private void SaveCurrentUserInfos(UserInfosEntity currentUser, bool isBetaTestMode)
        {
            try
            {
                // The user object must really be the subtype for the mode in use, or the cast
                // throws InvalidCastException, which goes back to the caller.
                if (isBetaTestMode)
                {
                    _transverseLogic.SaveBetaTesterInfos((BetaTesterInfosDataEntity)currentUser);
                }
                else
                {
                    _transverseLogic.SaveUserInfos((AppUserInfosEntity)currentUser);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Show a message alert box when there is functionality blocking in current user blacklist profile informations fetching from cloud services.
        /// </summary>
        /// <param name="blackListInfo">The blacklist informations of the functionality.</param>
        /// <param name="functionnalityText">THe blacklist functionality text.</param>
        private void blackListAlertMessageBox(KeyValuePair<BlackListType, string> blackListInfo, string functionnalityText)
        {
            // A type that is neither Blocking nor Warning gets an empty caption and the
            // information icon.
            string caption = string.Empty;
            MessageBoxImage messageImg = MessageBoxImage.Information;
            if (blackListInfo.Key == BlackListType.BLOCKING)
            {
                caption = "Blocage";
                messageImg = MessageBoxImage.Hand;
            }
            else if (blackListInfo.Key == BlackListType.WARNING)
            {
                caption = "Avertissement";
                messageImg = MessageBoxImage.Warning;
            }

            // With a feature text the caption becomes "Blocage : application X"; without one it is
            // just the type word.
            caption = !string.IsNullOrEmpty(functionnalityText) ? caption + " : " + functionnalityText : caption;
            // The message text is trimmed; a null message would throw here.
            new MyMessageBox(blackListInfo.Value.Trim(), caption, MessageBoxButton.OK, messageImg)
            {
                ShowInTaskbar = true
            }.ShowDialog();
        }

        #endregion

    }
}
