/*
 * Holds the values of an account setting form: whether an account is being created or edited,
 * which info source to use, a username, the ActualPasswordKey string, and a new password typed
 * twice. No check compares NewPassword with NewPasswordConfirmed or rejects empty values. A new
 * instance has CREATION and FORM, the zero enum values, and null strings until set.
 */
namespace BusinessEntities.PasswordEntities
{
    public class AccountSettingEntity
    {
        private AccountSettingMode _settingMode;
        private AccountSettingInfoToUse _settingInfoToUse;
        private string _username;
        private string _actualPasswordKey;
        private string _newPassword;
        private string _newPasswordConfirmed;

        public AccountSettingEntity() { }

        public AccountSettingMode SettingMode
        {
            get { return _settingMode; }
            set { _settingMode = value; }
        }
        public AccountSettingInfoToUse SettingInfoToUse
        {
            get { return _settingInfoToUse; }
            set { _settingInfoToUse = value; }
        }
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
        public string ActualPasswordKey
        {
            get { return _actualPasswordKey; }
            set { _actualPasswordKey = value; }
        }
        public string NewPassword
        {
            get { return _newPassword; }
            set { _newPassword = value; }
        }
        public string NewPasswordConfirmed
        {
            get { return _newPasswordConfirmed; }
            set { _newPasswordConfirmed = value; }
        }
    }
}
