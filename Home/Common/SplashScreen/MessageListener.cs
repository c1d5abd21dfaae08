/*
 * Keeps one shared instance, created on first access, whose Message and Opacity the splash window
 * binds to. ReceiveMessage and ReceiveOpacity store the value, raise PropertyChanged with the
 * property's name, then run DispatcherHelper.DoEvents so the pending repaint happens before the
 * caller goes on.
 */
using System.ComponentModel;

namespace Home.Common.SplashScreen
{
    /// <summary>
    /// Carries the start-up messages and the fade to the splash window, which binds to Message and
    /// Opacity. App's start-up holds the UI thread, so each change lets the window repaint at once.
    /// </summary>
    public sealed class MessageListener : INotifyPropertyChanged
    {
        #region Fields

        private static MessageListener mInstance;
        private static readonly object padlock = new object();

        private string mMessage;
        /// <summary>
        /// Starts at 1, so the window is fully opaque until the first ReceiveOpacity.
        /// </summary>
        private double mOpacity = 1d;

        #endregion

        private MessageListener() { }

        #region properties

        public static MessageListener Instance
        {
            get
            {
                // Checked once without the lock for speed, and again inside it so two first
                // callers can't create two instances.
                if (mInstance == null)
                {
                    lock (padlock)
                    {
                        if (mInstance == null)
                        {
                            mInstance = new MessageListener();
                        }
                    }
                }
                return mInstance;
            }
        }

        public string Message
        {
            get { return mMessage; }
        }

        public double Opacity
        {
            get { return mOpacity; }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region methods

        public void ReceiveMessage(string message)
        {
            mMessage = message;
            notify("Message");
        }

        public void ReceiveOpacity(double opacity)
        {
            mOpacity = opacity;
            notify("Opacity");
        }

        private void notify(string propertyName)
        {
            // The handler is copied first, so an unsubscribe between the null test and the call
            // can't leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            // Runs even when nobody subscribed, so a message still yields to the dispatcher.
            DispatcherHelper.DoEvents();
        }

        #endregion
    }
}
