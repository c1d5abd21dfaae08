/*
 * Runs the desktop application's startup: it shows a splash screen with progress messages, prunes
 * old log files, asks a web service for the latest version number, then loads the locally stored
 * user profile and opens either the main window or a registration dialog. Pre-release builds
 * (ALPHA, BETA, RC) work from the beta tester profile and FINAL builds from the app user profile,
 * and each copies the other profile over when only that one exists. Before the main window opens,
 * the user's start is reported to a web service, and a blacklist is fetched and matched against
 * the user's id, email and IP. Language changes raised by either view model swap the merged
 * language resource dictionary, and closing goes through one handler that checks for unsaved data
 * before shutdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using BusinessEntities.TransverseEntities;
using BusinessLogicLayer.TransverseBLL;
using BusinessLogicLayer.Utils;
using Home.Common;
using Home.Common.SplashScreen;
using Home.Utils;
using Home.ViewModels;
using Home.Views;

namespace Home
{
    public partial class App : Application
    {
        /// <summary>
        /// Created during startup, after the update check; the save, blacklist and culture lookups
        /// in the later methods all go through it.
        /// </summary>
        private ITransverseLogic _transverseLogic;
        private Version _appVersionNum;
        /// <summary>
        /// Set only when the web version string passes the checks in startup; read again in
        /// launchMainView to start the installer and sent with the start report.
        /// </summary>
        private bool _hasNewVersionAvailable;
        private string _webUpdateVersionNum;
        /// <summary>
        /// Zero-based index of the update server that answered, filled as an out value by the
        /// version request; shown one-based on the splash and passed on to the installer.
        /// </summary>
        private int _appUpdateFolderUriIndex;
        private MainViewModel _mainViewModel;
        private MainWindow _mainWindow;
        /// <summary>
        /// Selects which profile type startup uses and whether user data is sent to the web
        /// service; ALPHA, BETA and RC switch startup to the beta tester flow.
        /// </summary>
        private AppVersionType _appVersionType = AppVersionType.FINAL;
        private string _appName = Home.Properties.Settings.Default.ApplicationName;
        private string _copyrightText = "© Dalrovik 2014";
        /// <summary>
        /// Empty array handed to the main view model's blacklist check in launchMainView.
        /// </summary>
        private BlackListFunctionality[] _passwordSubFunctionnalities = new BlackListFunctionality[0];

        private void application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // The splash is created first so the status messages and opacity values sent
                // through MessageListener below have a window to show on.
                Splasher.Splash = new DialogBox.SplashScreen(_copyrightText);
                Splasher.ShowSplash();
                MessageListener.Instance.ReceiveMessage("[Starting] - Démarrage de l'application");
                MessageListener.Instance.ReceiveOpacity(1d);

                _appVersionNum = Assembly.GetExecutingAssembly().GetName().Version;
                LoggerService.Log(LogModule.Application, LogType.Info, "Application started.");
                LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Application version type : {0} - version number : {1}", _appVersionType.ToString(), _appVersionNum.ToString()));

                // Hooked early so both the process exit and the application exit get logged.
                AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
                Current.Exit += CurrentApplication_Exit;
                // Each one-second pause keeps the current splash message readable; they run on the
                // UI thread inside Startup and add about three seconds to launch.
                Thread.Sleep(1000);

                MessageListener.Instance.ReceiveMessage("[Cleaning] - Suppression des fichiers obsolètes");
                LoggerService.DeleteOldLogFiles(Home.Properties.Settings.Default.LogsConservationNumberOfDays);
                Thread.Sleep(1000);

                MessageListener.Instance.ReceiveMessage("[Updating] - Recherche des mises à jour");
                _hasNewVersionAvailable = false;
                string currentVersionNum = _appVersionNum.Major.ToString() + "." + _appVersionNum.Minor.ToString() + "." + _appVersionNum.Build.ToString();
                bool isAlphaVersion = _appVersionType == AppVersionType.ALPHA;
                _webUpdateVersionNum = WebRequestService.GetWebActualVersionNumberByWebRequest(Home.Properties.Settings.Default, isAlphaVersion, out _appUpdateFolderUriIndex);
                // The index is zero-based, so the first server is shown as 1.
                MessageListener.Instance.ReceiveMessage("[Server] - Serveur de mises à jour : " + (_appUpdateFolderUriIndex + 1).ToString());
                Thread.Sleep(1000);

                // Any difference counts as new, not only a higher number: with a current "1.2.3",
                // a web value of "1.3.0" or "1.2.2" sets the flag, while an empty reply or one of
                // 11 or more characters is ignored.
                if (!string.IsNullOrEmpty(_webUpdateVersionNum) && _webUpdateVersionNum.Length < 11 && currentVersionNum != _webUpdateVersionNum)
                {
                    _hasNewVersionAvailable = true;
                    LoggerService.Log(LogModule.Application, LogType.Info, string.Format("New version of application is available ({0}).", _webUpdateVersionNum));
                }

                MessageListener.Instance.ReceiveMessage("[User checking] - Vérification des données utilisateur");
                _transverseLogic = new TransverseLogic(Home.Properties.Settings.Default.AppDataFolderName, Home.Properties.Settings.Default.DataFolderName);

                switch (_appVersionType)
                {
                    case AppVersionType.ALPHA:
                    case AppVersionType.BETA:
                    case AppVersionType.RC:
                        // An existing beta tester profile wins; otherwise an app user profile is
                        // copied field by field into a new beta tester profile and saved, so the
                        // next start takes this first branch.
                        if (_transverseLogic.IsBetaTesterInfosExist())
                        {
                            launchMainView(true, _transverseLogic.GetBetaTesterInfos());
                        }
                        else if (_transverseLogic.IsUserInfosExist())
                        {
                            UserInfosEntity existingUser = _transverseLogic.GetUserInfos();
                            if (existingUser != null)
                            {
                                BetaTesterInfosDataEntity betaTester = new BetaTesterInfosDataEntity();
                                betaTester.Id = existingUser.Id;
                                betaTester.Pseudo = existingUser.Pseudo;
                                betaTester.Firstname = existingUser.Firstname;
                                betaTester.Lastname = existingUser.Lastname;
                                betaTester.Email = existingUser.Email;
                                _transverseLogic.SaveBetaTesterInfos(betaTester);
                                launchMainView(true, betaTester);
                            }
                            else
                            {
                                // A null profile read back is handled like having no profile:
                                // registration with a fresh id.
                                BetaTesterInfosDataEntity newBetaTester = new BetaTesterInfosDataEntity();
                                newBetaTester.Id = Guid.NewGuid();
                                launchRegistrationView(newBetaTester);
                            }
                        }
                        else
                        {
                            BetaTesterInfosDataEntity newBetaTester = new BetaTesterInfosDataEntity();
                            newBetaTester.Id = Guid.NewGuid();
                            launchRegistrationView(newBetaTester);
                        }
                        break;

                    case AppVersionType.FINAL:
                    default:
                        // Mirror of the pre-release branch with the roles swapped: the app user
                        // profile wins, and a beta tester profile is copied into a new saved app
                        // user profile.
                        if (_transverseLogic.IsUserInfosExist())
                        {
                            launchMainView(false, _transverseLogic.GetUserInfos());
                        }
                        else if (_transverseLogic.IsBetaTesterInfosExist())
                        {
                            UserInfosEntity existingBetaTester = _transverseLogic.GetBetaTesterInfos();
                            if (existingBetaTester != null)
                            {
                                AppUserInfosEntity appUser = new AppUserInfosEntity();
                                appUser.Id = existingBetaTester.Id;
                                appUser.Pseudo = existingBetaTester.Pseudo;
                                appUser.Firstname = existingBetaTester.Firstname;
                                appUser.Lastname = existingBetaTester.Lastname;
                                appUser.Email = existingBetaTester.Email;
                                _transverseLogic.SaveUserInfos(appUser);
                                launchMainView(false, appUser);
                            }
                            else
                            {
                                AppUserInfosEntity newAppUser = new AppUserInfosEntity();
                                newAppUser.Id = Guid.NewGuid();
                                launchRegistrationView(newAppUser);
                            }
                        }
                        else
                        {
                            AppUserInfosEntity newAppUser = new AppUserInfosEntity();
                            newAppUser.Id = Guid.NewGuid();
                            launchRegistrationView(newAppUser);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any startup exception ends here, possibly before any window has been opened.
                ExceptionHandler.HandleException(ex, "Erreur de démarrage de l'application (1).");
            }
        }

        /// <summary>
        /// Shows the registration dialog for a profile that carries only a new Guid; its concrete
        /// type decides whether it is saved as a beta tester or an app user. Whatever the dialog
        /// returns, the application shuts down afterwards, so a newly registered user reaches the
        /// main window only on the next start.
        /// </summary>
        private void launchRegistrationView(UserInfosEntity newUser)
        {
            UserRegistrationViewModel registrationViewModel = new UserRegistrationViewModel(newUser);
            // Hooked so that picking a culture during registration switches the UI language while
            // the dialog is still open.
            registrationViewModel.CultureChanged += setLanguageDictionary;

            UserRegistrationView registrationView = new UserRegistrationView();
            registrationView.DataContext = registrationViewModel;
            // The splash fades out before the modal dialog appears.
            closeSplashScreen();
            registrationView.ShowInTaskbar = true;

            // Only an OK result saves; the same newUser instance given to the view model is the
            // object that gets saved.
            if (registrationView.ShowDialog() == MessageBoxResult.OK)
            {
                if (newUser is BetaTesterInfosDataEntity)
                {
                    BetaTesterInfosDataEntity betaTester = newUser as BetaTesterInfosDataEntity;
                    _transverseLogic.SaveBetaTesterInfos(betaTester);
                    LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Beta tester '{0}' registered ({1}). Application close.", betaTester.Pseudo, betaTester.Id.ToString()));
                }
                else if (newUser is AppUserInfosEntity)
                {
                    AppUserInfosEntity appUser = newUser as AppUserInfosEntity;
                    _transverseLogic.SaveUserInfos(appUser);
                    LoggerService.Log(LogModule.Application, LogType.Info, string.Format("App user '{0}' registered ({1}). Application close.", appUser.Pseudo, appUser.Id.ToString()));
                }

                // Welcome text is the title followed by two paragraphs, each set apart by a blank
                // line, all read by resource key.
                StringBuilder welcomeMessage = new StringBuilder(ResourceDictionaryHelper.GetResourceString("appMsgWelcomeTitle"));
                welcomeMessage.Append(Environment.NewLine);
                welcomeMessage.Append(Environment.NewLine);
                welcomeMessage.Append(ResourceDictionaryHelper.GetResourceString("appMsgWelcome1"));
                welcomeMessage.Append(Environment.NewLine);
                welcomeMessage.Append(Environment.NewLine);
                welcomeMessage.Append(ResourceDictionaryHelper.GetResourceString("appMsgWelcome2"));

                new DialogBox.MyMessageBox(welcomeMessage.ToString(), ResourceDictionaryHelper.GetResourceString("appMsgWelcomeCaption"), MessageBoxButton.OK, MessageBoxImage.Asterisk) { ShowInTaskbar = true }.ShowDialog();
            }
            else if (newUser is BetaTesterInfosDataEntity)
            {
                LoggerService.Log(LogModule.Application, LogType.Info, "Beta tester doesn't want registered his account. Application close.");
            }
            else if (newUser is AppUserInfosEntity)
            {
                LoggerService.Log(LogModule.Application, LogType.Info, "App user doesn't want registered his account. Application close.");
            }

            // Reached after OK, cancel or any other dialog result.
            Current.Shutdown();
        }

        private void launchMainView(bool isBetaTestVersion, UserInfosEntity user)
        {
            // The start report and the blacklist check both run before the main view model is
            // built, so any blacklist matches are already stored when the view model checks its
            // functionalities.
            MessageListener.Instance.ReceiveMessage("[User] - Traitement des données utilisateur");
            logStartingAppUserInfosByWebRequest(user.Id, user.Pseudo, user.Email);

            MessageListener.Instance.ReceiveMessage("[ACL] - Mise à jour des accès");
            checkUserBlackList(user.Id, user.Email);

            // This gives BetaTestReportBugUri?id=<guid>&pseudo=<URL-encoded pseudo>&app=<ApplicationName>; the
            // survey link below has the same shape.
            StringBuilder reportBugUri = new StringBuilder(Home.Properties.Settings.Default.BetaTestReportBugUri);
            reportBugUri.Append("?id=");
            reportBugUri.Append(user.Id.ToString());
            reportBugUri.Append("&pseudo=");
            reportBugUri.Append(WebUtility.UrlEncode(user.Pseudo));
            reportBugUri.Append("&app=");
            reportBugUri.Append(Home.Properties.Settings.Default.ApplicationName);

            StringBuilder surveyUri = new StringBuilder(Home.Properties.Settings.Default.AppSurveyUri);
            surveyUri.Append("?id=");
            surveyUri.Append(user.Id.ToString());
            surveyUri.Append("&pseudo=");
            surveyUri.Append(WebUtility.UrlEncode(user.Pseudo));
            surveyUri.Append("&app=");
            surveyUri.Append(Home.Properties.Settings.Default.ApplicationName);

            _mainViewModel = new MainViewModel(user, isBetaTestVersion, reportBugUri.ToString(), surveyUri.ToString(), _appVersionType, _appVersionNum, _copyrightText);
            // Both the view model's close request and the window's Closed event lead into
            // closeApplication.
            _mainViewModel.CloseApplicationAsked += closeApplication;
            _mainViewModel.CultureChanged += setLanguageDictionary;

            _mainWindow = new MainWindow(_appName, _appVersionType, _appVersionNum, _copyrightText);
            _mainWindow.Closed += closeApplication;
            _mainWindow.DataContext = _mainViewModel;

            // The main window is shown only after the splash has faded out.
            closeSplashScreen();
            _mainWindow.Show();

            // The installer starts after the window is visible, using the same server index that
            // supplied the version number.
            if (_hasNewVersionAvailable && !string.IsNullOrEmpty(_webUpdateVersionNum))
            {
                _mainViewModel.LaunchAppUpdateInstaller(_webUpdateVersionNum, _appUpdateFolderUriIndex);
            }

            // After the functionality check, the password view is opened automatically whenever
            // its command allows it.
            _mainViewModel.CheckFunctionnalitiesInCurrentUserBlackList(_passwordSubFunctionnalities);
            if (_mainViewModel.GoPasswordCaseCommand.CanExecute(null))
            {
                _mainViewModel.GoPasswordCaseCommand.Execute(null);
            }
        }

        /// <summary>
        /// Reports the start (version, update flag, user id, pseudo and email) to a web service
        /// except in ALPHA builds, which only show a notice for two seconds. Failures are logged
        /// and swallowed so startup carries on without the service.
        /// </summary>
        private void logStartingAppUserInfosByWebRequest(Guid userGuid, string userPseudo, string userEmail)
        {
            try
            {
                if (_appVersionType != AppVersionType.ALPHA)
                {
                    WebRequestService.LogStartingAppUserInfosByWebRequest(Home.Properties.Settings.Default.LogStartingAppUserInfosWebServiceUri, _appVersionNum, _hasNewVersionAvailable, userGuid, userPseudo, userEmail);
                }
                else
                {
                    MessageListener.Instance.ReceiveMessage("Version ALPHA (DEV) : données utilisateur non envoyées !");
                    Thread.Sleep(2000);
                }
                LoggerService.Log(LogModule.Application, LogType.Info, "Treatment of user informations done.");
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.Application, LogType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fetches the blacklist from the web, falling back to the locally saved copy, decrypts it
        /// and stores every active entry that matches the current user in
        /// UserBlackListedServiceUtils.BlackListInfoOfCurrentUser. Every failure is logged and
        /// startup continues.
        /// </summary>
        private void checkUserBlackList(Guid userGuid, string userEmail)
        {
            try
            {
                List<UserBlackListed> blackList = null;
                try
                {
                    // A failed fetch is treated as null so the local copy is used instead.
                    blackList = WebRequestService.GetUsersBlackListed(Home.Properties.Settings.Default.GetUsersBlackListedFileUri);
                }
                catch (Exception ex)
                {
                    blackList = null;
                    LoggerService.Log(LogModule.Application, LogType.Error, ex.Message);
                }

                if (blackList != null)
                {
                    // A fresh web list replaces the local copy, so the fallback always reads the
                    // last list fetched successfully.
                    _transverseLogic.SaveUsersBlackList(blackList);
                    LoggerService.Log(LogModule.Application, LogType.Info, "Web users black list used.");
                }
                else
                {
                    blackList = _transverseLogic.GetUsersBlackList();
                    LoggerService.Log(LogModule.Application, LogType.Info, "Local users black list used.");
                }

                // Decryption applies to either source; a null result ends the check with nothing
                // stored.
                blackList = _transverseLogic.DecryptUsersBlackListed(blackList);
                if (blackList == null)
                {
                    return;
                }

                string userIp = null;
                try
                {
                    userIp = WebRequestService.GetUserIp(Home.Properties.Settings.Default.GetUserIpWebServiceUri);
                }
                catch (Exception ex)
                {
                    userIp = null;
                    LoggerService.Log(LogModule.Application, LogType.Error, ex.Message);
                }
                // An unreachable IP service leaves an empty string, which turns IP matching off
                // below.
                userIp = userIp ?? string.Empty;

                List<UserBlackListed> currentUserEntries = new List<UserBlackListed>();
                foreach (UserBlackListed entry in blackList)
                {
                    // Defaults to today, so an entry with a missing or malformed start date is
                    // active right away.
                    DateTime startDate = DateTime.Now;
                    // Expects eight characters read as year (4), month (2) and day (2); any part
                    // that fails to parse stays 0 and keeps the default.
                    if (!string.IsNullOrEmpty(entry.Stdt) && entry.Stdt.Length == 8)
                    {
                        try
                        {
                            int year = 0;
                            int month = 0;
                            int day = 0;
                            int.TryParse(entry.Stdt.Substring(0, 4), out year);
                            int.TryParse(entry.Stdt.Substring(4, 2), out month);
                            int.TryParse(entry.Stdt.Substring(6, 2), out day);
                            if (year > 0 && month > 0 && day > 0)
                            {
                                // Out-of-range parts such as month 13 make the DateTime
                                // constructor throw, which the catch below turns back into today.
                                startDate = new DateTime(year, month, day);
                            }
                        }
                        catch (Exception)
                        {
                            startDate = DateTime.Now;
                            LoggerService.Log(LogModule.Application, LogType.Error, "Error in convert blacklist entry start date from string to datetime.");
                        }
                    }

                    // Entries whose Iacv equals this exact string, or whose start date is after
                    // today, are skipped.
                    if (entry.Iacv == "PasDuToutMan" || startDate.Date > DateTime.Now.Date)
                    {
                        continue;
                    }

                    // Both sides are trimmed and compared case-sensitively; an empty value on
                    // either side never matches.
                    bool matchesEmail = !string.IsNullOrEmpty(entry.AppEmail) && !string.IsNullOrEmpty(userEmail) && entry.AppEmail.Trim() == userEmail.Trim();
                    bool matchesIp = !string.IsNullOrEmpty(entry.IpAddress) && !string.IsNullOrEmpty(userIp) && entry.IpAddress.Trim() == userIp.Trim();
                    // A single match on id, email or IP is enough to attach the entry to the
                    // current user.
                    if (entry.AppId == userGuid || matchesEmail || matchesIp)
                    {
                        currentUserEntries.Add(entry);
                        LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Current user black list entry : Functionnality = {0} - Type = {1}", entry.Fonctionality.ToString(), entry.Type.ToString()));
                    }
                }

                // With no match, the stored list is left as it was.
                if (currentUserEntries.Count > 0)
                {
                    UserBlackListedServiceUtils.BlackListInfoOfCurrentUser = currentUserEntries;
                }
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.Application, LogType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fades the splash from 0.9 down to 0.1 opacity in nine 30 ms steps (about 270 ms) on the
        /// calling thread, then closes it.
        /// </summary>
        private void closeSplashScreen()
        {
            for (int step = 9; step > 0; step--)
            {
                MessageListener.Instance.ReceiveOpacity(step / 10d);
                Thread.Sleep(30);
            }
            Splasher.CloseSplash();
        }

        /// <summary>
        /// Handler for CultureChanged from either view model: it reads that model's user, looks up
        /// the culture and replaces the merged language dictionary, falling back to en-US when the
        /// file cannot be loaded.
        /// </summary>
        private void setLanguageDictionary(object viewModel, EventArgs e)
        {
            try
            {
                UserInfosEntity user = null;
                if (viewModel is MainViewModel)
                {
                    user = ((MainViewModel)viewModel).CurrentUser;
                }
                else if (viewModel is UserRegistrationViewModel)
                {
                    user = ((UserRegistrationViewModel)viewModel).NewUser;
                }

                // A CultureId of 0 is treated as no culture chosen, so nothing changes.
                if (user == null || user.CultureId == 0)
                {
                    return;
                }

                CultureEntity culture = _transverseLogic.GetCultureById(user.CultureId);
                if (culture == null || culture.Language == null || culture.Country == null)
                {
                    return;
                }

                // Language "fr" with country "FR" gives ..\..\Languages\Language.fr-FR.xaml; the
                // case changes keep the file name in the same form whatever case the stored codes
                // have.
                string dictionaryPath = "..\\..\\Languages\\Language." + culture.Language.Code.ToLower() + "-" + culture.Country.Code2.ToUpper() + ".xaml";
                try
                {
                    ResourceDictionary languageDictionary = new ResourceDictionary();
                    // Setting Source loads the file; if that throws, the old dictionaries below
                    // have not been removed yet, so the current language stays in place.
                    languageDictionary.Source = new Uri(dictionaryPath, UriKind.Relative);

                    // Every merged dictionary flagged IsLanguageResource true is removed before
                    // the add, so language dictionaries don't pile up across changes.
                    List<ResourceDictionary> oldLanguageDictionaries = Resources.MergedDictionaries
                        .Cast<ResourceDictionary>()
                        .Where(dic => dic.Contains("IsLanguageResource") && (bool)dic["IsLanguageResource"])
                        .ToList();
                    oldLanguageDictionaries.ForEach(res => Resources.MergedDictionaries.Remove(res));

                    Resources.MergedDictionaries.Add(languageDictionary);
                    LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Set language dictionary ({0}).", dictionaryPath));
                }
                catch (System.IO.IOException ioEx)
                {
                    // Only an IOException leads to the en-US fallback; any other error reaches the
                    // outer catch, which shows a message box.
                    LoggerService.Log(LogModule.Application, LogType.Warning, string.Format("Impossible to create language dictionary : {0}.", ioEx.Message));

                    CultureEntity defaultCulture = _transverseLogic.GetCultureByLanguageCodeAndCountryCode("en", "US");
                    dictionaryPath = "..\\..\\Languages\\Language." + defaultCulture.Language.Code.ToLower() + "-" + defaultCulture.Country.Code2.ToUpper() + ".xaml";
                    try
                    {
                        ResourceDictionary defaultDictionary = new ResourceDictionary();
                        defaultDictionary.Source = new Uri(dictionaryPath, UriKind.Relative);

                        List<ResourceDictionary> oldLanguageDictionaries = Resources.MergedDictionaries
                            .Cast<ResourceDictionary>()
                            .Where(dic => dic.Contains("IsLanguageResource") && (bool)dic["IsLanguageResource"])
                            .ToList();
                        oldLanguageDictionaries.ForEach(res => Resources.MergedDictionaries.Remove(res));

                        Resources.MergedDictionaries.Add(defaultDictionary);
                        LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Set default language dictionary ({0}).", dictionaryPath));
                    }
                    catch (System.IO.IOException defaultIoEx)
                    {
                        // If en-US also fails, the previous language dictionaries remain and only
                        // a warning is logged.
                        LoggerService.Log(LogModule.Application, LogType.Warning, string.Format("Impossible to create default language dictionary : {0}.", defaultIoEx.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.Application, LogType.Warning, string.Format("Set language dictionary : {0}", ex.Message));
                MessageBox.Show(string.Format("{0} {1}", "Erreur de réglage du langage de l'application. ", ex.Message), "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Called by both the view model's close request and the window's Closed event; the first
        /// call detaches the Closed event, so the save check runs once. Shutdown runs in finally,
        /// so the application exits even if saving fails.
        /// </summary>
        private void closeApplication(object mainViewModel, EventArgs e)
        {
            try
            {
                _mainWindow.Closed -= closeApplication;
                LoggerService.Log(LogModule.Application, LogType.Info, "Application will be stopped : checking for save data.");
                if (_mainViewModel != null)
                {
                    _mainViewModel.CheckForSaveData();
                }
            }
            catch (Exception ex)
            {
                LoggerService.Log(LogModule.Application, LogType.Info, string.Format("Application stop error : {0}", ex.Message));
                MessageBox.Show(string.Format("{0} {1}", "Erreur de fermeture de l'application. ", ex.Message), "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                Current.Shutdown();
            }
        }

        private void CurrentApplication_Exit(object sender, ExitEventArgs e)
        {
            // Exit handlers only log; the empty catches keep a logging failure from interrupting
            // shutdown.
            try
            {
                LoggerService.Log(LogModule.Application, LogType.Info, "Application stopped.");
            }
            catch (Exception)
            {
            }
        }

        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            try
            {
                LoggerService.Log(LogModule.Application, LogType.Info, "Current domain process stopped.");
            }
            catch (Exception)
            {
            }
        }
    }
}
