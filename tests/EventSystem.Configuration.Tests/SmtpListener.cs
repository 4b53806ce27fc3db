/*
 * Runs a one-session SMTP server for tests that send mail. The constructor binds a loopback
 * listener on the first port that accepts it, starting at a random number from 2000 to 8999 and
 * counting up, then starts a thread that serves one connection. Session answers each line by its
 * first word, stores the DATA text in Data, and ends on QUIT or when the client closes. Dispose
 * stops the listener, which also ends a thread still waiting to accept.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EventSystem.Configuration.Tests
{
    /// <summary>
    /// An SMTP server on 127.0.0.1, on a free port from 2000 up, for one session: it takes one mail (Data holds
    /// its text), or, with RefuseLogin, offers AUTH LOGIN and refuses any user with 535.
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        readonly TcpListener _listener;
        /// <summary>
        /// Written by the serving thread when the DATA block ends, null until then; each line is
        /// kept with an LF after it.
        /// </summary>
        public string Data;
        /// <summary>
        /// Read on each EHLO, so it must be set before the client greets.
        /// </summary>
        public bool RefuseLogin;

        public SmtpListener()
        {
            // The loop has no upper bound: it keeps moving up while Start throws, for example on a
            // port already in use.
            for (int port = new Random().Next(2000, 9000); ; port++)
            {
                try
                {
                    _listener = new TcpListener(IPAddress.Loopback, port);
                    _listener.Start();
                    break;
                }
                catch (SocketException)
                {
                }
            }
            // A background thread lets the test process exit even if no client ever connects.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            // Gives the port actually bound, which the loop may have moved up from its random
            // start.
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        void Serve()
        {
            try
            {
                // Any exception ends the one session; the thread never accepts again.
                Session();
            }
            catch (Exception)
            {
                // The listener stopped, or the client went away.
            }
        }

        void Session()
        {
            using (TcpClient client = _listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 localhost ready");
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    // Only the first word counts, upper-cased, so ehlo and EHLO match alike.
                    string command = line.Split(' ')[0].ToUpperInvariant();
                    // With RefuseLogin the EHLO reply spans two lines, the last offering AUTH
                    // LOGIN; any AUTH command is answered 535 either way.
                    if (command == "EHLO")
                        writer.WriteLine(RefuseLogin ? "250-localhost\r\n250 AUTH LOGIN" : "250 localhost");
                    else if (command == "AUTH")
                        writer.WriteLine("535 authentication failed");
                    else if (command == "DATA")
                    {
                        writer.WriteLine("354 go ahead");
                        string text = "";
                        // Reads until the line that is just a dot, which is not kept in the text.
                        for (string data; (data = reader.ReadLine()) != ".";)
                            text += data + "\n";
                        Data = text;
                        writer.WriteLine("250 queued");
                    }
                    else if (command == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                        writer.WriteLine("250 ok");
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener makes a pending AcceptTcpClient throw, which Serve catches.
            _listener.Stop();
        }
    }
}
