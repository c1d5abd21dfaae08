/*
 * Declares how password data and general parameters are saved to and loaded from a named file,
 * with one write method and one read method for each entity type.
 */
using BusinessEntities.PasswordEntities;

namespace DataAccessLayer.PasswordDAL
{
    public interface IPasswordAccess
    {
        #region Serialize

        void SerializePasswordsDataEntity(PasswordsDataEntity entity, string filename);

        PasswordsDataEntity DeserializePasswordsDataEntity(string filename);

        void SerializeGeneralParametersEntity(GeneralParametersEntity paramEntity, string filename);

        GeneralParametersEntity DeserializeGeneralParametersEntity(string filename);

        #endregion Serialize
    }
}
