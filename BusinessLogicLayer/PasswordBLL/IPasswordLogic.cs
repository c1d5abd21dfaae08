using System.Collections.Generic;
using BusinessEntities.PasswordEntities;
using BusinessEntities.TransverseEntities;
using BusinessLogicLayer.Common;
using EncryptionAPI;

namespace BusinessLogicLayer.PasswordBLL
{
    /// <summary>
    /// Logique du module de mots de passe : compte, données, paramètres et fichier distant (FTP).
    /// </summary>
    public interface IPasswordLogic
    {
        #region Propriétés

        EncryptionMode EncryptionModeChosen { get; set; }

        List<UserBlackListed> BlackListInfoOfCurrentUser { set; }

        /// <summary>
        /// Version du fichier de données local au dernier échange avec le serveur FTP.
        /// </summary>
        DataVersionEntity InitialLocalDataVersion { get; }

        #endregion

        #region Paramètres

        /// <summary>
        /// Paramètres généraux, le mot de passe FTP décrypté.
        /// </summary>
        GeneralParametersEntity GetGeneralParameters();

        /// <summary>
        /// Enregistre les paramètres, le mot de passe FTP crypté dans l'entité donnée.
        /// </summary>
        void SaveGeneralParameters(GeneralParametersEntity generalParamEntity);

        void SaveAccountAndDataToXmlFile(string filename);

        void RestoreAccountAndDataFromXmlFile(string filename);

        void ResetApplication();

        ConnectionState TestFtpConnectionParameters(GeneralParametersEntity generalParamEntity);

        #endregion

        #region Compte et données

        bool IsPasswordsAccountExist();

        bool UseFtpPasswordDataFile();

        void CreateAccount(string username, string masterPassword);

        bool CheckAuthentication(string username, string masterPassword);

        void UpdateAccount(string oldUsername, string oldMasterPassword, string newUsername, string newMasterPassword);

        PasswordsDataEntity GetPasswordsDataDecrypted(string masterPassword);

        void SavePasswordsData(PasswordsDataEntity datas, string masterPassword);

        #endregion

        #region Sauvegarde distante (FTP)

        void DownloadFtpPasswordDataFile(bool forceDownload);

        void UploadFtpPasswordDataFile(bool forceUpload);

        #endregion
    }
}
