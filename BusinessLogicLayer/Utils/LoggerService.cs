using System;
using System.IO;
using log4net;

namespace BusinessLogicLayer.Utils
{
    /// <summary>
    /// Journal de l'application, un logger par module.
    /// </summary>
    public static class LoggerService
    {
        public static void Log(LogModule module, LogType type, string message)
        {
            ILog logger = Logger.GetLogger(module.ToString());
            switch (type)
            {
                case LogType.Warning:
                    logger.Warn(message);
                    break;
                case LogType.Error:
                    logger.Error(message);
                    break;
                case LogType.Fatal:
                    logger.Fatal(message);
                    break;
                default:
                    logger.Info(message);
                    break;
            }
        }

        /// <summary>
        /// Supprime les fichiers du journal modifiés pour la dernière fois il y a plus de ce nombre de jours.
        /// </summary>
        public static void DeleteOldLogFiles(int days)
        {
            if (!Directory.Exists(Logger.LogFolder))
            {
                return;
            }
            DateTime limit = DateTime.Now.AddDays(-days);
            foreach (string file in Directory.GetFiles(Logger.LogFolder))
            {
                if (File.GetLastWriteTime(file) < limit)
                {
                    File.Delete(file);
                }
            }
        }
    }
}
