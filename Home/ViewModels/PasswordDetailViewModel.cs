/*
 * Presents one password entry for editing and exposes actions on it as commands. Each bindable
 * property reads from and writes straight into the wrapped entity, then raises a change
 * notification; GeneralMessage is the only bindable text kept outside it. Deleting first asks for
 * confirmation in a modal dialog, then raises OnDeletePassordEntryAsked so that subscribers do the
 * actual removal. The two copy commands put the login or password on the clipboard and are
 * disabled while that value is null or empty. The constructor must receive a non-null entity, and
 * every member relies on that one shared instance.
 */
using System;
using System.Windows;
using BusinessEntities.PasswordEntities;
using Home.Common;
using System.Windows.Input;
using BusinessLogicLayer.Utils;
using Home.DialogBox;
using Home.Utils;

namespace Home.ViewModels {

    class PasswordDetailViewModel : BaseViewModel {

        /// <summary>
        /// Assigned once in the constructor and never replaced, so any change made through the
        /// setters is visible to every other holder of the same entity object.
        /// </summary>
        private readonly PasswordEntity _myPasswordEntity;
        /// <summary>
        /// Read and written only through IsNewPasswordEntity, which raises no change notification,
        /// so bound controls do not see later changes to it.
        /// </summary>
        private bool isNewPasswordEntity;
        private string generalMessage;

        #region Constructor -----------------------------------------------
        public PasswordDetailViewModel(PasswordEntity entity) {
            // Rejects a null entity at construction, so the properties can dereference
            // _myPasswordEntity without checks.
            if(entity == null) {
                throw new NullReferenceException("PasswordEntity entity = null");
            }
            _myPasswordEntity = entity;
        }
        #endregion /Constructors ------------------------------------------

        #region Properties -----------------------------------------------
        public PasswordEntity MyPasswordEntity {
            get { return _myPasswordEntity; }
        }

        public bool IsNewPasswordEntity {
            get { return isNewPasswordEntity; }
            set { isNewPasswordEntity = value; }
        }

        public int Id {
            get { return _myPasswordEntity.Id; }
            set {
                // Every setter writes first and notifies afterwards, with no equality check, so
                // setting an unchanged value still raises the notification.
                _myPasswordEntity.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Title {
            get { return _myPasswordEntity.Title; }
            set {
                _myPasswordEntity.Title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Login {
            get { return _myPasswordEntity.Login; }
            set {
                _myPasswordEntity.Login = value;
                OnPropertyChanged("Login");
            }
        }

        public string Pswd {
            get { return _myPasswordEntity.Pswd; }
            set {
                _myPasswordEntity.Pswd = value;
                OnPropertyChanged("Pswd");
            }
        }

        public string Url {
            get { return _myPasswordEntity.Url; }
            set {
                _myPasswordEntity.Url = value;
                OnPropertyChanged("Url");
            }
        }

        public string Description {
            get { return _myPasswordEntity.Description; }
            set {
                _myPasswordEntity.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public string GeneralMessage {
            get { return generalMessage; }
            set {
                generalMessage = value;
                OnPropertyChanged("GeneralMessage");
            }
        }
        #endregion /Properties --------------------------------------------

        #region Delegates -------------------------------------------------
        // 1) Define a private event to hold the subscribers.
        private event EventHandler<DeletePasswordAskedEventArgs> onDeletePassordEntryAsk;
        // 2) Define the event using the EventHandler<T> class
        public event EventHandler<DeletePasswordAskedEventArgs> OnDeletePassordEntryAsked {
            // The public accessors forward to the private event, so subscribers can attach and
            // detach while only this class can raise it.
            add { onDeletePassordEntryAsk += value; }
            remove { onDeletePassordEntryAsk -= value; }
        }
        #endregion /Delegates ----------------------------------------------

        #region Commands -----------------------------------------------

        public ICommand DeleteCommand {
            get {
                if(_deleteCommand == null) {
                    // Created lazily on first access and cached, so bindings always get the same
                    // instance; canDeletePasswordEntry always returns true, so deletion is never
                    // disabled.
                    _deleteCommand = new Command(() => deletePasswordEntry(),
                                                    () => canDeletePasswordEntry());
                }
                return _deleteCommand;
            }
        }
        private ICommand _deleteCommand;

        public ICommand CopyUsernameCommand {
            get {
                if(_copyUsernameCommand == null) {
                    _copyUsernameCommand = new Command(() => copyUsername(),
                                                    () => canCopyUsername());
                }
                return _copyUsernameCommand;
            }
        }
        private ICommand _copyUsernameCommand;

        public ICommand CopyPasswordCommand {
            get {
                if(_copyPasswordCommand == null) {
                    _copyPasswordCommand = new Command(() => copyPassword(),
                                                    () => canCopyPassword());
                }
                return _copyPasswordCommand;
            }
        }
        private ICommand _copyPasswordCommand;

        #endregion /Commands ---------------------------------

        #region CommandMethods --------------------------------------------
        private void deletePasswordEntry() {
            try {
                LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Delete password entry asked.");

                MyMessageBox mmbDel = new MyMessageBox(
                        string.Format(ResourceDictionaryHelper.GetResourceString("pdvmDeleteEntryConfirmMsg"), _myPasswordEntity.Title),
                        ResourceDictionaryHelper.GetResourceString("pdvmDeleteEntryConfirmTitle"),
                        MessageBoxButton.YesNo, MessageBoxImage.Question);
                // The veil is shown before the modal dialog opens and hidden once it returns.
                // Whether the answer is Yes or No, or an error is raised, it ends up hidden.
                GrayVeilVisible();
                mmbDel.ShowInTaskbar = true;
                // ShowDialog blocks until the dialog closes; only a Yes result leads to the event,
                // and any other result is logged as refused.
                if(mmbDel.ShowDialog() == MessageBoxResult.Yes) {
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Delete password entry confirmed.");
                    // With no subscribers, a confirmed deletion changes nothing beyond the log
                    // entry.
                    if(onDeletePassordEntryAsk != null) {
                        // The arguments carry the wrapped entity so a handler can identify which
                        // entry to remove.
                        onDeletePassordEntryAsk(this, new DeletePasswordAskedEventArgs(_myPasswordEntity));
                    }
                }
                else {
                    LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Info, "Delete password entry refused.");
                }
                GrayVeilHidden();
            }
            catch(Exception ex) {
                GrayVeilHidden();
                // Errors are reported through ExceptionHandler instead of escaping the command,
                // after the veil has been hidden.
                ExceptionHandler.HandleException(ex, "Impossible de demander la suppression d'une entrée de mot de passe.");
            }
        }

        private bool canDeletePasswordEntry() {
            return true;
        }

        private void copyUsername() {
            try {
                // The finally block restores the arrow cursor whether the copy succeeds or throws.
                MyCursor = Cursors.Wait;
                // Repeats the test in canCopyUsername, so running the command while the login is
                // empty leaves the clipboard untouched.
                if(_myPasswordEntity != null && !string.IsNullOrEmpty(_myPasswordEntity.Login)) {
                    // Stored as plain text, so any application can paste the login.
                    Clipboard.SetData(DataFormats.Text, _myPasswordEntity.Login);
                }
            }
            catch(Exception ex) {
                // A clipboard failure is reported here and does not propagate to the caller of the
                // command.
                ExceptionHandler.HandleException(ex, "Erreur de copie du nom d'utilisateur.");
            }
            finally {
                MyCursor = Cursors.Arrow;
            }
        }

        private bool canCopyUsername() {
            // Disables the copy command when the login is null or empty; for example, an entry
            // with Login "" has its copy button greyed out.
            return _myPasswordEntity != null && !string.IsNullOrEmpty(_myPasswordEntity.Login);
        }

        private void copyPassword() {
            try {
                MyCursor = Cursors.Wait;
                // Same guard as in copyUsername, applied to the password.
                if(_myPasswordEntity != null && !string.IsNullOrEmpty(_myPasswordEntity.Pswd)) {
                    Clipboard.SetData(DataFormats.Text, _myPasswordEntity.Pswd);
                }
            }
            catch(Exception ex) {
                ExceptionHandler.HandleException(ex, "Erreur de copie du mot de passe.");
            }
            finally {
                MyCursor = Cursors.Arrow;
            }
        }

        private bool canCopyPassword() {
            // Disables password copying while Pswd is null or empty, matching the guard in
            // copyPassword.
            return _myPasswordEntity != null && !string.IsNullOrEmpty(_myPasswordEntity.Pswd);
        }

        #endregion /CommandMethods -----------------------------------------------------
    }
}
