// Stands in for UnityHTTP's HTTP.Request and HTTP.Response, written over System.Net.Http.HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
    /// <summary>
    /// Send() works on a pool thread; the caller polls isDone from its coroutine. On a failure response
    /// stays null and exception is set.
    /// </summary>
    public class Request
    {
        static readonly HttpClient _client = new HttpClient();
        static int s_inFlight;

        /// <summary>Requests sent and not yet answered (read by the host, which plays the player's part).</summary>
        public static int InFlight
        {
            get { return s_inFlight; }
        }

        public bool acceptGzip = true;
        /// <summary>
        /// Nothing in this stub ever reads useCache or sets isTimeout; a request that runs past
        /// HttpClient's default 100-second timeout ends instead with exception set and response
        /// left null.
        /// </summary>
        public bool useCache = false;
        public bool isTimeout;
        public Response response;
        public Exception exception;

        readonly string _method;
        readonly string _uri;
        readonly byte[] _bytes;
        readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        volatile bool _isDone;

        public Request(string method, string uri)
            : this(method, uri, null)
        {
        }

        public Request(string method, string uri, byte[] bytes)
        {
            _method = method;
            _uri = uri;
            _bytes = bytes;
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        public void AddHeader(string name, string value)
        {
            _headers.Add(new KeyValuePair<string, string>(name.ToLowerInvariant(), value));
        }

        public void Send()
        {
            _isDone = false;
            System.Threading.Interlocked.Increment(ref s_inFlight);
            Task.Run(_SendAsync);
        }

        async Task _SendAsync()
        {
            try
            {
                HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(_method.ToUpperInvariant()), _uri);

                if (_bytes != null)
                {
                    message.Content = new ByteArrayContent(_bytes);
                }

                foreach (KeyValuePair<string, string> header in _headers)
                {
                    // content-type belongs to the body; a request without one has nowhere to put it.
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                    {
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }

                if (acceptGzip)
                {
                    message.Headers.TryAddWithoutValidation("accept-encoding", "gzip");
                }

                using (HttpResponseMessage reply = await _client.SendAsync(message))
                {
                    byte[] body = await reply.Content.ReadAsByteArrayAsync();

                    if (reply.Content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        using (GZipStream gzip = new GZipStream(new MemoryStream(body), CompressionMode.Decompress))
                        using (MemoryStream plain = new MemoryStream())
                        {
                            gzip.CopyTo(plain);
                            body = plain.ToArray();
                        }
                    }

                    response = new Response((int)reply.StatusCode, body);
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref s_inFlight);
                _isDone = true;
            }
        }
    }

    public class Response
    {
        public int status;

        readonly byte[] _bytes;

        public Response(int status, byte[] bytes)
        {
            this.status = status;
            _bytes = bytes;
        }

        public string Text
        {
            get { return (_bytes == null) ? string.Empty : Encoding.UTF8.GetString(_bytes); }
        }
    }
}
