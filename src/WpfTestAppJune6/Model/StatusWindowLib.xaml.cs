/*
 * Shows a status window whose text box uses a Message object as its DataContext; it either
 * displays a fixed message or counts down and closes itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BindingSourceLib;

namespace WpfTestAppJune6.Model
{
    /// <summary>
    /// Interaction logic for StatusWindowLib.xaml
    /// </summary>
    public partial class StatusWindowLib : Window
    {
        Message display;
        public int c { get; set; }

        public StatusWindowLib(string s, bool IsCounter, int t=5)
        {

            InitializeComponent();
            display = new Message();
            this.Show();
            statusBox.DataContext = display;
            statusBox.HorizontalContentAlignment = HorizontalAlignment.Center;
            statusBox.VerticalContentAlignment = VerticalAlignment.Center;

            if (!IsCounter)
                display.Msg = s;
            else 
                counterClosing(s, t);

           
        }

        public  void counterClosing(string s, int t)
        {
 
            Task.Run(() =>
            {
                // Both i and t fall by one per pass, so the message shows t, t-1, ... 0; with t =
                // 2 it shows 2, 1, 0 for about 900 ms each, then closes after roughly 2.7 s.
                for(int i = t; i >= 0 ; i--)
                {
                    display.Msg = s + "\n\nClosing in " +  t + " secs ...";
                   
                    System.Threading.Thread.Sleep(900);
                    t--;
                }
                // Close must run on the UI thread, so the background task dispatches it.
                this.Dispatcher.Invoke(() => {
                this.Close();
                });
            });
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message);
            }
            finally
            {
                this.Close();
            }
        }

    }
}
