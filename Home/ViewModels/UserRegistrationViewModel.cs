/*
 * Backs a registration form that edits a supplied user entity: its pseudo, its culture and the
 * title text. Construction loads all cultures through TransverseLogic, replaces a culture id of 0
 * with en-US when that culture exists, and sets the titles. Setting CultureIdSelected writes into
 * the user, raises CultureChanged and refreshes the flag image. Setting Pseudo trims it, runs
 * checkPseudo and enables or disables the validation button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using BusinessEntities.TransverseEntities;
using BusinessLogicLayer.TransverseBLL;
using Home.Common;
using Home.Properties;

namespace Home.ViewModels
{
    internal class UserRegistrationViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Built in the constructor from two folder names in Settings and used for every culture
        /// lookup.
        /// </summary>
        private ITransverseLogic _transverseLogic;

        /// <summary>
        /// Static, so one flag is shared by all instances. Within a process, only the first
        /// CultureIdSelected read that finds a handler attached fires CultureChanged this way.
        /// </summary>
        private static bool _firstLoadingCultureDone;
        /// <summary>
        /// The entity being edited. Pseudo and CultureIdSelected read and write it directly rather
        /// than keeping copies.
        /// </summary>
        private UserInfosEntity _newUser;
        private List<CultureEntity> _culturesAvailable;
        private string _registrationTitle;
        private string _registrationSubtitle;
        private string _pseudoMessage;
        private bool _isValidationButtonEnabled;

        #endregion

        #region Constructor

        public UserRegistrationViewModel(UserInfosEntity user)
        {
            // A null user is rejected up front because every property below dereferences _newUser.
            if (user == null) throw new NullReferenceException("UserInfosDataEntity user = null");

            this._newUser = user;

            this._transverseLogic = new TransverseLogic(Settings.Default.AppDataFolderName, Settings.Default.DataFolderName);
            this._culturesAvailable = this._transverseLogic.GetAllCultures();

            // A culture id of 0 means no culture is chosen. If no en/US culture is found, the id
            // stays 0.
            if (_newUser.CultureId == 0)
            {
                var cult = this._transverseLogic.GetCultureByLanguageCodeAndCountryCode("en", "US");
                if (cult != null) _newUser.CultureId = cult.Id;
            }

            // Must follow the assignment of _newUser, since setTitle picks its text from the
            // user's runtime type.
            this.setTitle();
        }

        #endregion

        #region Properties

        public UserInfosEntity NewUser
        {
            get { return this._newUser; }
            set
            {
                this._newUser = value;
                OnPropertyChanged("NewUser");
            }
        }

        public int CultureIdSelected
        {
            get
            {
                // The flag is set only when a handler is present, so a read with no handler
                // attached leaves the one-time event for a later read.
                if (!_firstLoadingCultureDone && this._cultureChanged != null)
                {
                    _firstLoadingCultureDone = true;
                    _cultureChanged(this, EventArgs.Empty);
                }

                // Re-fetches the title strings on every read, and raises PropertyChanged for both
                // titles each time.
                this.setTitle();

                return this._newUser.CultureId;
            }
            set
            {
                this._newUser.CultureId = value;

                // CultureChanged fires before the PropertyChanged notifications below, so handlers
                // run while bindings still show the old flag.
                if (this._cultureChanged != null) this._cultureChanged(this, EventArgs.Empty);

                OnPropertyChanged("CultureIdSelected");
                // The flag image is computed, so it needs its own notification. Its getter reads
                // CultureIdSelected, which calls setTitle again.
                OnPropertyChanged("CultureSelectedImageSource");

                OnPropertyChanged("NewUser");
            }
        }

        public BitmapImage CultureSelectedImageSource
        {
            get
            {
                // Reads through CultureIdSelected rather than _newUser, so this getter can also
                // trigger the one-time CultureChanged event.
                var cult = this._transverseLogic.GetCultureById(this.CultureIdSelected);

                // For example, a culture whose country Code2 is FR gives Flags/FR.jpg. A missing
                // culture, country or code gives unknow.jpg.
                if (cult != null && cult.Country != null && !String.IsNullOrEmpty(cult.Country.Code2))
                    return new BitmapImage(new Uri("/Kipipass;component/Resources/Images/Flags/" + cult.Country.Code2 + ".jpg", UriKind.Relative));
                else
                    return new BitmapImage(new Uri("/Kipipass;component/Resources/Images/Flags/unknow.jpg", UriKind.Relative));
            }
        }

        public List<CultureEntity> CulturesAvailable
        {
            get { return this._culturesAvailable; }
            set
            {
                this._culturesAvailable = value;
                OnPropertyChanged("CulturesAvailable");
            }
        }

        public string Pseudo
        {
            get { return this._newUser.Pseudo; }
            set
            {
                // A null value makes Trim throw. The trimmed text is stored, so checkPseudo never
                // counts leading or trailing spaces: "  abc " has length 3 and fails.
                this._newUser.Pseudo = value.Trim();               

                // Re-evaluated on every edit, so the button state always matches the current text.
                this.IsValidationButtonEnabled = this.checkPseudo();

                OnPropertyChanged("Pseudo");
            }
        }

        public string RegistrationTitle
        {
            get { return this._registrationTitle; }
            set
            {
                this._registrationTitle = value;
                OnPropertyChanged("RegistrationTitle");
            }
        }

        public string RegistrationSubtitle
        {
            get { return this._registrationSubtitle; }
            set
            {
                this._registrationSubtitle = value;
                OnPropertyChanged("RegistrationSubtitle");
            }
        }

        public string PseudoMessage
        {
            get { return this._pseudoMessage; }
            set
            {
                this._pseudoMessage = value;
                OnPropertyChanged("PseudoMessage");
            }
        }

        public bool IsValidationButtonEnabled
        {
            get { return this._isValidationButtonEnabled; }
            set
            {
                this._isValidationButtonEnabled = value;
                OnPropertyChanged("IsValidationButtonEnabled");
            }
        }

        #endregion

        #region Events

        private event EventHandler _cultureChanged;
        /// <summary>
        /// Raised whenever the culture id is set, and once more on the first qualifying
        /// CultureIdSelected read in the process.
        /// </summary>
        public event EventHandler CultureChanged
        {
            add { _cultureChanged += value; }
            remove { _cultureChanged -= value; }
        }

        #endregion

        #region Functions

        private void setTitle()
        {
            // The beta type is tested first, so an object matching both types gets the beta texts.
            // An entity of neither type keeps its previous titles.
            if (this._newUser is BetaTesterInfosDataEntity)
            {
                this.RegistrationTitle = ResourceDictionaryHelper.GetResourceString("usrvmBetaUserTitle");
                this.RegistrationSubtitle = ResourceDictionaryHelper.GetResourceString("usrvmBetaUserSubTitle1") + " " + Settings.Default.ApplicationName +
                                            " " + ResourceDictionaryHelper.GetResourceString("usrvmBetaUserSubTitle2");
            }
            else if (this._newUser is AppUserInfosEntity)
            {
                this.RegistrationTitle = ResourceDictionaryHelper.GetResourceString("usrvmNormalUserTitle");
                this.RegistrationSubtitle = ResourceDictionaryHelper.GetResourceString("usrvmNormalUserSubTitle1") + " " + Settings.Default.ApplicationName +
                                            ResourceDictionaryHelper.GetResourceString("usrvmNormalUserSubTitle2");
            }
        }

        /// <summary>
        /// Checks the pseudo.
        /// </summary>
        /// <returns></returns>
        private bool checkPseudo()
        {
            // Clears any earlier error first, so an empty or valid pseudo shows no message.
            this.PseudoMessage = String.Empty;

            // An empty pseudo disables the button silently, 1 to 3 characters disable it and show
            // an error, and 4 or more enable it. For example, "abc" fails and "abcd" passes.
            if (String.IsNullOrEmpty(this.Pseudo))
            {
                return false;
            }
            else if (this.Pseudo.Length < 4)
            {
                this.PseudoMessage = ResourceDictionaryHelper.GetResourceString("usrvmMsgErrorPseudo");
                return false;
            }

            return true;
        }

        #endregion
    }
}
