/*
 * Runs pending work on the current thread's WPF dispatcher queue, down to Background priority, and
 * then returns. It does this by pushing a nested dispatcher frame that a queued
 * Background-priority callback later ends.
 */
using System;
using System.Security.Permissions;
using System.Windows.Threading;
using Dispatcher = System.Windows.Threading.Dispatcher;

namespace Home.Common.SplashScreen
{
    public static class DispatcherHelper
    {
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Background is a low priority, so ExitFrames runs only after queued work of higher
            // priority, such as layout and rendering, has been processed.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);

            try
            {
                // Blocks in a nested message loop until ExitFrames sets Continue to false. An
                // InvalidOperationException, thrown when dispatcher processing is disabled or the
                // dispatcher has shut down, is swallowed.
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException) { }
        }

        private static Object ExitFrames(Object frame)
        {
            ((DispatcherFrame)frame).Continue = false;

            return null;
        }


    }
}
