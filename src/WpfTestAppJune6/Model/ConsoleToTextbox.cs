/*
 * Redirects TextWriter output into a WPF TextBox, posting each update through the box's Dispatcher
 * so calls may come from any thread.
 */
using System;
using System.Windows.Controls;

namespace WpfTestAppJune6.Model
{
    public class ConsoleToTextbox : System.IO.TextWriter
    {
        TextBox output;
        public ConsoleToTextbox(TextBox output)
        {
            this.output = output;
        }

        /// <summary>
        /// Being async void, this returns to the caller before the dispatched update has run;
        /// AppendText receives value with no line break added.
        /// </summary>
        public override async void WriteLine(string value)
        {
             base.WriteLine(value);

            await output.Dispatcher.InvokeAsync(() => {
                try
                {
                   output.AppendText(value);
                }
                catch (Exception xe)
                {
                    Console.WriteLine(xe.Message);
                }

            });

        }

        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }

        public override async void Write(string value)
        {
            base.Write(value);

            await output.Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    // Write replaces the whole text with value, unlike WriteLine, which appends.
                    output.Text = value;
                }
                catch (Exception xe)
                {
                    Console.WriteLine(xe.Message);
                }
            });


        }
    }
}
