/*
 * Stores the user profile, the beta-tester profile and the local blacklist copy as XML files in
 * one data folder, and serves the application's fixed cultures. The constructor builds the folder
 * under the user's application data folder and fixes the three file paths, which the get and save
 * methods pass to the data-access singleton. Blacklist decryption first sets the key of the shared
 * encryption instance, then replaces each entry's text fields in place. Cultures come from a
 * static two-entry list searched by id or by case-insensitive codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BusinessEntities.TransverseEntities;
using ConstantLayer;
using DataAccessLayer.TransverseDAL;
using EncryptionAPI;

namespace BusinessLogicLayer.TransverseBLL
{
    public sealed class TransverseLogic : ITransverseLogic
    {
        #region Attributs privés

        private ITransverseAccess trva;     // référence sur la couche DAL (singleton)
        private IEncryption e;              // référence sur la couche UTL (singleton)

        private string pathToUserInfosXmlFile;          // le fichier du profil de l'utilisateur
        private string pathToBetaTesterInfosXmlFile;    // le fichier du profil du beta-testeur
        private string pathToUsersBlackListXmlFile;     // la copie locale de la liste noire

        // les cultures de l'application (0 signifie : aucune culture choisie)
        private static readonly List<CultureEntity> cultures = new List<CultureEntity>
        {
            new CultureEntity(1, new LanguageEntity("fr", "Français"), new CountryEntity("FR", "France")),
            new CultureEntity(2, new LanguageEntity("en", "English"), new CountryEntity("US", "United States"))
        };

        #endregion

        #region Constructeur

        /// <summary>
        /// Les fichiers sont dans les dossiers de l'application utilisés par PasswordLogic.
        /// </summary>
        public TransverseLogic(string appDataFolderName, string dataFolderName)
        {
            trva = TransverseAccess.Instance;
            e = Encryption.Instance;

            // The path joins the application data folder, appDataFolderName and dataFolderName
            // with the platform separator; with "App" and "Data" it ends in "App" then "Data"
            // under that folder.
            string dataFolder = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Strgs.Str702, appDataFolderName, Strgs.Str702, dataFolderName);
            // CreateDirectory also creates any missing parent and does nothing when the folder
            // exists, so every later serialization has a folder to write into.
            Directory.CreateDirectory(dataFolder);
            pathToUserInfosXmlFile = string.Concat(dataFolder, Strgs.Str702, Strgs.Str18001);
            pathToBetaTesterInfosXmlFile = string.Concat(dataFolder, Strgs.Str702, Strgs.Str18002);
            pathToUsersBlackListXmlFile = string.Concat(dataFolder, Strgs.Str702, Strgs.Str18003);
        }

        #endregion

        #region Utilisateur

        bool ITransverseLogic.IsUserInfosExist()
        {
            // Only the file's presence is tested; its content isn't read here.
            return File.Exists(pathToUserInfosXmlFile);
        }

        AppUserInfosEntity ITransverseLogic.GetUserInfos()
        {
            // The file is read as it is; what a missing or unreadable file gives back is decided
            // by the data-access method.
            return trva.DeserializeAppUserInfoDataEntity(pathToUserInfosXmlFile);
        }

        void ITransverseLogic.SaveUserInfos(AppUserInfosEntity userInfos)
        {
            trva.SerializeAppUserInfoDataEntity(userInfos, pathToUserInfosXmlFile);
        }

        bool ITransverseLogic.IsBetaTesterInfosExist()
        {
            return File.Exists(pathToBetaTesterInfosXmlFile);
        }

        BetaTesterInfosDataEntity ITransverseLogic.GetBetaTesterInfos()
        {
            return trva.DeserializeBetaTesterInfoDataEntity(pathToBetaTesterInfosXmlFile);
        }

        void ITransverseLogic.SaveBetaTesterInfos(BetaTesterInfosDataEntity betaTesterInfos)
        {
            trva.SerializeBetaTesterInfoDataEntity(betaTesterInfos, pathToBetaTesterInfosXmlFile);
        }

        #endregion

        #region Liste noire

        void ITransverseLogic.SaveUsersBlackList(List<UserBlackListed> usersBlackList)
        {
            trva.SerializeUsersBlackListedDataEntity(usersBlackList, pathToUsersBlackListXmlFile);
        }

        List<UserBlackListed> ITransverseLogic.GetUsersBlackList()
        {
            return trva.DeserializeUsersBlackListedDataEntity(pathToUsersBlackListXmlFile);
        }

        /// <summary>
        /// The entries of the given list are changed in place and that same list is returned. If
        /// any field of any entry throws, null is returned, and the entries already handled stay
        /// decrypted in the caller's list; a null list also ends in the catch and gives null.
        /// </summary>
        List<UserBlackListed> ITransverseLogic.DecryptUsersBlackListed(List<UserBlackListed> usersBlackList)
        {
            try
            {
                // on initialise la clé de cryptage avec la constante
                e.Key = Strgs.Str6;
                foreach (UserBlackListed entry in usersBlackList)
                {
                    entry.AppEmail = e.Decrypt(entry.AppEmail, EncryptionMode.AES);
                    entry.IpAddress = e.Decrypt(entry.IpAddress, EncryptionMode.AES);
                    entry.SmtpEmailTo = e.Decrypt(entry.SmtpEmailTo, EncryptionMode.AES);
                    entry.Message = e.Decrypt(entry.Message, EncryptionMode.AES);
                    entry.Iacv = e.Decrypt(entry.Iacv, EncryptionMode.AES);
                    entry.Stdt = e.Decrypt(entry.Stdt, EncryptionMode.AES);
                }
                return usersBlackList;
            }
            catch (Exception)
            {
                // liste illisible : aucune restriction
                return null;
            }
        }

        #endregion

        #region Cultures

        List<CultureEntity> ITransverseLogic.GetAllCultures()
        {
            // A new list is returned, so callers can't add to or remove from the static list; the
            // entries themselves are the shared objects.
            return cultures.ToList();
        }

        CultureEntity ITransverseLogic.GetCultureById(int cultureId)
        {
            // An id of 0 (no culture chosen) or any other unknown id gives null.
            return cultures.FirstOrDefault(c => c.Id == cultureId);
        }

        CultureEntity ITransverseLogic.GetCultureByLanguageCodeAndCountryCode(string languageCode, string countryCode)
        {
            // ("EN", "us") matches the entry with id 2; a null code matches nothing, since
            // string.Equals of a non-null code and null is false.
            return cultures.FirstOrDefault(c =>
                string.Equals(c.Language.Code, languageCode, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(c.Country.Code2, countryCode, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
