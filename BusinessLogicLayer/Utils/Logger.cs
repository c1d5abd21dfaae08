/*
 * Sets up log4net from code the first time any logger is asked for, then returns named loggers
 * from this assembly's repository. Both GetLogger overloads go through configure, which adds a
 * single rolling file appender under a lock and hands back the repository name for LogManager. The
 * appender writes into LogFolder, one file per day.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;

namespace BusinessLogicLayer.Utils
{
    /// <summary>
    /// Loggers log4net, configurés par le code (sans fichier de configuration) : un fichier par jour
    /// dans le dossier des journaux.
    /// </summary>
    public static class Logger
    {
        private static readonly object padlock = new object();
        private static bool configured;

        /// <summary>
        /// Le dossier des fichiers du journal, nettoyé par LoggerService.DeleteOldLogFiles.
        /// </summary>
        public static readonly string LogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        public static ILog GetLogger(Type type)
        {
            return LogManager.GetLogger(configure(), type.FullName);
        }

        internal static ILog GetLogger(string name)
        {
            return LogManager.GetLogger(configure(), name);
        }

        private static string configure()
        {
            ILoggerRepository repository = LogManager.GetRepository(typeof(Logger).Assembly);
            // The lock makes two threads asking at the same time add the appender only once; two
            // appenders would write each message twice.
            lock (padlock)
            {
                if (!configured)
                {
                    PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
                    layout.ActivateOptions();
                    RollingFileAppender appender = new RollingFileAppender
                    {
                        File = LogFolder + Path.DirectorySeparatorChar,
                        StaticLogFileName = false,
                        RollingStyle = RollingFileAppender.RollingMode.Date,
                        DatePattern = "yyyyMMdd'.log'",
                        AppendToFile = true,
                        LockingModel = new FileAppender.MinimalLock(),
                        Layout = layout
                    };
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(repository, appender);
                    configured = true;
                }
            }
            return repository.Name;
        }
    }
}
