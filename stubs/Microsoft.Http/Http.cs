// Stands in for the Microsoft.Http client of the WCF REST Starter Kit (not served by NuGet):
// only the members solsarix.Addin.Common and solsarix.Local call, doing real HTTP over HttpWebRequest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.Http.Headers;
using Cookie = Microsoft.Http.Headers.Cookie;

namespace Microsoft.Http
{
    public enum HttpMethod { GET, POST }

    /// <summary>Thrown when a request gets no HTTP response at all (refused, unreachable, timed out).</summary>
    public class HttpStageProcessingException : Exception
    {
        public HttpStageProcessingException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Query string pairs, sent in the order added.</summary>
    public class HttpQueryString : List<KeyValuePair<string, string>>
    {
        public void Add(string name, string value)
        {
            Add(new KeyValuePair<string, string>(name, value));
        }

        internal static string Encode(IEnumerable<KeyValuePair<string, string>> pairs)
        {
            return string.Join("&", pairs.Select(p => Uri.EscapeDataString(p.Key ?? "") + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }

    public class HttpFormValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>An application/x-www-form-urlencoded form; a null value is sent empty.</summary>
    public class HttpUrlEncodedForm : IEnumerable<HttpFormValue>
    {
        private readonly List<HttpFormValue> values = new List<HttpFormValue>();

        public HttpUrlEncodedForm() { }

        public HttpUrlEncodedForm(IDictionary<string, string> values)
        {
            foreach (var kvp in values) Add(kvp.Key, kvp.Value);
        }

        public void Add(string name, string value)
        {
            values.Add(new HttpFormValue { Name = name, Value = value });
        }

        /// <summary>Adds a copy: changing an entry of this form leaves the form it came from as it was.</summary>
        public void Add(HttpFormValue value)
        {
            Add(value.Name, value.Value);
        }

        public HttpContent CreateHttpContent()
        {
            return new HttpContent(Encoding.UTF8.GetBytes(HttpQueryString.Encode(values.Select(v => new KeyValuePair<string, string>(v.Name, v.Value)))),
                "application/x-www-form-urlencoded");
        }

        public IEnumerator<HttpFormValue> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A multipart/form-data form; parts go in the order added.</summary>
    public class HttpMultipartMimeForm
    {
        private readonly List<Tuple<string, string, HttpContent>> parts = new List<Tuple<string, string, HttpContent>>();

        public void Add(string name, string fileName, HttpContent content)
        {
            parts.Add(Tuple.Create(name, fileName, content));
        }

        public void Add(string name, string value)
        {
            parts.Add(Tuple.Create(name, (string)null, new HttpContent(Encoding.UTF8.GetBytes(value ?? ""), null)));
        }

        public HttpContent CreateHttpContent()
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = s => { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            foreach (var part in parts)
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + part.Item1 + "\"");
                if (part.Item2 != null) write("; filename=\"" + part.Item2 + "\"");
                if (part.Item3.ContentType != null) write("\r\nContent-Type: " + part.Item3.ContentType);
                write("\r\n\r\n");
                body.Write(part.Item3.Bytes, 0, part.Item3.Bytes.Length);
                write("\r\n");
            }
            write("--" + boundary + "--\r\n");
            return new HttpContent(body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }
    }

    /// <summary>A request or response body, held in memory.</summary>
    public class HttpContent
    {
        internal byte[] Bytes;
        public string ContentType { get; private set; }

        internal HttpContent(byte[] bytes, string contentType)
        {
            Bytes = bytes;
            ContentType = contentType;
        }

        /// <summary>Reads the file now, so it may be deleted once this returns.</summary>
        public static HttpContent Create(FileInfo file, string contentType)
        {
            return new HttpContent(File.ReadAllBytes(file.FullName), contentType);
        }

        public Stream ReadAsStream()
        {
            return new MemoryStream(Bytes, false);
        }
    }

    public class HttpResponseHeaders
    {
        /// <summary>One Cookie per Set-Cookie header of the response.</summary>
        public HeaderValues<Cookie> SetCookie { get; internal set; }
    }

    public class HttpRequestHeaders
    {
        /// <summary>Sent as the Cookie header.</summary>
        public HeaderValues<Cookie> Cookie { get; set; }
    }

    public class HttpResponseMessage : IDisposable
    {
        public HttpStatusCode StatusCode { get; internal set; }
        public HttpContent Content { get; internal set; }
        public HttpResponseHeaders Headers { get; internal set; }

        /// <summary>
        /// Dispose does nothing in this stub, while the starter kit's response releases its
        /// content. Here nothing is left open by the time it is returned, because Send has already
        /// copied the body into memory and disposed the web response.
        /// </summary>
        public void Dispose() { }
    }

    public class HttpClient : IDisposable
    {
        public HttpClient(string baseAddress)
        {
            BaseAddress = baseAddress;
            DefaultHeaders = new HttpRequestHeaders();
        }

        /// <summary>Kept as given.</summary>
        public string BaseAddress { get; private set; }

        public HttpRequestHeaders DefaultHeaders { get; private set; }

        public HttpResponseMessage Get()
        {
            return Send("GET", new Uri(BaseAddress, UriKind.Absolute), null);
        }

        public HttpResponseMessage Get(Uri uri, HttpQueryString queryString)
        {
            string url = uri.ToString();
            if (queryString != null && queryString.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + HttpQueryString.Encode(queryString);
            return Send("GET", new Uri(url, UriKind.Absolute), null);
        }

        public HttpResponseMessage Post(string uri, HttpContent content)
        {
            return Send("POST", new Uri(uri, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(uri) : new Uri(BaseAddress.TrimEnd('/') + "/" + uri), content);
        }

        private HttpResponseMessage Send(string method, Uri uri, HttpContent content)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            if (DefaultHeaders.Cookie != null && DefaultHeaders.Cookie.Any())
                request.Headers[HttpRequestHeader.Cookie] = string.Join("; ", DefaultHeaders.Cookie.Select(c => c.ToRequestString()));
            HttpWebResponse response;
            try
            {
                if (content != null)
                {
                    request.ContentType = content.ContentType;
                    request.ContentLength = content.Bytes.Length;
                    using (Stream s = request.GetRequestStream())
                        s.Write(content.Bytes, 0, content.Bytes.Length);
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                // Non-2xx statuses come back as a response, not as an exception.
                response = (HttpWebResponse)ex.Response;
            }
            catch (WebException ex)
            {
                throw new HttpStageProcessingException(method + " " + uri + " failed: " + ex.Message, ex);
            }
            using (response)
            using (var body = new MemoryStream())
            {
                using (Stream s = response.GetResponseStream()) s.CopyTo(body);
                var setCookie = new HeaderValues<Cookie>();
                foreach (string header in response.Headers.GetValues("Set-Cookie") ?? new string[0])
                    setCookie.AddString(header);
                return new HttpResponseMessage
                {
                    StatusCode = response.StatusCode,
                    Content = new HttpContent(body.ToArray(), response.ContentType),
                    Headers = new HttpResponseHeaders { SetCookie = setCookie }
                };
            }
        }

        public void Dispose() { }
    }
}

namespace Microsoft.Http.Headers
{
    /// <summary>The values of one header kind, in order.</summary>
    public class HeaderValues<T> : List<T> where T : class
    {
        /// <summary>Parses one header value ("a=1; b=2") and adds it.</summary>
        public void AddString(string value)
        {
            Add((T)(object)Cookie.Parse(value));
        }
    }

    /// <summary>One cookie header: its name/value pairs, attributes of a Set-Cookie included.</summary>
    public class Cookie : Dictionary<string, string>
    {
        private static readonly string[] Attributes = { "path", "domain", "expires", "max-age", "secure", "httponly", "samesite", "version", "comment" };

        public static Cookie Parse(string value)
        {
            var cookie = new Cookie();
            foreach (string pair in (value ?? "").Split(';'))
            {
                int eq = pair.IndexOf('=');
                string name = (eq < 0 ? pair : pair.Substring(0, eq)).Trim();
                if (name.Length > 0) cookie[name] = eq < 0 ? "" : pair.Substring(eq + 1).Trim();
            }
            return cookie;
        }

        /// <summary>The pairs to send back in a Cookie header: Set-Cookie attributes left out.</summary>
        internal string ToRequestString()
        {
            return string.Join("; ", this.Where(kvp => !Attributes.Contains(kvp.Key.ToLowerInvariant())).Select(kvp => kvp.Key + "=" + kvp.Value));
        }
    }
}

namespace Microsoft.Http.Extensions
{
    using System.Xml;

    public static class XmlReaderContentExtensions
    {
        public static XmlReader ReadAsXmlReader(this HttpContent content, XmlReaderSettings settings)
        {
            return XmlReader.Create(content.ReadAsStream(), settings);
        }
    }
}
