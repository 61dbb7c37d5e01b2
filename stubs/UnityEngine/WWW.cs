// Stand-in for Unity's WWW: a real HTTP GET in the background. When the environment variable
// WWW_HOST (host:port) is set, the request goes there instead of the URL's host, path and query
// kept. Not Unity's code.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A coroutine that yields a WWW waits until isDone.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        /// <summary>The target is taken now, so a request still starting later goes where WWW_HOST said then.</summary>
        public WWW(string url)
        {
            Uri target = Redirect(url);
            request = Task.Run(() => Get(target));
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        /// <summary>The response body; empty while the request runs and when it failed.</summary>
        public string text
        {
            get { return request.IsCompleted ? request.Result : ""; }
        }

        static async Task<string> Get(Uri target)
        {
            try
            {
                return await client.GetStringAsync(target);
            }
            catch (Exception)
            {
                return "";
            }
        }

        static Uri Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            UriBuilder target = new UriBuilder(url);
            if (!string.IsNullOrEmpty(host))
            {
                Uri to = new Uri("http://" + host);
                target.Host = to.Host;
                target.Port = to.Port;
            }
            return target.Uri;
        }
    }
}
