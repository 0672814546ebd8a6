/*
 * Event arguments carrying one string, set in the constructor and read-only outside the class.
 */
using System;

namespace DataEventLib
{
    namespace Lib
    {
        public class DataInfoEventArgs : EventArgs
        {
            public DataInfoEventArgs(string data)
            {
                this.Data = data;
            }
            public string Data { get; private set; }
        }
    }
}
