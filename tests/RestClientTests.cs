/*
 * Runs RestClient against a local HttpListener: each test starts the blocking api call on a worker
 * task, accepts and answers the request here, then checks what was sent and what api returned.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HTTPWebControl;
using Xunit;

public class RestClientTests
{
    static HttpListener Listen(out string url)
    {
        // Binding port 0 lets the system pick a free port; the probe is stopped so HttpListener
        // can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        return listener;
    }

    [Fact]
    public async Task ApiPostsBodyToEndpointPlusPathAndReturnsReply()
    {
        using (HttpListener listener = Listen(out string url))
        {
            RestClient client = new RestClient(url + "testresult", HttpVerb.POST, "{ \"Id\": \"7\" }");
            // api blocks until a reply arrives, so it runs on another task while this one serves
            // the request.
            Task<string> reply = Task.Run(() => client.api("/result"));

            HttpListenerContext context = await listener.GetContextAsync();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes("stored");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();

            Assert.Equal("POST", context.Request.HttpMethod);
            // Endpoint and parameters are joined as written: "testresult" plus "/result" gives
            // "/testresult/result".
            Assert.Equal("/testresult/result", context.Request.Url.AbsolutePath);
            Assert.Equal("application/json", context.Request.ContentType);
            Assert.Equal("{ \"Id\": \"7\" }", body);
            Assert.Equal("stored", await reply);
        }
    }

    [Fact]
    public async Task ApiThrowsOnAnErrorStatus()
    {
        using (HttpListener listener = Listen(out string url))
        {
            RestClient client = new RestClient(url + "device/");
            Task<string> reply = Task.Run(() => client.api("amptest"));

            HttpListenerContext context = await listener.GetContextAsync();
            context.Response.StatusCode = 500;
            context.Response.Close();

            Assert.Equal("GET", context.Request.HttpMethod);
            // A 500 status makes GetResponse throw WebException, which surfaces when the task is
            // awaited.
            await Assert.ThrowsAsync<WebException>(() => reply);
        }
    }
}
