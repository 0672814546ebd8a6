/*
 * Shows a progress window titled by the caller that advances a bar from 0 to 100 on a background
 * task and then closes itself; the constructor starts the work without waiting for it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.CompilerServices;


namespace WpfTestAppJune6.Model
{
    /// <summary>
    /// Interaction logic for SimpleProgBarWindow.xaml
    /// </summary>
    public partial class SimpleProgBarWindow : Window
    {
        public SimpleProgBarWindow(string t)
        {
            InitializeComponent();

            Title = t;

            this.progText.HorizontalAlignment = HorizontalAlignment.Center;

            this.Show();

            progBarDoWork();


        }
        async void progBarDoWork()
        {
            await Task.Run(() =>
            {
                // Each of the 101 steps sleeps USERINTERVAL * 10 = 50 ms, so a full run takes
                // about 5 seconds.
                int USERINTERVAL = 5;

                for (int i = 0; i <= 100; i++)
                {
                    try
                    {
                        //ms
                        System.Threading.Thread.Sleep(USERINTERVAL * 10);

                        // Invoke blocks the worker until the UI thread has applied the value; any
                        // exception in a step is swallowed and the loop moves on.
                        this.progBar.Dispatcher.Invoke(() =>
                        {
                            this.progBar.Value = i;
                        });
                        this.Dispatcher.Invoke(() =>
                        {
                            progText.Text = "Process ongoing ...  " + i;
                        });
                    }
                    catch { }
                }
            });


            await Task.Run(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.Close();
                });

            });
        }
    }
}
