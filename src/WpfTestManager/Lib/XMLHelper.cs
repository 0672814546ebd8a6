/*
 * Reads and writes test results in an XML file named TestResult.xml, resolved against the current
 * working directory: SaveResult appends one Test record, ShowData loads the document, and
 * ClearXMLData empties every TestResult element while keeping the element itself, so later saves
 * still find a parent. Most failures are reported in message boxes rather than thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;

namespace WpfTestManager.Lib
{
    class XMLHelper
    {
        static string filePath = "TestResult.xml";

        /// <summary>
        /// Appends one Test element under the first TestResult element and saves. A missing file or
        /// missing TestResult element is shown in a message box, and that result is not stored.
        /// </summary>
        public static void SaveResult(double Vin, double Vout, double Vgain, int DeviceId, string TotalResult)
        {
            try
            {
            XDocument doc = XDocument.Load(filePath);
            XElement testResultdata =
                new XElement("Test",
                     new XElement("ID", DeviceId),
                     new XElement("Vin", Vin),
                     new XElement("Vout", Vout),
                     new XElement("Vgain", Vgain),
                     new XElement("Result", TotalResult)

                 );
            // First throws when no TestResult element exists; the catch turns that into a message
            // box and the file is left unsaved.
            doc.Descendants("TestResult").First().Add(testResultdata);
            doc.Save(filePath);
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message);
            }
        }



        /// <summary>
        /// Only a missing file yields null; other load errors, such as malformed XML, propagate to
        /// the caller.
        /// </summary>
        XDocument ShowData()
        {
            //read
            try
            {
                XDocument doc = XDocument.Load(filePath);
                return doc;
            }
            catch (System.IO.FileNotFoundException xe)
            {
                MessageBox.Show(xe.Message);
                return null;
            }

        }

        /// <summary>
        /// The filePath parameter hides the static field, so the caller chooses the file.
        /// </summary>
        public static void ClearXMLData(string filePath)
        {
            try
            {
                XDocument doc = XDocument.Load(filePath);


                foreach (XElement elm in doc.Descendants("TestResult"))
                {
                    if (elm == null)
                    {
                        MessageBox.Show("XML Data All Cleared!");
                        break;
                    }
                    elm.RemoveAll();
                }
                doc.Save(filePath);

            }
            catch (Exception)
            {
                MessageBox.Show("Please wait while the XML data is being cleared ... ");
            }


        }
    }
}
