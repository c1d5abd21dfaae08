/*
 * Reports an error to the user: when given an exception, it logs it through log4net and shows a
 * modal error box with the message followed by the exception's full text; when given null, it
 * shows only the message and logs nothing.
 */
using System;
using System.Windows;
using BusinessLogicLayer.Utils;
using Home.DialogBox;
using log4net;

namespace Home.Utils
{
    /// <summary>
    /// Classe pour afficher les erreurs
    /// </summary>
    class ExceptionHandler
    {
        private static ILog logger = Logger.GetLogger(typeof(ExceptionHandler));
        internal static void HandleException(Exception ex, string message)
        {
            if(ex != null)
            {
                 logger.Error(string.Format("Unhandeled exception: {0}", message), ex);
                 // ex.ToString() includes the type, message and stack trace, so the box can be
                 // long.
                 MyMessageBox infoBox = new MyMessageBox(string.Format("{0} - {1}", message, ex.ToString()), "Erreur", MessageBoxButton.OK, MessageBoxImage.Error) { ShowInTaskbar = true };
                 infoBox.ShowDialog();
            }
            else
            {
                MyMessageBox infoBox = new MyMessageBox(message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error) { ShowInTaskbar = true };
                infoBox.ShowDialog();
            }
        }
    }
}
