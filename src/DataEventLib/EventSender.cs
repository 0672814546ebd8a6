using System;

namespace DataEventLib
{
    namespace Lib
    {
        /// <summary>
        /// The data event that every EventUser listens to. Static, since an EventUser is handed
        /// only its TextBox.
        /// </summary>
        public static class EventSender
        {
            public static event EventHandler<DataInfoEventArgs> DataInfo;

            public static void SendData(string data)
            {
                DataInfo?.Invoke(null, new DataInfoEventArgs(data));
            }
        }
    }
}
