using System;
using System.Configuration;

namespace Home.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Nombre de jours de conservation des logs.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int LogsConservationNumberOfDays
        {
            get
            {
                return ((int)(this["LogsConservationNumberOfDays"]));
            }
            set
            {
                this["LogsConservationNumberOfDays"] = value;
            }
        }
        
        /// <summary>
        /// Mode de chiffrement des mots de passe.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Mixed")]
        public string PasswordEncryptionMode
        {
            get
            {
                return ((string)(this["PasswordEncryptionMode"]));
            }
            set
            {
                this["PasswordEncryptionMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kipipass")]
        public string ApplicationName
        {
            get
            {
                return ((string)(this["ApplicationName"]));
            }
            set
            {
                this["ApplicationName"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string DataFolderName
        {
            get
            {
                return ((string)(this["DataFolderName"]));
            }
            set
            {
                this["DataFolderName"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TempImages")]
        public string TempImageFolderName
        {
            get
            {
                return ((string)(this["TempImageFolderName"]));
            }
            set
            {
                this["TempImageFolderName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int TempImagesConservationNumberOfDays
        {
            get
            {
                return ((int)(this["TempImagesConservationNumberOfDays"]));
            }
            set
            {
                this["TempImagesConservationNumberOfDays"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("smtp.live.com")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SmtpDefaultServerName
        {
            get
            {
                return ((string)(this["SmtpDefaultServerName"]));
            }
            set
            {
                this["SmtpDefaultServerName"] = value;
            }
        }
        
        /// <summary>
        /// Pseudonum du compte mail smtp par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer@mail.example")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SmtpDefaultUsername
        {
            get
            {
                return ((string)(this["SmtpDefaultUsername"]));
            }
            set
            {
                this["SmtpDefaultUsername"] = value;
            }
        }
        
        /// <summary>
        /// Port du compte mail smtp par défaut.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("587")]
        public int SmtpDefaultPort
        {
            get
            {
                return ((int)(this["SmtpDefaultPort"]));
            }
            set
            {
                this["SmtpDefaultPort"] = value;
            }
        }
        
        /// <summary>
        /// Option SSL du compte mail smtp par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SmtpDefaultEnableSSL
        {
            get
            {
                return ((bool)(this["SmtpDefaultEnableSSL"]));
            }
            set
            {
                this["SmtpDefaultEnableSSL"] = value;
            }
        }
        
        /// <summary>
        /// Adresse d'expedition email du compte mail smtp par défaut.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer@mail.example")]
        public string SmtpDefaultEmailAddressFrom
        {
            get
            {
                return ((string)(this["SmtpDefaultEmailAddressFrom"]));
            }
            set
            {
                this["SmtpDefaultEmailAddressFrom"] = value;
            }
        }
        
        /// <summary>
        /// Password Chiffré du compte mail smtp par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SMTP_PASSWORD_PLACEHOLDER")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SmtpDefaultPassword
        {
            get
            {
                return ((string)(this["SmtpDefaultPassword"]));
            }
            set
            {
                this["SmtpDefaultPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MotionDetectionPixellatePixelSizeImages
        {
            get
            {
                return ((int)(this["MotionDetectionPixellatePixelSizeImages"]));
            }
            set
            {
                this["MotionDetectionPixellatePixelSizeImages"] = value;
            }
        }
        
        /// <summary>
        /// S-ous pourcentage de détection de mouvement pour commander une mise à jour du background.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MotionDetectionRefreshBackgroundLevel
        {
            get
            {
                return ((int)(this["MotionDetectionRefreshBackgroundLevel"]));
            }
            set
            {
                this["MotionDetectionRefreshBackgroundLevel"] = value;
            }
        }
        
        /// <summary>
        /// En détection de mouvement, utilise une itération de 2 pixels au lieu de 1.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int MotionDetectionRefreshBackgroundLoopStep
        {
            get
            {
                return ((int)(this["MotionDetectionRefreshBackgroundLoopStep"]));
            }
            set
            {
                this["MotionDetectionRefreshBackgroundLoopStep"] = value;
            }
        }
        
        /// <summary>
        /// Pseudonum du compte mail smtp 1 par défaut.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer1@mail.example")]
        public string SmtpDefaultUsername1
        {
            get
            {
                return ((string)(this["SmtpDefaultUsername1"]));
            }
            set
            {
                this["SmtpDefaultUsername1"] = value;
            }
        }
        
        /// <summary>
        /// Pseudonum du compte mail smtp 2 par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer2@mail.example")]
        public string SmtpDefaultUsername2
        {
            get
            {
                return ((string)(this["SmtpDefaultUsername2"]));
            }
            set
            {
                this["SmtpDefaultUsername2"] = value;
            }
        }
        
        /// <summary>
        /// Pseudonum du compte mail smtp 3 par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer3@mail.example")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SmtpDefaultUsername3
        {
            get
            {
                return ((string)(this["SmtpDefaultUsername3"]));
            }
            set
            {
                this["SmtpDefaultUsername3"] = value;
            }
        }
        
        /// <summary>
        /// Pseudonum du compte mail smtp 4 par défaut.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer4@mail.example")]
        public string SmtpDefaultUsername4
        {
            get
            {
                return ((string)(this["SmtpDefaultUsername4"]));
            }
            set
            {
                this["SmtpDefaultUsername4"] = value;
            }
        }
        
        /// <summary>
        /// Uri base de la page PHP wenService pour avoir le nom du prochain username smtp.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/home/app_webservices/getNextSmtpUsername.php")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SmtpNextDefaultUsernameWebServiceUri
        {
            get
            {
                return ((string)(this["SmtpNextDefaultUsernameWebServiceUri"]));
            }
            set
            {
                this["SmtpNextDefaultUsernameWebServiceUri"] = value;
            }
        }
        
        /// <summary>
        /// Uri base de la page PHP web service de log des démarrage d'application de tous les utilisateurs.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/home/app_webservices/logStartingAppUserInfos.php")]
        public string LogStartingAppUserInfosWebServiceUri
        {
            get
            {
                return ((string)(this["LogStartingAppUserInfosWebServiceUri"]));
            }
            set
            {
                this["LogStartingAppUserInfosWebServiceUri"] = value;
            }
        }
        
        /// <summary>
        /// Adresse d'expedition email du compte mail smtp 1 par défaut.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer1@mail.example")]
        public string SmtpDefaultEmailAddressFrom1
        {
            get
            {
                return ((string)(this["SmtpDefaultEmailAddressFrom1"]));
            }
            set
            {
                this["SmtpDefaultEmailAddressFrom1"] = value;
            }
        }
        
        /// <summary>
        /// Adresse d'expedition email du compte mail smtp 2 par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer2@mail.example")]
        public string SmtpDefaultEmailAddressFrom2
        {
            get
            {
                return ((string)(this["SmtpDefaultEmailAddressFrom2"]));
            }
            set
            {
                this["SmtpDefaultEmailAddressFrom2"] = value;
            }
        }
        
        /// <summary>
        /// Adresse d'expedition email du compte mail smtp 3 par défaut.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer3@mail.example")]
        public string SmtpDefaultEmailAddressFrom3
        {
            get
            {
                return ((string)(this["SmtpDefaultEmailAddressFrom3"]));
            }
            set
            {
                this["SmtpDefaultEmailAddressFrom3"] = value;
            }
        }
        
        /// <summary>
        /// Adresse d'expedition email du compte mail smtp 4 par défaut.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute("app.mailer4@mail.example")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SmtpDefaultEmailAddressFrom4
        {
            get
            {
                return ((string)(this["SmtpDefaultEmailAddressFrom4"]));
            }
            set
            {
                this["SmtpDefaultEmailAddressFrom4"] = value;
            }
        }
        
        /// <summary>
        /// Nom du fichier texte contenant le numéro de la version actuelle pour les mises à jour.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2_kipipassActualVersionNumber.txt")]
        public string ApplicationUpdateActualVersionNumTextFile
        {
            get
            {
                return ((string)(this["ApplicationUpdateActualVersionNumTextFile"]));
            }
            set
            {
                this["ApplicationUpdateActualVersionNumTextFile"] = value;
            }
        }
        
        /// <summary>
        /// Uri du répertoire du produit pour les mises à jour.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://w.productsite.example/includes/products")]
        public string ApplicationUpdateFolderPrimaryUri
        {
            get
            {
                return ((string)(this["ApplicationUpdateFolderPrimaryUri"]));
            }
            set
            {
                this["ApplicationUpdateFolderPrimaryUri"] = value;
            }
        }

        /// <summary>
        /// Extension des noms d'execcutables d'installatioon de mises à jour.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute(".exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ApplicationUpdateInstallerExtension
        {
            get
            {
                return ((string)(this["ApplicationUpdateInstallerExtension"]));
            }
            set
            {
                this["ApplicationUpdateInstallerExtension"] = value;
            }
        }

        /// <summary>
        /// Prefixe des noms d'execcutables d'installatioon de mises à jour.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kipipass-")]
        public string ApplicationUpdateInstallerPrefixName
        {
            get
            {
                return ((string)(this["ApplicationUpdateInstallerPrefixName"]));
            }
            set
            {
                this["ApplicationUpdateInstallerPrefixName"] = value;
            }
        }
        
        /// <summary>
        /// Uri du site pour un sondage sur l'application.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/product_home_survey.php")]
        public string AppSurveyUri
        {
            get
            {
                return ((string)(this["AppSurveyUri"]));
            }
            set
            {
                this["AppSurveyUri"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/product_home_doc.php")]
        public string UserGuideAndDocumentationUri
        {
            get
            {
                return ((string)(this["UserGuideAndDocumentationUri"]));
            }
            set
            {
                this["UserGuideAndDocumentationUri"] = value;
            }
        }
        
        /// <summary>
        /// Uri du site pour le report de bug en phase Beta.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/product_home_report.php")]
        public string BetaTestReportBugUri
        {
            get
            {
                return ((string)(this["BetaTestReportBugUri"]));
            }
            set
            {
                this["BetaTestReportBugUri"] = value;
            }
        }
        
        /// <summary>
        /// Uri du site web de l'éditeur.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/product_home_overview.php")]
        public string EditorUri
        {
            get
            {
                return ((string)(this["EditorUri"]));
            }
            set
            {
                this["EditorUri"] = value;
            }
        }
        
        /// <summary>
        /// Nom du fichier texte contenant le numéro de la version de test pour les mises à jour.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2_kipipassActualVersionNumber_Test.txt")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ApplicationUpdateActualVersionNumTextFile_Test
        {
            get
            {
                return ((string)(this["ApplicationUpdateActualVersionNumTextFile_Test"]));
            }
            set
            {
                this["ApplicationUpdateActualVersionNumTextFile_Test"] = value;
            }
        }
        
        /// <summary>
        /// Uri du webService pour obtenir l'ip de l'utilisateur.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/home/app_webservices/getIp.php")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string GetUserIpWebServiceUri
        {
            get
            {
                return ((string)(this["GetUserIpWebServiceUri"]));
            }
            set
            {
                this["GetUserIpWebServiceUri"] = value;
            }
        }

        /// <summary>
        /// Uri get de la liste noir des users depuis le XML.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://w.productsite.example/home/app_webservices/usersBlackList.xml")]
        public string GetUsersBlackListedFileUri
        {
            get
            {
                return ((string)(this["GetUsersBlackListedFileUri"]));
            }
            set
            {
                this["GetUsersBlackListedFileUri"] = value;
            }
        }

        /// <summary>
        /// Uri du répertoire du produit pour les mises à jour.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.authorsite.example/includes/products")]
        public string ApplicationUpdateFolderSecondaryUri
        {
            get
            {
                return ((string)(this["ApplicationUpdateFolderSecondaryUri"]));
            }
            set
            {
                this["ApplicationUpdateFolderSecondaryUri"] = value;
            }
        }
        
        /// <summary>
        /// Nom du Dossier de données utilisateurs du logiciel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kipipass")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string AppDataFolderName
        {
            get
            {
                return ((string)(this["AppDataFolderName"]));
            }
            set
            {
                this["AppDataFolderName"] = value;
            }
        }

        /// <summary>
        /// Uri de la page Facebook 
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.facebook.com/pages/SampleSoft/000000000000000")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string FacebookUri
        {
            get
            {
                return ((string)(this["FacebookUri"]));
            }
            set
            {
                this["FacebookUri"] = value;
            }
        }
    }
}
