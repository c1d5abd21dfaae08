/*
 * Declares how beta-tester info, app user info and the list of blacklisted users are saved to a
 * named file and read back, with one write method and one read method for each.
 */
using System.Collections.Generic;

using BusinessEntities.TransverseEntities;

namespace DataAccessLayer.TransverseDAL
{
    public interface ITransverseAccess
    {
        #region Serialize
        void SerializeBetaTesterInfoDataEntity(BetaTesterInfosDataEntity entity, string filename);

        BetaTesterInfosDataEntity DeserializeBetaTesterInfoDataEntity(string filename);

        void SerializeAppUserInfoDataEntity(AppUserInfosEntity entity, string filename);

        AppUserInfosEntity DeserializeAppUserInfoDataEntity(string filename);

        void SerializeUsersBlackListedDataEntity(List<UserBlackListed> entities, string filename);

        List<UserBlackListed> DeserializeUsersBlackListedDataEntity(string filename);
        #endregion Serialize
    }
}
