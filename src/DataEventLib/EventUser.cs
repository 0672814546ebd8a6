using System.Windows.Controls;

namespace DataEventLib
{
    namespace Lib
    {
        /// <summary>
        /// Appends the Data of each data event to a TextBox until removeDataHandler is called.
        /// </summary>
        public class EventUser
        {
            TextBox output;
            public EventUser(TextBox output)
            {
                this.output = output;
                EventSender.DataInfo += dataHandler;
            }

            /// <summary>
            /// A sender may be on any thread, so the box is touched through its Dispatcher.
            /// </summary>
            void dataHandler(object sender, DataInfoEventArgs e)
            {
                output.Dispatcher.InvokeAsync(() => output.AppendText(e.Data));
            }

            public void removeDataHandler()
            {
                EventSender.DataInfo -= dataHandler;
            }
        }
    }
}
