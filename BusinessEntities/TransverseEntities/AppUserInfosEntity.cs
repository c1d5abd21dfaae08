/*
 * Concrete UserInfosEntity with no extra members; the abstract base itself cannot be instantiated.
 */
namespace BusinessEntities.TransverseEntities
{
    public class AppUserInfosEntity : UserInfosEntity
    {
        public AppUserInfosEntity() { }
    }
}
