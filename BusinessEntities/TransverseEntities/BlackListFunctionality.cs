/*
 * Features a blacklist entry may target; PASSWORD_MODULE is zero, the default.
 */
namespace BusinessEntities.TransverseEntities
{
    public enum BlackListFunctionality
    {
        PASSWORD_MODULE,
        WEBCAM_MODULE,
        WEBCAM_USE_DEFAULT_SMTP,
        // the whole application
        All
    }
}
