using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.CompilerServices;

namespace WpfTestAppJune6.Model.WindowLib
{
    /// <summary>
    /// Interaction logic for FlexProgBarWindow.xaml
    /// </summary>
    public partial class FlexProgBarWindow : Window
    {

        /// <summary>
        /// t is the delay per step in units of 10 ms. With 101 steps, t=2 runs about 2 s.
        /// IsIndeterminate makes the bar indeterminate.
        /// </summary>
        public FlexProgBarWindow(string title, int t, bool IsIndeterminate)
        {
            InitializeComponent();

            this.progText.HorizontalAlignment = HorizontalAlignment.Center;

            this.Show();
            //t : 10 ms is the base resolution
            progBarDoWork(t, IsIndeterminate);
            // progBarDoWork returns at its first await, so the title is still set right away.
            Title = title;
        }
                
        async void progBarDoWork(int t, bool IsIndeterminate = true)
        {
            await Task.Run(() =>
            {
                for (int i = 0; i <= 100; i++)
                {
                    try
                    {
                        //ms
                        System.Threading.Thread.Sleep(t * 10);

                        this.progBar.Dispatcher.Invoke(() =>
                        {
                            this.progBar.Value = i;
                            // When indeterminate, the bar animates and Value is not shown.
                            this.progBar.IsIndeterminate = IsIndeterminate;
                        });
                        this.Dispatcher.Invoke(() =>
                        {
                            progText.Text = "Process ongoing ...  " + i;
                        });
                    }
                    catch { }
                }

                //auto close after progress bar 
                this.Dispatcher.Invoke(() =>
                {
                    this.Close();
                });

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
