/*
 * Another concrete UserInfosEntity that adds nothing, kept as its own type.
 */
namespace BusinessEntities.TransverseEntities
{
    public class BetaTesterInfosDataEntity : UserInfosEntity
    {
        public BetaTesterInfosDataEntity() { }
    }
}
