/*
 * Code-behind for a window that shows itself on construction and holds a scrolling text display,
 * with buttons to close the window or clear the display; clrWindowMethod lets other code clear it
 * too.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfTestAppJune6.Model.OtherWindows
{
    /// <summary>
    /// Interaction logic for InstrumentWindow.xaml
    /// </summary>
    public partial class InstrumentWindow : Window
    {
      /// <summary>
      /// Stays null until Window_Loaded runs, then refers to the same TextBox as instrDisplay.
      /// </summary>
      public TextBox inst;
        public InstrumentWindow()
        {
            InitializeComponent();
           
            this.Show();
        }

        private void aboutBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the newest text visible as content grows.
            instrDisplay.ScrollToEnd();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            instrDisplay.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            inst = instrDisplay;
        }

        private void srtBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message);
            }
        }

        private void clrBtn_Click(object sender, RoutedEventArgs e)
        {
            instrDisplay.Clear();
     
        }

        public void clrWindowMethod()
        {
            instrDisplay.Clear();
        }
    }
}
