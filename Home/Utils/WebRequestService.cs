/*
 * Static helpers that make synchronous web requests to configured addresses and read each response
 * as text. They fetch the latest published version number, falling back from a primary to a
 * secondary folder. They also report the starting user's details, download an XML list of
 * blacklisted users, and read the user's WAN address. The version check logs its request failures
 * and returns an empty string, while the other helpers rethrow failures wrapped in a general
 * Exception with the original as inner exception.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using BusinessLogicLayer.Utils;
using Home.Properties;
using BusinessEntities.TransverseEntities;

namespace Home.Utils
{
    public static class WebRequestService
    {
        /// <summary>
        /// Returns the trimmed version text and, through appUpdateFolderUriIndex, which folder
        /// supplied it: 0 for the primary, 1 for the secondary. The isTest flag only chooses which
        /// configured file name is requested from either folder.
        /// </summary>
        internal static string GetWebActualVersionNumberByWebRequest(Settings appConfigSettings, bool isTest, out int appUpdateFolderUriIndex)
        {
            try
            {
                // Assigned before any request so the out parameter is set on every path; after
                // both folders fail it stays 0 and the result is empty.
                appUpdateFolderUriIndex = 0;
                string webActualVersionNumber = string.Empty;
                try
                {
                    string appUpdateActualVersionNumTextFile = string.Empty;
                    if (!isTest)
                    {
                        appUpdateActualVersionNumTextFile = appConfigSettings.ApplicationUpdateActualVersionNumTextFile;
                    }
                    else
                    {
                        appUpdateActualVersionNumTextFile = appConfigSettings.ApplicationUpdateActualVersionNumTextFile_Test;
                    }
                    // The request address is the folder URI and the file name joined by a single
                    // slash, so a folder value ending in a slash yields a double slash.
                    WebRequest request = WebRequest.Create(appConfigSettings.ApplicationUpdateFolderPrimaryUri + "/" + appUpdateActualVersionNumTextFile);
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        // Trim drops surrounding whitespace in the file, such as a trailing
                        // newline.
                        webActualVersionNumber = reader.ReadToEnd().Trim();
                    }
                    appUpdateFolderUriIndex = 0;
                }
                catch (WebException)
                {
                    // Only a WebException from the primary reaches this fallback; any other error
                    // on the primary skips the secondary and goes to the last catch below.
                    try
                    {
                        string appUpdateActualVersionNumTextFile = string.Empty;
                        if (!isTest)
                        {
                            appUpdateActualVersionNumTextFile = appConfigSettings.ApplicationUpdateActualVersionNumTextFile;
                        }
                        else
                        {
                            appUpdateActualVersionNumTextFile = appConfigSettings.ApplicationUpdateActualVersionNumTextFile_Test;
                        }
                        WebRequest request = WebRequest.Create(appConfigSettings.ApplicationUpdateFolderSecondaryUri + "/" + appUpdateActualVersionNumTextFile);
                        using (WebResponse response = request.GetResponse())
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            webActualVersionNumber = reader.ReadToEnd().Trim();
                        }
                        // The index becomes 1 only after the secondary response has been fully
                        // read.
                        appUpdateFolderUriIndex = 1;
                    }
                    catch (Exception ex)
                    {
                        // Both folders failed, so the error is logged as fatal and an empty string
                        // is returned rather than an exception thrown.
                        webActualVersionNumber = string.Empty;
                        LoggerService.Log(LogModule.Application, LogType.Fatal, string.Format("Checking of last version number by web request (for update) is on error (secondary website) : {0}", ex.Message));
                    }
                }
                catch (Exception ex)
                {
                    webActualVersionNumber = string.Empty;
                    LoggerService.Log(LogModule.Application, LogType.Fatal, string.Format("Checking of last version number by web request (for update) is on error (primary website) : {0}", ex.Message));
                }
                return webActualVersionNumber;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur lors de la vérification du numéro de dernière version.", ex);
            }
        }

        /// <summary>
        /// Sends the user's details as a query string to the given service address; the response
        /// body is read to the end and discarded, so only whether the request succeeds matters.
        /// </summary>
        internal static void LogStartingAppUserInfosByWebRequest(string logStartingAppUserInfosWebServiceUri, Version appVersion, bool hasNewVersionAvailable, Guid userGuid, string userPseudo, string userEmail)
        {
            try
            {
                StringBuilder logStartingAppQueryString = new StringBuilder(logStartingAppUserInfosWebServiceUri);
                logStartingAppQueryString.Append("?userGuid=");
                logStartingAppQueryString.Append(userGuid.ToString());
                logStartingAppQueryString.Append("&version=");
                logStartingAppQueryString.Append((hasNewVersionAvailable ? appVersion.ToString() + " (obsolete)" : appVersion.ToString()));
                logStartingAppQueryString.Append("&pseudo=");
                // Pseudo and email are URL-encoded as free text; the GUID and version are appended
                // unencoded.
                logStartingAppQueryString.Append(WebUtility.UrlEncode(userPseudo));
                logStartingAppQueryString.Append("&email=");
                logStartingAppQueryString.Append(WebUtility.UrlEncode(userEmail));
                logStartingAppQueryString.Append("&defaultsmtp=null");
                logStartingAppQueryString.Append("&software=KIPIPASS");

                WebRequest request = WebRequest.Create(logStartingAppQueryString.ToString());
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Impossible de traiter les informations utilisateurs", ex);
            }
        }

        /// <summary>
        /// Deserializes the downloaded XML as a list of UserBlackListed, the type that
        /// UserBlackListedServiceUtils.BlackListInfoOfCurrentUser holds.
        /// </summary>
        internal static List<UserBlackListed> GetUsersBlackListed(string getUsersBlackListedFileUri)
        {
            try
            {
                WebRequest request = WebRequest.Create(getUsersBlackListedFileUri);
                WebResponse response = request.GetResponse();

                XmlSerializer serializer = new XmlSerializer(typeof(List<UserBlackListed>));
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return serializer.Deserialize(sr) as List<UserBlackListed>;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Impossible d'obtenir la liste noire des utilisateurs.", ex);
            }

        }

        /// <summary>
        /// Returns the response body as it is, without the trimming the version check applies.
        /// </summary>
        internal static string GetUserIp(string getUserIpWebServiceUri)
        {
            try
            {
                WebRequest request = WebRequest.Create(getUserIpWebServiceUri);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Impossible d'obtenir l'information utilisateur du réseau WAN.", ex);
            }
        }

    }
}
