/*
 * Severity of a blacklist entry; WARNING, being zero, is the default.
 */
namespace BusinessEntities.TransverseEntities
{
    public enum BlackListType
    {
        WARNING,
        BLOCKING
    }
}
