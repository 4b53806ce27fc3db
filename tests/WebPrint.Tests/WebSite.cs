/*
 * Starts the site for the "site" test collection and stops it afterwards. It walks up from the
 * test binary's folder to the one holding run.sh, takes a free loopback port, and runs "run.sh
 * start web" with the port, a temp runtime folder and NO_BUILD in the environment, so the site
 * serves the build in 002_part/bin/Release/site. Tests add formats under a per-port folder, read
 * the print record from the runtime folder, and send requests through Browser, which keeps
 * cookies, leaves redirects unfollowed and posts forms back with their view state. Dispose stops
 * the site and deletes the test formats.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPrint.Tests
{
    /// <summary>The site as ./run.sh start web serves it (as last built), on a free port, with its own runtime folder.</summary>
    public sealed class WebSite : IDisposable
    {
        public WebSite()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Stops at the first ancestor folder that holds run.sh.
            while (!File.Exists(Path.Combine(dir, "run.sh")))
                dir = Path.GetDirectoryName(dir);
            Root = dir;
            RuntimeFolder = Path.Combine(Path.GetTempPath(), "webprint-tests-" + Guid.NewGuid().ToString("N"));
            // Port 0 lets the system pick a free port; the listener is stopped at once so the site
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Blocks until the script exits.
            RunScript("start web");
        }

        public string Root { get; private set; }
        public string RuntimeFolder { get; private set; }
        public int Port { get; private set; }

        public string SiteFolder
        {
            get { return Path.Combine(Root, "002_part", "bin", "Release", "site"); }
        }

        /// <summary>The fixture's own folder of label formats in the site's (printing may save a format).</summary>
        public string TestFormats
        {
            // Keyed by port, so fixtures on different ports do not share formats; Dispose deletes
            // it.
            get { return Path.Combine(SiteFolder, "formats", "test-" + Port); }
        }

        /// <summary>Adds a label format of the engine stand-in; returns its name in the site.</summary>
        public string AddFormat(string name, string lines)
        {
            Directory.CreateDirectory(TestFormats);
            File.WriteAllText(Path.Combine(TestFormats, name + ".btw"), "LABEL FORMAT\n" + lines);
            // The name as the site knows it, for example "test-5000/Minimum" on port 5000.
            return "test-" + Port + "/" + name;
        }

        /// <summary>What the engine stand-in recorded of the prints.</summary>
        public string[] Printed
        {
            get
            {
                string file = Path.Combine(RuntimeFolder, "engine", "printed.txt");
                // An empty array before anything has been printed.
                return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            }
        }

        public Browser NewBrowser(string userAgent = "Mozilla/5.0 (X11; Linux x86_64) Firefox/115.0")
        {
            // The trailing "/" makes relative page names resolve under the site root.
            return new Browser("http://127.0.0.1:" + Port + "/", userAgent);
        }

        public void Dispose()
        {
            RunScript("stop web");
            if (Directory.Exists(TestFormats))
                Directory.Delete(TestFormats, true);
        }

        private void RunScript(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", "run.sh " + arguments);
            start.WorkingDirectory = Root;
            start.UseShellExecute = false;
            // Settings reach run.sh through the child process's environment.
            start.EnvironmentVariables["NO_BUILD"] = "1";
            start.EnvironmentVariables["WEB_PORT"] = Port.ToString();
            start.EnvironmentVariables["WEB_DIR"] = RuntimeFolder;
            using (Process process = Process.Start(start))
                process.WaitForExit();
        }
    }

    /// <summary>A browser session: cookies kept, redirects not followed, forms posted back with their view state.</summary>
    public sealed class Browser
    {
        private readonly HttpClient m_client;

        public Browser(string baseUrl, string userAgent)
        {
            // Redirects are not followed so Status and Location show the 302; the Cookies
            // initializer has already run when this body executes.
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false };
            m_client = new HttpClient(handler) { BaseAddress = new Uri(baseUrl) };
            // Added without validation so the user agent string is sent as given.
            m_client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", userAgent);
        }

        public CookieContainer Cookies { get; } = new CookieContainer();

        public HttpStatusCode Status { get; private set; }
        public string Location { get; private set; }
        public string Html { get; private set; }

        public string Get(string url)
        {
            // Blocks on the request; Send records the status, location and body.
            return Send(m_client.GetAsync(url).Result);
        }

        /// <summary>Posts the form of the last page back to url with its view state and the given fields.</summary>
        public string PostBack(string url, params string[] fields)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            // Carries only the hidden fields found on the last page. PostBack reads Html, so an
            // earlier request must have set it.
            foreach (string name in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR" })
            {
                // Expects id before value in the tag; attribute values are HTML-encoded, so they
                // are decoded before posting.
                Match field = Regex.Match(Html, "id=\"" + name + "\" value=\"([^\"]*)\"");
                if (field.Success)
                    form.Add(new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(field.Groups[1].Value)));
            }
            // Fields come as name, value pairs, so the count must be even.
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            // The form encoding carries line breaks such as "\r\n" in values.
            return Send(m_client.PostAsync(url, new FormUrlEncodedContent(form)).Result);
        }

        private string Send(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            // Null when the response has no Location header.
            Location = response.Headers.Location == null ? null : response.Headers.Location.ToString();
            // The body is read whatever the status, so a redirect leaves its own body in Html.
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }
    }

    /// <summary>
    /// Ties the "site" name on the test class to this fixture, so xUnit makes one WebSite for the
    /// whole collection.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<WebSite>
    {
    }
}
