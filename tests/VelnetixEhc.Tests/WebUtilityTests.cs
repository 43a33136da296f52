/*
 * Runs small loopback HTTP servers and points WebUtility at them, using settings written by the
 * inherited WriteSettings, to check when a request goes direct and when it goes through the
 * configured proxy. It also checks that a refused connection gives null, and that
 * AsyncCheckWebContent hands its callback a RequestState holding the request and check type. Each
 * server replies with its own name and the request line it received, so the returned text shows
 * which server answered and in which form the URL was sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Velnetix.Ehc.Core;
using Xunit;
using WebUtility = Velnetix.Ehc.Core.WebUtility;

namespace Velnetix.Ehc.Tests
{
    public class WebUtilityTests : SettingsFileTest
    {
        /// <summary>
        /// An HTTP server on 127.0.0.1 that answers each request with its name and the request line
        /// it saw; as a proxy it sees the absolute URL.
        /// </summary>
        private sealed class LoopbackServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS choose a free port; Port reads it back after Start.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly string _name;
            /// <summary>
            /// Written by the serving thread under a lock and read by the test once the reply has
            /// arrived.
            /// </summary>
            public readonly List<string> RequestLines = new List<string>();

            public LoopbackServer(string name)
            {
                _name = name;
                _listener.Start();
                // A background thread does not keep the test process alive if the listener is
                // never stopped.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            /// <summary>
            /// Handles one request per connection: reads the request line, skips headers up to the
            /// blank line, records the line, then answers with an exact Content-Length and
            /// Connection: close and drops the connection. The loop ends when Stop makes
            /// AcceptTcpClient throw.
            /// </summary>
            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = _listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                            string line = reader.ReadLine();
                            // IsNullOrEmpty stops both at the blank line ending the headers and at
                            // end of stream.
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            lock (RequestLines) RequestLines.Add(line);
                            byte[] body = Encoding.UTF8.GetBytes(_name + " saw " + line);
                            // Content-Length counts the UTF-8 bytes of the body, not its
                            // characters.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " +
                                body.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                        }
                    }
                }
                catch (Exception) { } // stopped
            }

            public void Dispose() { _listener.Stop(); }
        }

        /// <summary>
        /// Rows: proxy enabled with an address goes through the proxy; proxy disabled goes direct;
        /// a blank proxy server goes direct even when the proxy is enabled.
        /// </summary>
        [Theory]
        [InlineData(true, "127.0.0.1", true)]
        [InlineData(false, "127.0.0.1", false)]
        [InlineData(true, " ", false)]
        public void GetWebContent_DirectOrThroughProxy(bool enableProxy, string proxyServer, bool viaProxy)
        {
            using (LoopbackServer server = new LoopbackServer("server"))
            using (LoopbackServer proxy = new LoopbackServer("proxy"))
            {
                WriteSettings("EnableProxy=" + enableProxy, "ProxyServer=" + proxyServer, "ProxyPort=" + proxy.Port);
                // A loopback address never goes through a proxy: the proxied request names
                // 0.0.0.0, which a direct request does not reach.
                string url = (viaProxy ? "http://0.0.0.0:" : "http://127.0.0.1:") + server.Port + "/page?q=1";

                string text = WebUtility.GetWebContent(url, 5000);

                if (viaProxy)
                {
                    // A proxy receives the absolute URL in the request line, while the server
                    // reached directly receives only the path and query.
                    Assert.Equal("proxy saw GET " + url + " HTTP/1.1", text);
                    Assert.Empty(server.RequestLines);
                }
                else
                {
                    Assert.Equal("server saw GET /page?q=1 HTTP/1.1", text);
                    Assert.Empty(proxy.RequestLines);
                }
            }
        }

        [Fact]
        public void GetWebContent_RefusedAddress_GivesNull()
        {
            // Binding to a free port and then stopping gives a port that nothing listens on, so
            // the connection is refused. GetWebContent is expected to return null rather than
            // throw.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            Assert.Null(WebUtility.GetWebContent("http://127.0.0.1:" + port + "/", 5000));
        }

        [Fact]
        public void AsyncCheckWebContent_CallsBackWithRequestState()
        {
            using (LoopbackServer proxy = new LoopbackServer("proxy"))
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                WriteSettings("EnableProxy=true", "ProxyServer=127.0.0.1", "ProxyPort=" + proxy.Port);
                string url = "http://0.0.0.0:1/check";
                RequestState state = null;
                string text = null;

                WebUtility.AsyncCheckWebContent(url, ar =>
                {
                    state = ar.AsyncState as RequestState;
                    try
                    {
                        using (WebResponse response = state.request.EndGetResponse(ar))
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            text = reader.ReadToEnd();
                    }
                    finally
                    {
                        done.Set();
                    }
                }, NetworkCheckType.HOT_NEWS_SEARCH);

                Assert.True(done.WaitOne(10000));
                Assert.Equal(NetworkCheckType.HOT_NEWS_SEARCH, state.checkType);
                Assert.Equal(new Uri(url), state.request.RequestUri);
                Assert.Equal("proxy saw GET " + url + " HTTP/1.1", text);
            }
        }
    }
}
