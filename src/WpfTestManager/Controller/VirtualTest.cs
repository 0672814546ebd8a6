/*
 * Simulates one amplifier test run in a WPF window. startTest sends Console output into a text box
 * and generates random Vin and Vout readings. It derives the gain from them and grades each of the
 * three against a fixed threshold. It then updates process-wide pass, fail and total counters and
 * a yield percentage, colours the result block and saves the readings through XMLHelper. Finally
 * it reloads TestResult.xml into a grid and posts the readings as JSON to two web endpoints.
 * ShowDataInGrid and SendData read the properties the run has just set.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using HTTPWebControl;
using Newtonsoft.Json.Linq;
using WpfTestManager.Lib;

using System.Data; /*for accessing dataset to Database*/
using System.Data.SqlClient; /*connecting to SQL*/
using System.Windows.Markup; /*loading xaml*/
using System.Windows.Controls.Primitives;
using System.Xaml;
using Microsoft.Win32; /*for registry*/
using WpfTestManager.Controller;
using WpfTestAppJune6.Model;

namespace WpfTestManager.Controller
{
    class VirtualTest
    {
        public ConsoleToTextbox textboxOutput;
        public string TestResult { get; private set; }

        public string TotalResult { get; private set; }
        private Random r;
        public int DeviceId { get; private set; }
        public double Vin { get; private set; }
        public double Vout { get; private set; }
        public double Vgain { get; private set; }
        /// <summary>
        /// These counters are static, so they add up across every VirtualTest instance for the life
        /// of the process, while Yield is stored per instance.
        /// </summary>
        public static int TotalUnit { get; set; }
        public static int PassUnit { get; set; }
        public static int FailUnit { get; set; }
        public double Yield { get; set; }

        /// <summary>
        /// Returns when the run ends, so the caller can keep Start disabled until then: two
        /// overlapping calls would share the console writer and the counters.
        /// </summary>
        public async Task startTest(DataGrid TestResultGrid, TextBox textDisplay3, TextBlock txtTestResult, TextBox IdTxt) //start test
        {
            TestResult = "";
            textDisplay3.Clear();
            //Open console to textbox writer
            ConsoleToTextbox textbox = new ConsoleToTextbox(textDisplay3);
            // From here, Console writes in this class go to the writer built over textDisplay3.
            Console.SetOut(textbox);
            Console.Write("");
            await Task.Delay(200);
            r = new Random();
            // The simulated device id falls between 0 and 49999 and is shown in IdTxt.
            DeviceId = r.Next(50000);
            IdTxt.Text = DeviceId.ToString();
            txtTestResult.Background = Brushes.Snow;
            txtTestResult.Text = " Test Ongoing ...";
            Console.WriteLine("\nChecking connection with instrument... ");
            await Task.Delay(400);
            Console.WriteLine("\nConnection... OK");
            await Task.Delay(300);
            Console.WriteLine("\nBegin initialization process...");
            await Task.Delay(500);
            Console.WriteLine("\nStarting test... ");
            Console.SetOut(textbox);
            await Task.Delay(400);

            Console.WriteLine("\nStart Vin test... ");
            await Task.Delay(300);
            var Vint= VinTest();
            // The pass check uses the unrounded reading, while the stored and printed Vin is
            // rounded to three decimals.
            Vin = Math.Round(Vint,3);
            string VinResult = "";
            string VinRes = "";
            if (Vint > 0.030) { VinResult ="Passed"; }
            else { VinResult ="Fail"; }
            VinRes = "\nVin Test " + Vin + " V  " + VinResult;
            Console.WriteLine(VinRes);
            TestResult = VinRes;

            await Task.Delay(400);
            Console.WriteLine("\nStart Vout test... ");
            await Task.Delay(300);
            var Voutt=VoutTest();
            Vout = Math.Round(Voutt,3);
            string VoutResult = "";
            string VoutRes = "";
            // Vout readings range from about 2.511 to 5.001, so this threshold can go either way.
            if (Voutt > 3.000) { VoutResult = "Passed"; }
            else { VoutResult = "Fail"; }
            VoutRes = "\nVout Test " + Vout + " V  " + VoutResult;
            Console.WriteLine(VoutRes);
            TestResult =TestResult+ VoutRes;

            await Task.Delay(400);
            Console.WriteLine("\nCalculating Vgain ... ");
            await Task.Delay(300);
            // The gain is computed from the already rounded Vin and Vout. For example, 3.511 /
            // 0.055 gives 63.836, which passes the 55 threshold. Vin is never zero, because the
            // smallest reading is 0.035.
            Vgain = Math.Round(Vout / Vin, 3);
            string VgainResult = "";
            string VgainRes = "";
            if (Vgain > 55.000) { VgainResult = "Passed"; }
            else { VgainResult = "Fail"; }
            VgainRes = "\nAmp Vgain " + Vgain + "  " + VgainResult;
            Console.WriteLine(VgainRes);
            TestResult = TestResult + VgainRes;
            await Task.Delay(400);

            //Reset the textbox writer
            textbox.Close();
            // The first writer is closed and a fresh one over the same text box takes over as
            // console output for the closing summary.
            textbox = new ConsoleToTextbox(textDisplay3);
            Console.SetOut(textbox);
            await Task.Delay(300);
            Console.WriteLine("\nClosing connection with instrument... ");
            await Task.Delay(300);
            //display result
            string separator = "\n------------------------------";
            string resultHeader = separator + "\nTest Result Output" + separator;
            Console.WriteLine(resultHeader + "\nDevice Id : " + DeviceId + TestResult);
            // The unit passes only if all three checks passed, and exactly one of the pass or fail
            // counters grows per run.
            if (VinResult == "Passed" && VoutResult == "Passed" && VgainResult == "Passed") 
            { 
                TotalResult = "Passed";
                PassUnit = PassUnit + 1;
            }
            else { 
                TotalResult = "Fail";
                FailUnit = FailUnit + 1;
            }
            TotalUnit = TotalUnit + 1;
            // The cast to double avoids integer division. For example, 3 passes out of 4 units
            // gives 75.
            Yield = Math.Round((double)PassUnit / TotalUnit * 100, 2);

            string TotalResultString = separator + "\nTest Result : " + TotalResult +separator + "\nUnits tested: "+ TotalUnit + "      Pass Units: "+ PassUnit + "        Yield: " + Yield;
            Console.WriteLine(TotalResultString);
            // A failed run turns the result block red, and a passed run turns it orange.
            if (TotalResult == "Fail") 
            { 
                txtTestResult.Background = Brushes.Red;
            }
            else { 
                txtTestResult.Background = Brushes.Orange;
            }
            txtTestResult.Text = "         " + TotalResult;

            //Save test result to xml
            WpfTestManager.Lib.XMLHelper.SaveResult(Vin, Vout, Vgain, DeviceId, TotalResult);
            ShowDataInGrid(TestResultGrid);
            SendData();
            //close temp
            textbox.Close();
            // Console.Out still refers to this closed writer until the next startTest installs a
            // new one.
            textbox.Dispose();
        }

        private double VinTest()
        {
            Random random = new Random();
            int number = random.Next(4);
            // number is 0 to 3, so readings run from 0.03512 to 0.06512.
            double measurement = (number + 3.512) / 100;
            return measurement;
        }

        private double VoutTest()
        {
            Random random = new Random();
            int number = random.Next(50, 100);
            // number is 50 to 99, giving a fraction of about 0.511 to 1.001, to which number2 (2
            // to 4) adds the whole volts.
            double result3Dec = (number + 1.11723) / 100;
            Random random2 = new Random();
            int number2 = random2.Next(2, 5);
            double measurement = number2 + result3Dec;
            return measurement;
        }

        private XDocument ShowData()
        {
            // The relative path resolves against the process working directory.
            string path = "TestResult.xml";
            try
            {
                return XDocument.Load(path);
            }
            catch (FileNotFoundException Ex)
            {
                // Only a missing file is caught here: the message is shown and null is returned,
                // while other load errors propagate to the caller.
                MessageBox.Show(Ex.Message);
            }
            return null;
        }

        public void ShowDataInGrid(DataGrid TestResultGrid)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create("TestResult.xml"))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(reader);
                    // The first table the DataSet infers from the XML becomes the grid source.
                    TestResultGrid.ItemsSource = ds.Tables[0].DefaultView;
                    //auto scroll to bottom to datagrid
                    if (TestResultGrid.Items.Count > 0)
                    {
                        // The grid's first visual child is expected to be a border whose child is
                        // the ScrollViewer. If either cast fails, the scroll step is skipped.
                        var border = VisualTreeHelper.GetChild(TestResultGrid, 0) as Decorator;
                        if (border != null)
                        {
                            var scroll = border.Child as ScrollViewer;
                            if (scroll != null) scroll.ScrollToEnd();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            
        }

        private void SendData()
        {
            // Json.NET accepts the single-quoted strings, and every value, numbers included, is
            // sent as a JSON string.
            JObject jsonVal = JObject.Parse("{ 'actionID': 'amptest', 'Id':'" + DeviceId + "', 'vin':'" + Vin + "', 'vout':'" + Vout + "', 'vgain': '" + Vgain + "', 'result':'" + TotalResult + "', 'yield':'" + Yield + "' }");
            String data1 = jsonVal.ToString();
            try
            {
                RestClient clientV2 = new RestClient("https://testlab.example/device/", HttpVerb.POST, data1);
                // Each post has its own try block, so a failure here does not stop the second
                // post.
                clientV2.api("amptest");
            }
            catch
            {
                //api service error
            }
            // The second payload uses a different action id and different key casing, and it
            // leaves out yield.
            JObject jsonVal2 = JObject.Parse("{ 'actionID': 'add', 'Id':'" + DeviceId + "', 'Vin':'" + Vin + "', 'Vout':'" + Vout + "', 'Vgain': '" + Vgain + "', 'TestResult':'" + TotalResult + "' }");
            String data = jsonVal2.ToString();
            try
            {
                RestClient clientM2 = new RestClient("https://testlab.example/testresult", HttpVerb.POST, data);
                clientM2.api("/result");
            }
            catch
            {
                //api service error
            }

        }
    }
}
