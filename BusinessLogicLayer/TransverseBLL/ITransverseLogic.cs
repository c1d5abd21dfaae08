using System.Collections.Generic;
using BusinessEntities.TransverseEntities;

namespace BusinessLogicLayer.TransverseBLL
{
    /// <summary>
    /// Logique transverse : profil de l'utilisateur, liste noire et cultures.
    /// </summary>
    public interface ITransverseLogic
    {
        #region Utilisateur

        bool IsUserInfosExist();

        AppUserInfosEntity GetUserInfos();

        void SaveUserInfos(AppUserInfosEntity userInfos);

        bool IsBetaTesterInfosExist();

        BetaTesterInfosDataEntity GetBetaTesterInfos();

        void SaveBetaTesterInfos(BetaTesterInfosDataEntity betaTesterInfos);

        #endregion

        #region Liste noire

        /// <summary>
        /// Enregistre la copie locale de la liste noire, telle qu'elle arrive (champs cryptés).
        /// </summary>
        void SaveUsersBlackList(List<UserBlackListed> usersBlackList);

        /// <summary>
        /// La copie locale de la liste noire, vide si elle n'existe pas.
        /// </summary>
        List<UserBlackListed> GetUsersBlackList();

        /// <summary>
        /// Les entrées avec leurs champs texte décryptés, ou null si la liste ne peut pas l'être.
        /// </summary>
        List<UserBlackListed> DecryptUsersBlackListed(List<UserBlackListed> usersBlackList);

        #endregion

        #region Cultures

        List<CultureEntity> GetAllCultures();

        /// <summary>
        /// La culture de cet id, ou null.
        /// </summary>
        CultureEntity GetCultureById(int cultureId);

        /// <summary>
        /// La culture de ces codes, quelle que soit leur casse, ou null.
        /// </summary>
        CultureEntity GetCultureByLanguageCodeAndCountryCode(string languageCode, string countryCode);

        #endregion
    }
}
