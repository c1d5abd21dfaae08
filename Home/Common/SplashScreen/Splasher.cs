/*
 * Holds one shared splash window that callers assign through Splash, then show and later close.
 * Both calls do nothing while no window is assigned.
 */
using System;
using System.Windows;

namespace Home.Common.SplashScreen
{
    public static class Splasher
    {
        #region Fields

        private static Window mSplash;

        #endregion

        #region properties

        public static Window Splash
        {
            get { return mSplash; }
            set { mSplash = value; }
        }

        #endregion

        #region static methods

        public static void ShowSplash()
        {
            if (mSplash != null) mSplash.Show();
        }

        public static void CloseSplash()
        {
            if (mSplash != null)
            {
                mSplash.Close();

                // Dispose runs only when the window's runtime type implements IDisposable. The
                // mSplash reference stays set after closing.
                if (mSplash is IDisposable) (mSplash as IDisposable).Dispose();
            }
        }

        #endregion
    }
}
