/*
 * Tests the HTTP request command against an HttpListener on a free loopback port. A background
 * thread serves one request at a time, storing the method, query and body of the latest request in
 * fields the test methods read after SendRequest returns. Requests to /missing get 404 and all
 * others get 200. xUnit builds a new instance for each test, so each test gets its own listener
 * and temporary folder, and Dispose closes and deletes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Commander.Managed;
using Xunit;

namespace Commander.Managed.Tests
{
    /// <summary>
    /// Drives the HTTP command against a listener on 127.0.0.1 that records what arrives and answers
    /// with a fixed body.
    /// </summary>
    public class SendHttpRequestCommandTests : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _root;
        readonly string _folder = Path.Combine(Path.GetTempPath(), "commander-tests-" + Guid.NewGuid().ToString("N"));
        string _method, _query;
        byte[] _body;

        public SendHttpRequestCommandTests()
        {
            _root = "http://127.0.0.1:" + FreePort() + "/";
            _listener.Prefixes.Add(_root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Directory.CreateDirectory(_folder);
        }

        static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port, read back from LocalEndpoint;
            // the probe is stopped at once, so nothing listens there until the caller uses it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives; once Dispose closes the listener
                    // it throws, and the empty catch ends the loop and the thread.
                    HttpListenerContext context = _listener.GetContext();
                    _method = context.Request.HttpMethod;
                    _query = context.Request.Url.Query;
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    _body = body.ToArray();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    byte[] answer = Encoding.ASCII.GetBytes("answer");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    // Closing the response sends it, and the fields are set before that, so they
                    // hold this request's values by the time SendRequest returns.
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            _listener.Close();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Get_SendsContentAsQueryAndSavesTheResponse()
        {
            SendHttpRequestCommand command = new SendHttpRequestCommand(_root + "print?job=1");
            command.ResponseFileName = Path.Combine(_folder, "response.txt");
            // The method is passed in lower case and must arrive as GET; the content is appended
            // with & to the query already in the URL, giving ?job=1&copies=2.
            SendHttpRequestResult result = command.SendRequest("get", "copies=2", "text/plain");
            Assert.Equal(200, result.StatusCode);
            Assert.Equal("GET", _method);
            Assert.Equal("?job=1&copies=2", _query);
            Assert.Equal("answer", File.ReadAllText(command.ResponseFileName));
        }

        [Theory]
        [InlineData("HEAD")]
        [InlineData("DELETE")]
        public void HeadAndDelete_SendContentAsQueryWithoutBody(string method)
        {
            SendHttpRequestResult result = new SendHttpRequestCommand(_root + "print").SendRequest(method, "copies=2", "text/plain");
            Assert.Equal(200, result.StatusCode);
            Assert.Equal(method, _method);
            Assert.Equal("?copies=2", _query);
            // For HEAD and DELETE the content also goes into the query, and no body is sent.
            Assert.Empty(_body);
        }

        [Theory]
        [InlineData("POST", "text/plain; charset = UTF-16", "unicode")]
        [InlineData("PUT", "application/x-www-form-urlencoded", "us-ascii")]
        [InlineData("POST", "text/plain", "utf-8")]
        public void PostAndPut_SendTheBodyInTheContentTypesCharset(string method, string contentType, string expectedEncoding)
        {
            // The charset is read from the content type even with spaces around the equals sign:
            // UTF-16 gives Unicode bytes, form-urlencoded without a charset gives US-ASCII, and
            // plain text without one gives UTF-8, with é telling them apart.
            SendHttpRequestResult result = new SendHttpRequestCommand(_root + "print").SendRequest(method, "caf\u00e9", contentType);
            Assert.Equal(200, result.StatusCode);
            Assert.Equal(method, _method);
            Assert.Equal(Encoding.GetEncoding(expectedEncoding).GetBytes("caf\u00e9"), _body);
        }

        [Fact]
        public void VariableMap_IsUrlEncodedAndEmptyValuesAreDropped()
        {
            Dictionary<string, string> variables = new Dictionary<string, string>();
            variables["a"] = "x y&z=1";
            variables["b"] = "";
            variables["c"] = "2";
            new SendHttpRequestCommand(_root + "print").SendRequest("POST", variables, "application/x-www-form-urlencoded");
            // Names and values are URL-encoded, "x y&z=1" becoming x+y%26z%3d1, and b is left out
            // because its value is empty.
            Assert.Equal("a=x+y%26z%3d1&c=2", Encoding.ASCII.GetString(_body));
        }

        [Fact]
        public void Response_NeverOverwritesAFileAlreadyThere()
        {
            string first = Path.Combine(_folder, "response.txt");
            File.WriteAllText(first, "kept");
            File.WriteAllText(Path.Combine(_folder, "response(1).txt"), "kept too");
            SendHttpRequestCommand command = new SendHttpRequestCommand(_root + "print");
            command.ResponseFileName = first;
            // With response.txt and response(1).txt already taken, the answer goes to
            // response(2).txt.
            command.SendRequest("GET", "", "text/plain");
            Assert.Equal("kept", File.ReadAllText(first));
            Assert.Equal("kept too", File.ReadAllText(Path.Combine(_folder, "response(1).txt")));
            Assert.Equal("answer", File.ReadAllText(Path.Combine(_folder, "response(2).txt")));
        }

        [Fact]
        public void Errors_GiveTheStatusOrMinusOneWithTheMessage()
        {
            SendHttpRequestResult missing = new SendHttpRequestCommand(_root + "missing").SendRequest("GET", "", "text/plain");
            // A server error comes back as its HTTP status code.
            Assert.Equal(404, missing.StatusCode);

            // A fresh free port has no listener, so the connection fails: the status is -1 and
            // Description carries a message.
            SendHttpRequestResult refused = new SendHttpRequestCommand("http://127.0.0.1:" + FreePort() + "/").SendRequest("GET", "", "text/plain");
            Assert.Equal(-1, refused.StatusCode);
            Assert.False(string.IsNullOrEmpty(refused.Description));
        }
    }
}
