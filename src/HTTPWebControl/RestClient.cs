using System.IO;
using System.Net;
using System.Text;

namespace HTTPWebControl
{
    /// <summary>
    /// Holds one endpoint, verb and JSON body; each api call sends them as one request.
    /// </summary>
    public class RestClient
    {
        string endPoint;
        HttpVerb httpMethod;
        string postJSON;

        public RestClient(string endPoint, HttpVerb httpMethod = HttpVerb.GET, string postJSON = null)
        {
            this.endPoint = endPoint;
            this.httpMethod = httpMethod;
            this.postJSON = postJSON;
        }

        /// <summary>
        /// Sends the request to endPoint + parameters, joined as they are written, and returns the
        /// reply's body. An error status or a host that can't be reached throws.
        /// </summary>
        public string api(string parameters)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endPoint + parameters);
            request.Method = httpMethod.ToString();
            if (postJSON != null)
            {
                request.ContentType = "application/json";
                byte[] body = Encoding.UTF8.GetBytes(postJSON);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
