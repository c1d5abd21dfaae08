#region Définition des espaces de nommage

//-------------------------------------------------
using ConstantLayer;
//-------------------------------------------------
//
//										  o o
//										   \|/
//-------------------------------------------------
using BusinessEntities.TransverseEntities;
using BusinessEntities.PasswordEntities;
//-------------------------------------------------
//
//							    o
//							   /|
//-------------------------------------------------
using DataAccessLayer.PasswordDAL;
//-------------------------------------------------
using EncryptionAPI;
//-------------------------------------------------
//
//							   \|/
//								op
//-------------------------------------------------
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
//-------------------------------------------------
//
//							ooo
//						   o 0 o
//						  o o|/ o
//-------------------------------------------------
using System.Net.FtpClient;
using BusinessLogicLayer.Common;
//-------------------------------------------------

#endregion

namespace BusinessLogicLayer.PasswordBLL
{
    #region Class PasswordLogic
    /// <summary>
    /// Implements IPasswordLogic explicitly, so its members can only be called through an
    /// IPasswordLogic reference. It ties together the general-parameters XML file, the encrypted
    /// password data file and the FTP copy of that file. Every encryption step goes through the
    /// shared encryption singleton, whose Key is reassigned right before each batch of Encrypt or
    /// Decrypt calls.
    /// </summary>
    public sealed class PasswordLogic : IPasswordLogic
    {
        #region Attributs privés

        /// <summary>
        /// The data access singleton, which reads and writes both the general-parameters file and
        /// the password data file.
        /// </summary>
        private IPasswordAccess pwda;	// référence sur la couche DAL (singleton)
        /// <summary>
        /// The encryption singleton. Its Key is shared state: the constant key for the FTP password
        /// and the master password for account data are swapped in and out of it by the private
        /// helpers.
        /// </summary>
        private IEncryption e;          // référence sur la couche UTL (singleton)

        /// <summary>
        /// The cipher mode for account data (username, entries and the length check). The FTP
        /// password in the general parameters is always handled with AES, whatever this field
        /// holds.
        /// </summary>
        private EncryptionMode mode = EncryptionMode.AES;
        /// <summary>
        /// The fixed key used only to encrypt and decrypt the FTP password in the general
        /// parameters.
        /// </summary>
        private string constKey = Strgs.Str5;
        /// <summary>
        /// Static, so every PasswordLogic instance sees the same value. It is replaced on each
        /// _SetGeneralParameters call by a copy reloaded from disk, with the FTP password in clear.
        /// </summary>
        private static GeneralParametersEntity generalParameters;	 // les paramètres généraux
        private List<UserBlackListed> blackListInfo;                 // information blacklistage utilisateur courant (v2.0)

        private string appFolder;								// le dossier où sont stockées les données de l'application
        private string dataFolder;								// le sous-dossier où est situé le fichier des mots de passe
        private string pathToDataFile;							// le chemin ou est stocké le fichier des mots de passe de l'appli.
        private string pathToGeneralParametersXmlFile;			// le chemin du fichier XML des paramètres généraux de l'appli.
        private string pathToLocalBackupDataFile;				// le chemin du fichier de sauvegarde de la DB locale.
        private string pathToTempDownloadDataFile;			// le chemin du fichier ou est temporairement stocké le téléchargement distant.
        /// <summary>
        /// The version read from the local data file after the last successful download or upload
        /// by this instance. It stays null until then, and UploadFtpPasswordDataFile compares it
        /// with the remote version to detect changes made elsewhere.
        /// </summary>
        private DataVersionEntity _initialLocalDataVersion; // la version initiale des données de l'application stockées localement
        #endregion // FIN ZONE Attributs privés.

        #region Propriétés publiques

        /// <summary>
        /// Changing the mode affects only later reads and writes; a file written with one mode has
        /// to be read back with the same mode.
        /// </summary>
        EncryptionMode IPasswordLogic.EncryptionModeChosen
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        List<UserBlackListed> IPasswordLogic.BlackListInfoOfCurrentUser
        {
            set { this.blackListInfo = value; }
        }
        
        /// <summary>
        /// Null until DownloadFtpPasswordDataFile or UploadFtpPasswordDataFile completes.
        /// </summary>
        DataVersionEntity IPasswordLogic.InitialLocalDataVersion
        {
            get { return this._initialLocalDataVersion; }
        }
        #endregion // FIN ZONE Propriétés publiques.

        #region Constructeur
        #endregion // FIN ZONE Constructeur.

        #region Méthodes publiques
        /// <summary>
        /// constructeur
        /// </summary>
        public PasswordLogic(string appDataFolderName, string dataFolderName)
        {
            // Both collaborators are fetched before anything else, because _SetGeneralParameters
            // at the end of the constructor reads through pwda and decrypts through e.
            pwda = PasswordAccess.Instance;
            e = EncryptionAPI.Encryption.Instance;

            // creation des dossiers de l'application s'ils n'existent pas
            this.appFolder = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Strgs.Str702, appDataFolderName);
            // The application folder is built under the user's roaming ApplicationData folder,
            // joined with Strgs.Str702, and created if absent; the data folder is then nested
            // inside it.
            if (!Directory.Exists(this.appFolder))
            {
                Directory.CreateDirectory(this.appFolder);
            }
            this.dataFolder = string.Concat(this.appFolder, Strgs.Str702, dataFolderName);
            if (!Directory.Exists(this.dataFolder))
            {
                Directory.CreateDirectory(this.dataFolder);
            }
            //
            this.pathToGeneralParametersXmlFile = string.Concat(this.dataFolder, Strgs.Str702, Strgs.Str18000);
            // All four file paths sit in the data folder. They must be set before the general
            // parameters are loaded, since loading reads pathToGeneralParametersXmlFile.
            this.pathToDataFile = string.Concat(this.dataFolder, Strgs.Str702, Strgs.Str18005);
            this.pathToLocalBackupDataFile = string.Concat(this.dataFolder, Strgs.Str702, Strgs.Str18006);
            this.pathToTempDownloadDataFile = string.Concat(this.dataFolder, Strgs.Str702, Strgs.Str18007);
            //
            this._SetGeneralParameters();
        }

        #region Les méthodes publiques de la couche BLL PasswordLogic (interface:IPasswordLogic)

        #region Methods for page ParametersPage.xaml.cs (Début)

        /// <summary>
        /// Rereads the file on each call rather than returning the static cache. The FTP password
        /// is already decrypted, and a missing entity is replaced by a new default one.
        /// </summary>
        GeneralParametersEntity IPasswordLogic.GetGeneralParameters()
        {
            return this._GetGeneralParameters();
        }
        
        /// <summary>
        /// The passed entity is encrypted in place before serialization, so afterwards the caller's
        /// FtpPasswordEncrypted holds cipher text rather than the clear password.
        /// </summary>
        void IPasswordLogic.SaveGeneralParameters(GeneralParametersEntity generalParamEntity)
        {
            this._SetGeneralParameters(generalParamEntity);
        }
        
        /// <summary>
        /// Copies the encrypted data file byte for byte, overwriting any file already at filename.
        /// </summary>
        void IPasswordLogic.SaveAccountAndDataToXmlFile(string filename)
        {
            File.Copy(this.pathToDataFile, filename, true);
        }
        
        /// <summary>
        /// Overwrites the local data file with the given file as is. _initialLocalDataVersion is
        /// not refreshed here.
        /// </summary>
        void IPasswordLogic.RestoreAccountAndDataFromXmlFile(string filename)
        {
            File.Copy(filename, this.pathToDataFile, true);
        }
        
        /// <summary>
        /// Deletes the data file, its local backup and any leftover temporary download, then resets
        /// and saves the general parameters. The general-parameters file itself is kept.
        /// </summary>
        void IPasswordLogic.ResetApplication()
        {
            // on réinitailise la partie "Compte et données de l'utilisateur"
            // fait ici, mais on pourrait aussi écrire une méthode ResetApplication() dans la DAL.
            if (File.Exists(this.pathToDataFile))
            {
                File.Delete(this.pathToDataFile);
            }
            if (File.Exists(this.pathToLocalBackupDataFile))
            {
                File.Delete(this.pathToLocalBackupDataFile);
            }
            if (File.Exists(this.pathToTempDownloadDataFile))
            {
                File.Delete(this.pathToTempDownloadDataFile);
            }

            // on réinitialise la partie "Sauvegarde distante (FTP)"
            GeneralParametersEntity generalParamEntity = this._GetGeneralParameters();
            // _GetGeneralParameters substitutes a new entity for null, so this branch runs
            // whenever that call returns.
            if (generalParamEntity != null)
            {
                generalParamEntity.ReinitParameters();
                this._SetGeneralParameters(generalParamEntity);
            }
        }
        
        /// <summary>
        /// Uses the fields of the passed entity, not the stored parameters, and sends
        /// FtpPasswordEncrypted as the login password. The entity must therefore carry the clear
        /// password, as returned by GetGeneralParameters.
        /// </summary>
        ConnectionState IPasswordLogic.TestFtpConnectionParameters(GeneralParametersEntity generalParamEntity)
        {
            FtpClient conn = null;
            try
            {
                // Test de la connexion FTP et existence du fichier
                conn = new FtpClient(
                    generalParamEntity.FtpUsername.Trim(),
                    generalParamEntity.FtpPasswordEncrypted.Trim(),
                    generalParamEntity.FtpServerName.Trim(),
                    generalParamEntity.FtpPort);
                // Connects before checking directory or file, so bad host, port or credentials end
                // up in the catch as CONNECTION_FAILED.
                conn.Connect();
                // si répertoire existe, on l'utilise
                if (generalParamEntity.FtpDirectory != null)
                {
                    conn.SetWorkingDirectory(generalParamEntity.FtpDirectory.Trim());
                }
                // si fichier distant de données non référencé dans le FTPSettings.xml
                if (!string.IsNullOrEmpty(generalParamEntity.FtpDataFilename) && !conn.FileExists(generalParamEntity.FtpDataFilename) )
                    return ConnectionState.NO_EXIST_REMOTE_PASSWORD_DATAFILE;
                //
                return ConnectionState.CONNECTED;
            }
            catch (Exception)
            {
                // Any failure maps here, including a null FtpUsername, FtpServerName or password,
                // which throws on Trim. An empty FtpDataFilename skips the file check and yields
                // CONNECTED.
                return ConnectionState.CONNECTION_FAILED;
            }
            finally
            {
                if (conn != null)
                {
                    try
                    {
                        // Errors while disconnecting are swallowed so they cannot replace the
                        // state already returned.
                        conn.Disconnect();
                    }
                    catch (Exception)
                    {
                       ;
                    }
                    finally { conn = null; }
                }
            }
        }
        #endregion // Methods for page ParametersPage.xaml.cs (Fin)

        #region Compte et donnees de l'utilisateur

        /// <summary>
        /// An account counts as existing when the stored data file has a non-empty encrypted
        /// username.
        /// </summary>
        bool IPasswordLogic.IsPasswordsAccountExist()
        {
            PasswordsDataEntity loadedEntity = pwda.DeserializePasswordsDataEntity(this.pathToDataFile);
            if (!string.IsNullOrEmpty(loadedEntity.UserNameEncrypted))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the static parameters on first use if no instance has filled them yet.
        /// </summary>
        bool IPasswordLogic.UseFtpPasswordDataFile()
        {
            if (generalParameters == null)
            {
                this._SetGeneralParameters();
            }
            return generalParameters.FtpUseFtpPasswordDataFile;
        }

        void IPasswordLogic.CreateAccount(string username, string masterPassword)
        {
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(masterPassword))
            {
                // The clear username goes into UserNameEncrypted; _SavePasswordDataEncrypted
                // encrypts it with the master password. Any existing data file is overwritten.
                // With Version null, the first save writes version 1.
                PasswordsDataEntity newEntity = new PasswordsDataEntity
                {
                    UserNameEncrypted = username,
                    PasswordList = new List<PasswordEntity>()
                };
                this._SavePasswordDataEncrypted(newEntity, masterPassword, this.pathToDataFile);
                return;
            }
            throw new Exception("Le nom d'utilisateur et le mot de passe sont obligatoires.");
        }

        bool IPasswordLogic.CheckAuthentication(string username, string masterPassword)
        {
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(masterPassword))
            {
                // Empty arguments throw instead of returning false.
                return this._CheckPassword(username, masterPassword);
            }
            throw new Exception("Les informations d'authentification sont obligatoires.");
        }

        void IPasswordLogic.UpdateAccount(string oldUsername, string oldMasterPassword, string newUsername, string newMasterPassword)
        {
            if (!string.IsNullOrEmpty(oldUsername) && !string.IsNullOrEmpty(oldMasterPassword) && !string.IsNullOrEmpty(newUsername) && !string.IsNullOrEmpty(newMasterPassword))
            {
                // Decrypts everything with the old master password, swaps the username, then
                // re-encrypts all entries with the new password. The version number is incremented
                // as in any save.
                if (this._CheckPassword(oldUsername, oldMasterPassword))
                {
                    PasswordsDataEntity datas = this._GetPasswordsDataDecrypted(oldMasterPassword, this.pathToDataFile);
                    datas.UserNameEncrypted = newUsername;
                    this._SavePasswordDataEncrypted(datas, newMasterPassword, this.pathToDataFile);
                    return;
                }
                throw new Exception("Authentification incorrecte.");
            }
            throw new Exception("Le nom d'utilisateur et le mot de passe sont obligatoires.");
        }

        PasswordsDataEntity IPasswordLogic.GetPasswordsDataDecrypted(string masterPassword)
        {
            return this._GetPasswordsDataDecrypted(masterPassword, this.pathToDataFile);
        }

        void IPasswordLogic.SavePasswordsData(PasswordsDataEntity datas, string masterPassword)
        {
            this._SavePasswordDataEncrypted(datas, masterPassword, this.pathToDataFile);
        }
        #endregion // Compte et donnees de l'utilisateur

        #region Sauvegarde distante (FTP)

        /// <summary>
        /// With forceDownload set or no local file, the remote file goes straight over the local
        /// one after a backup. Otherwise it lands in the temporary file and is only promoted after
        /// the version check. A missing remote file raises an exception that the generic catch
        /// wraps.
        /// </summary>
        void IPasswordLogic.DownloadFtpPasswordDataFile(bool forceDownload)
        {
            // The FTP settings come from the static cache, not from any entity passed by the
            // caller.
            if (generalParameters == null)
            {
                this._SetGeneralParameters();
            }
            FtpClient conn = null;
            try
            {
                conn = new FtpClient(
                    generalParameters.FtpUsername.Trim(),
                    generalParameters.FtpPasswordEncrypted.Trim(),
                    generalParameters.FtpServerName.Trim(),
                    generalParameters.FtpPort);
                conn.Connect();
                if (generalParameters.FtpDirectory != null)
                {
                    conn.SetWorkingDirectory(generalParameters.FtpDirectory.Trim());
                }
                if (conn.FileExists(generalParameters.FtpDataFilename))
                {
                    if (!forceDownload && File.Exists(this.pathToDataFile))
                    {
                        // telechargement dans un fichier temporaire puis controle des versions
                        conn.Download(generalParameters.FtpDataFilename, this.pathToTempDownloadDataFile);
                        DataVersionEntity localVersion = this._GetDataVersionEntity(this.pathToDataFile);
                        DataVersionEntity distantVersion = this._GetDataVersionEntity(this.pathToTempDownloadDataFile);
                        // Local is passed first, so inside the check the remote file plays the
                        // local role. The download is accepted only when the remote number and
                        // date are both at least the local ones. Example: local v3 at 10:00,
                        // remote v5 at 11:00 gives NO_INCONSISTENCY; remote v2 at 09:00 gives
                        // NUMBER_KO_DATE_KO.
                        VersionInconsistencyType inconsistency = this._CheckVersionInconsistencyType(localVersion, distantVersion);
                        if (inconsistency == VersionInconsistencyType.NO_INCONSISTENCY)
                        {
                            if (File.Exists(this.pathToDataFile))
                            {
                                // Keeps the previous local data as the backup file before it is
                                // overwritten.
                                File.Copy(this.pathToDataFile, this.pathToLocalBackupDataFile, true);
                            }
                            File.Copy(this.pathToTempDownloadDataFile, this.pathToDataFile, true);
                            File.Delete(this.pathToTempDownloadDataFile);
                        }
                        else
                        {
                            throw new InconsistencyPasswordDataFileException("Les versions des fichiers de donnees local et distant sont incoherentes.", inconsistency, localVersion, distantVersion);
                        }
                    }
                    else
                    {
                        if (File.Exists(this.pathToDataFile))
                        {
                            File.Copy(this.pathToDataFile, this.pathToLocalBackupDataFile, true);
                        }
                        conn.Download(generalParameters.FtpDataFilename, this.pathToDataFile);
                    }
                }
                else
                {
                    throw new Exception(string.Format("Le fichier distant {0} n'existe pas.", generalParameters.FtpDataFilename));
                }
                // Records the synced version, which the next upload uses to detect remote changes.
                this._initialLocalDataVersion = this._GetDataVersionEntity(this.pathToDataFile);
            }
            catch (InconsistencyPasswordDataFileException)
            {
                // Rethrown unwrapped so callers can read the inconsistency type and both versions;
                // every other error is wrapped at the next catch.
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur lors du telechargement du fichier de donnees distant.", ex);
            }
            finally
            {
                if (conn != null)
                {
                    try
                    {
                        conn.Disconnect();
                    }
                    catch (Exception)
                    {
                       ;
                    }
                    finally { conn = null; }
                }
            }
        }

        /// <summary>
        /// With forceUpload set or no remote file yet, the local file is sent directly. Otherwise
        /// the remote file is downloaded first and two checks must pass before the upload.
        /// </summary>
        void IPasswordLogic.UploadFtpPasswordDataFile(bool forceUpload)
        {
            if (generalParameters == null)
            {
                this._SetGeneralParameters();
            }
            FtpClient conn = null;
            try
            {
                conn = new FtpClient(
                    generalParameters.FtpUsername.Trim(),
                    generalParameters.FtpPasswordEncrypted.Trim(),
                    generalParameters.FtpServerName.Trim(),
                    generalParameters.FtpPort);
                conn.Connect();
                if (generalParameters.FtpDirectory != null)
                {
                    conn.SetWorkingDirectory(generalParameters.FtpDirectory.Trim());
                }
                if (File.Exists(this.pathToDataFile))
                {
                    if (!forceUpload && conn.FileExists(generalParameters.FtpDataFilename))
                    {
                        // telechargement du fichier distant pour controle des versions avant envoi
                        conn.Download(generalParameters.FtpDataFilename, this.pathToTempDownloadDataFile);
                        DataVersionEntity localVersion = this._GetDataVersionEntity(this.pathToDataFile);
                        DataVersionEntity distantVersion = this._GetDataVersionEntity(this.pathToTempDownloadDataFile);
                        // First check: if this instance has synced before and the remote version
                        // number differs from the one recorded then, someone else changed the
                        // remote file. Example: recorded 4, remote now 5 raises a conflict. When
                        // nothing is recorded, this check is skipped.
                        if (this._initialLocalDataVersion != null && this._initialLocalDataVersion.VersionNumber != distantVersion.VersionNumber)
                        {
                            File.Delete(this.pathToTempDownloadDataFile);
                            throw new ConflictRemotePasswordDataFileChangedException("Le fichier de donnees distant a ete modifie entre-temps.", localVersion, distantVersion);
                        }
                        // Second check, in normal argument order: the upload is refused if the
                        // local number or the local date is below the remote one. Example: remote
                        // v4 at 10:00 and local v5 at 11:00 gives NO_INCONSISTENCY, and the upload
                        // proceeds.
                        VersionInconsistencyType inconsistency = this._CheckVersionInconsistencyType(distantVersion, localVersion);
                        if (inconsistency == VersionInconsistencyType.NO_INCONSISTENCY)
                        {
                            conn.Upload(this.pathToDataFile, generalParameters.FtpDataFilename);
                            File.Delete(this.pathToTempDownloadDataFile);
                        }
                        else
                        {
                            throw new InconsistencyPasswordDataFileException("Les versions des fichiers de donnees local et distant sont incoherentes.", inconsistency, localVersion, distantVersion);
                        }
                    }
                    else
                    {
                        // Forced or first upload: no remote version is read or compared.
                        conn.Upload(this.pathToDataFile, generalParameters.FtpDataFilename);
                    }
                }
                else
                {
                    throw new FileNotFoundException("Le fichier de donnees local n'existe pas.", this.pathToDataFile);
                }
                // After a successful upload, the local version becomes the new reference for
                // conflict detection.
                this._initialLocalDataVersion = this._GetDataVersionEntity(this.pathToDataFile);
            }
            catch (FileNotFoundException)
            {
                // The three specific exception types pass through unchanged, so callers can tell a
                // missing local file, a remote change and a version mismatch apart; anything else
                // is wrapped.
                throw;
            }
            catch (ConflictRemotePasswordDataFileChangedException)
            {
                throw;
            }
            catch (InconsistencyPasswordDataFileException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur lors de l'envoi du fichier de donnees vers le serveur distant.", ex);
            }
            finally
            {
                if (conn != null)
                {
                    try
                    {
                        conn.Disconnect();
                    }
                    catch (Exception)
                    {
                       ;
                    }
                    finally { conn = null; }
                }
            }
        }
        #endregion // Sauvegarde distante (FTP)
        #endregion // FIN ZONE Les méthodes publiques de la couche BLL
        #endregion // FIN ZONE Méthodes publiques.

        #region Méthodes privées

        /// <summary>
        /// Always returns a non-null entity whose FtpPasswordEncrypted field actually holds the
        /// decrypted password.
        /// </summary>
        private GeneralParametersEntity _GetGeneralParameters()
        {
            GeneralParametersEntity generalParamEntity = pwda.DeserializeGeneralParametersEntity(this.pathToGeneralParametersXmlFile);
            if ( generalParamEntity == null ) {
                generalParamEntity = new GeneralParametersEntity();
            }
            // on décrypte le mot de passe du compte FTP
            this._DecryptGeneralParametersEntity(generalParamEntity);
            return generalParamEntity;
        }
        
        /// <summary>
        /// Encrypts, writes, then reloads from disk, so the static cache ends up with a decrypted
        /// copy that matches the file.
        /// </summary>
        private void _SetGeneralParameters(GeneralParametersEntity generalParamEntity)
        {
            // on crypte le mot de passe du compte FTP AVANT l'enregistrement
            this._CryptGeneralParametersEntity(generalParamEntity);
            //
            pwda.SerializeGeneralParametersEntity(generalParamEntity, this.pathToGeneralParametersXmlFile);
            //
            this._SetGeneralParameters();
        }

        private void _SetGeneralParameters()
        {
            generalParameters = this._GetGeneralParameters();
        }


        /// <summary>
        /// Sets the shared key to the constant. Any later account operation resets the key to the
        /// master password before its own Encrypt or Decrypt calls.
        /// </summary>
        private void _DecryptGeneralParametersEntity(GeneralParametersEntity generalParamEntity)
        {
            // on initialise la clé de cryptage avec la constante
            e.Key = constKey;
            // on décrypte le mot de passe du compte FTP
            if ( !string.IsNullOrEmpty(generalParamEntity.FtpPasswordEncrypted) )
            {
                // AES is used here, not the configurable mode, so the stored FTP password stays
                // readable whatever EncryptionModeChosen holds.
                generalParamEntity.FtpPasswordEncrypted = e.Decrypt(generalParamEntity.FtpPasswordEncrypted, EncryptionMode.AES);
            }
        }

        private void _CryptGeneralParametersEntity(GeneralParametersEntity generalParamEntity)
        {
            // on initialise la clé de cryptage avec la constante
            e.Key = constKey;
            // on crypte le mot de passe du compte FTP
            if (!string.IsNullOrEmpty(generalParamEntity.FtpPasswordEncrypted))
            {
                // Replaces the clear password with cipher text on the same object that the caller
                // passed in.
                generalParamEntity.FtpPasswordEncrypted = e.Encrypt(generalParamEntity.FtpPasswordEncrypted, EncryptionMode.AES);
            }
        }
        /// <summary>
        /// Authenticates by encrypting the given username with the master password as key and
        /// comparing the result with the stored cipher text. A match can only happen if Encrypt
        /// gives the same output for the same key and input.
        /// </summary>
        private bool _CheckPassword(string decryptedUsername, string masterPassword)
        {
            // on vérifie que le mot de passe est conforme à celui de la base de données
            e.Key = masterPassword;
            // The key set just above must not change before the length check below, which encrypts
            // with it as well.
            string usernameWithCryptedPassword = e.Encrypt(decryptedUsername, this.mode);
            PasswordsDataEntity loadedEntity = this.pwda.DeserializePasswordsDataEntity(this.pathToDataFile);
            string passwordRead = loadedEntity.UserNameEncrypted;
            if (passwordRead == usernameWithCryptedPassword)
            {
                // on vérifie si additionnal security ok
                List<string> additionalSecurityCrypted = this._EncryptMasterPasswordForAdditionalSecurity(masterPassword);
                List<string> additionalSecurityEncrypted = loadedEntity.AdditionalSecurity;
                if (additionalSecurityEncrypted.Count != additionalSecurityCrypted.Count)
                {
                    return false; // longueur du mdp avec un autre nombre de chiffres
                }
                for (int i = 0; i < additionalSecurityEncrypted.Count; i++)
                {
                    if (additionalSecurityEncrypted[i] != additionalSecurityCrypted[i])
                    {
                        return false;
                    }
                }
                return true; // ok, mdp conforme
            }
            else 
                return false; // non, le mdp n'est pas conforme

        }

        /// <summary>
        /// Does not authenticate. It decrypts with whatever master password it is given and returns
        /// entries sorted by decrypted Title. A missing Version defaults to number 0, and a missing
        /// list to an empty one.
        /// </summary>
        private PasswordsDataEntity _GetPasswordsDataDecrypted(string masterPassword, string pathToDataFile)
        {
            e.Key = masterPassword;
            PasswordsDataEntity loadedEntity =
                pwda.DeserializePasswordsDataEntity(pathToDataFile);

            if (loadedEntity.Version == null)
            {
                loadedEntity.Version = new DataVersionEntity { VersionNumber = 0, VersionDateTime = DateTime.MinValue };
            }
            if (loadedEntity.PasswordList == null)
            {
                loadedEntity.PasswordList = new List<PasswordEntity>();
            }

            // The username and all five text fields of each entry are decrypted with the current
            // mode; Id and Version are stored in clear and left as read.
            loadedEntity.UserNameEncrypted = e.Decrypt(loadedEntity.UserNameEncrypted, mode);
            foreach (PasswordEntity pswd in loadedEntity.PasswordList)
            {
                pswd.Title = e.Decrypt(pswd.Title, mode);
                pswd.Login = e.Decrypt(pswd.Login, mode);
                pswd.Url = e.Decrypt(pswd.Url, mode);
                pswd.Pswd = e.Decrypt(pswd.Pswd, mode);
                pswd.Description = e.Decrypt(pswd.Description, mode);
            }

            //tri des PasswordEntity par ordre alphabétique :
            if (loadedEntity.PasswordList.Count > 1)
                loadedEntity.PasswordList =
                    loadedEntity.PasswordList.OrderBy(element => element.Title).ToList();
            return loadedEntity;
        }

        /// <summary>
        /// Builds a separate encrypted copy, so the entries in datas stay in clear. Only
        /// datas.Version is changed in place, to keep the caller in step with the file.
        /// </summary>
        private void _SavePasswordDataEncrypted(PasswordsDataEntity datas, string masterPassword, string pathToDataFile)
        {
            e.Key = masterPassword;
            PasswordsDataEntity toSaveEntity = new PasswordsDataEntity
            {
                Version = new DataVersionEntity(),
                PasswordList = new List<PasswordEntity>()
            };

            //on fait la copie des données du "parameter entity" vers l'entité à sauvegarder
            toSaveEntity.UserNameEncrypted = e.Encrypt(datas.UserNameEncrypted, mode);
            // Recomputed on every save, so a new master password also gets a new length check.
            toSaveEntity.AdditionalSecurity = this._EncryptMasterPasswordForAdditionalSecurity(masterPassword);

            //on cryptage tous les champs contenant des données
            foreach (PasswordEntity pswd in datas.PasswordList)
            {
                PasswordEntity pswdToAdd = new PasswordEntity
                {
                    Id = pswd.Id,
                    Title = e.Encrypt(pswd.Title, mode),
                    Login = e.Encrypt(pswd.Login, mode),
                    Url = e.Encrypt(pswd.Url, mode),
                    Pswd = e.Encrypt(pswd.Pswd, mode),
                    Description = e.Encrypt(pswd.Description, mode)
                };
                toSaveEntity.PasswordList.Add(pswdToAdd);
            }

            // incrémentation du numéro de version
            if (datas.Version == null)
            {
                // A missing version starts at 0, so this save writes version 1.
                datas.Version = new DataVersionEntity { VersionNumber = 0, VersionDateTime = DateTime.MinValue };
            }
            // Both the saved copy and datas get the same timestamp and the incremented number.
            // Example: version 7 becomes 8, dated now.
            toSaveEntity.Version.VersionDateTime = datas.Version.VersionDateTime = DateTime.Now;
            toSaveEntity.Version.VersionNumber = datas.Version.VersionNumber = datas.Version.VersionNumber + 1;

            //on enregistrement sur le disque dur
            pwda.SerializePasswordsDataEntity(toSaveEntity, pathToDataFile);

        }

        /// <summary>
        /// encryption des digits de la longueur du mot de passe maître
        /// </summary>
        /// <param name="masterPassword">mot de passe maître</param>
        private List<string> _EncryptMasterPasswordForAdditionalSecurity(string masterPassword)
        {
            // Expects e.Key to already hold the master password, as set by its callers. Each
            // decimal digit of the length is converted to the KeyLenght enum, turned into its name
            // and encrypted. Example: a length of 9 gives a single entry.
            List<string> additionnalSecurity = new List<string>();
            int longeurMasterPassword = masterPassword.Length;
            char[] digits = longeurMasterPassword.ToString().ToCharArray();

            foreach (char digit in digits)
            {
                additionnalSecurity.Add(
                    e.Encrypt(
                        ((KeyLenght)Convert.ToInt16(digit.ToString())).ToString(), mode)
               );
            }
            return additionnalSecurity;
        }

        // ajout du 26/08/2012
        private DataVersionEntity _GetDataVersionEntity(string pathToDataFile)
        {
            // No key is needed, because the save writes Version without encryption. A missing
            // version reads as number 0 with DateTime.MinValue.
            PasswordsDataEntity loadedEntity =
                pwda.DeserializePasswordsDataEntity(pathToDataFile);

            if (loadedEntity.Version == null)
            {
                loadedEntity.Version = new DataVersionEntity { VersionNumber = 0, VersionDateTime = DateTime.MinValue };
            }
            return loadedEntity.Version;
        }
        /// <summary>
        /// Comparaison de 2 versions de données, détermine si elles sont incohérentes
        /// </summary>
        /// <param name="distantEntity"></param>
        /// <param name="localEntity"></param>
        /// <returns></returns>
        private VersionInconsistencyType _CheckVersionInconsistencyType(DataVersionEntity distantEntity, DataVersionEntity localEntity)
        {
            // Four outcomes from two comparisons: localEntity's number below distantEntity's
            // and/or localEntity's date earlier. Only when neither is lower is there no
            // inconsistency. Example: localEntity v5 at 11:00 against distantEntity v4 at 10:00
            // returns NO_INCONSISTENCY; v5 at 09:00 against v4 at 10:00 returns NUMBER_OK_DATE_KO.
            if ((localEntity.VersionNumber < distantEntity.VersionNumber) && (localEntity.VersionDateTime.Ticks < distantEntity.VersionDateTime.Ticks))
            {
                return VersionInconsistencyType.NUMBER_KO_DATE_KO;
            }
            else if ((localEntity.VersionNumber < distantEntity.VersionNumber) && (localEntity.VersionDateTime.Ticks >= distantEntity.VersionDateTime.Ticks))
            {
                return VersionInconsistencyType.NUMBER_KO_DATE_OK;
            }
            else if ((localEntity.VersionNumber >= distantEntity.VersionNumber) && (localEntity.VersionDateTime.Ticks < distantEntity.VersionDateTime.Ticks))
            {
                return VersionInconsistencyType.NUMBER_OK_DATE_KO;
            }
            else
            {
                return VersionInconsistencyType.NO_INCONSISTENCY;
            }
        }
        #endregion // FIN ZONE Méthodes privées.

    }
    #endregion // FIN ZONE classe PasswordLogic
}
