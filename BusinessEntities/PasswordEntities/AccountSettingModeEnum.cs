/*
 * Two enums; FORM and CREATION are zero, hence the defaults.
 */
namespace BusinessEntities.PasswordEntities
{
    public enum AccountSettingInfoToUse
    {
        FORM,
        FTP
    }
    public enum AccountSettingMode
    {
        CREATION,
        EDITION
    }
}
