/*
 * Event-argument type that carries no data beyond the base EventArgs.
 */
using System;

namespace Home.Common
{
    public class MyEventArgs : EventArgs
    {
        public MyEventArgs()
            : base()
        {

        }
    }
}
