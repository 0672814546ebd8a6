/*
 * Code-behind for the main window, which has three panels of buttons and read-only text displays.
 * Panel one passes a timestamped string to EventSender.SendData and clears textDisplay, whose
 * EventUser is created on load and detached on unload; panel two opens a self-closing status
 * window and progress window; panel three awaits a VirtualTest run given TestResultGrid,
 * textDisplay3, txtTestResult and IdTxt. Loading the window clears TestResult.xml and then shows
 * data in the grid; unloading restores console output and shuts down the application.
 */
using System;
using DataEventLib.Lib;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WpfTestAppJune6.Model;
using WpfTestManager.Lib;
using WpfTestManager.Controller;
using BindingSourceLib;
using WpfTestAppJune6.Model.WindowLib;

using System.Xml.XPath;

namespace WpfTestManager.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Disposed in Exit when set, before the console is pointed back at standard output.
        /// </summary>
        public ConsoleToTextbox textboxOutput;

        static  string filePath = "TestResult.xml";


        private void textDisplay3_TextChanged(object sender, TextChangedEventArgs e)
        {
            textDisplay3.ScrollToEnd();
        }

        private void TestResultBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// startTest is awaited, so the button stays disabled until the whole run ends.
        /// </summary>
        private async void startBtn3_Click(object sender, RoutedEventArgs e)
        {
            startBtn3.IsEnabled = false;
            VirtualTest vt = new VirtualTest();
            await vt.startTest(TestResultGrid, textDisplay3, txtTestResult, IdTxt);
            startBtn3.IsEnabled = true;
        }

        private void stopBtn3_Click(object sender, RoutedEventArgs e)
        {
            textDisplay3.Clear();
        }

        private void textDisplay2_TextChanged(object sender, TextChangedEventArgs e)
        {
            textDisplay2.ScrollToEnd();
        }

        private void startBtn2_Click(object sender, RoutedEventArgs e)
        {
            // Both windows show and close themselves, so the references are dropped: the status
            // window counts 2, 1, 0 and closes after about 2.7 s, and the bar runs 101 steps of 20
            // ms, about 2 s.
            StatusWindowLib sw = new StatusWindowLib("Yo", true, 2);


            FlexProgBarWindow pw = new FlexProgBarWindow("Lomi", 2, true);
        }

        private void stopBtn2_Click(object sender, RoutedEventArgs e)
        {
         
        }

        private void textDisplay_TextChanged(object sender, TextChangedEventArgs e)
        {
            textDisplay.ScrollToEnd();
        }

        private void startBtn1_Click(object sender, RoutedEventArgs e)
        {
            // Sends a leading newline plus the local time in long format.
            EventSender.SendData("\nData event sent at " + DateTime.Now.ToLongTimeString());
        }

        private void stopBtn1_Click(object sender, RoutedEventArgs e)
        {
            textDisplay.Clear();
        }

        EventUser textDisplayEvent { get; set; }
        public MainWindow()
        {
            InitializeComponent();
        }
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textDisplay.Text = "";
            // The EventUser is kept in a property so Window_Unloaded can detach its handler.
            textDisplayEvent = new EventUser(textDisplay);
            textDisplay.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay.IsReadOnly = true;

            textDisplay2.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay2.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay2.IsReadOnly = true;

            textDisplay3.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay3.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            textDisplay3.IsReadOnly = true;

            TestResultGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            TestResultGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            TestResultGrid.IsReadOnly = true;

            
            try
            {
                // ClearXMLData reports its own failures, so the catch below mainly covers
                // VirtualTest; the one-second delay comes between clearing the file and reading it
                // into the grid.
                XMLHelper.ClearXMLData(filePath);

                await Task.Delay(1000);
                VirtualTest vt = new VirtualTest();


                vt.ShowDataInGrid(TestResultGrid);
            
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message, "ERROR!!!");
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            textDisplayEvent.removeDataHandler();
            
            this.Exit();
        }

        private void Exit()
        {

            if (textboxOutput != null)
            {
                try
                {
                    textboxOutput.Dispose();

                    // The current Console.Out is closed and replaced with an auto-flushing writer
                    // on standard output, so later Console writes still have a target and appear
                    // immediately.
                    Console.Out.Close();
                    Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
                }
                catch (Exception xe)
                {
                    MessageBox.Show("One window is still alive!!!");
                    MessageBox.Show(xe.Message);
                }

            }
            // Reached whether or not the console restore succeeded.
            Application.Current.Shutdown();
        }
    }
}
