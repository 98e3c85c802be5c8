// Stand-in for the Unity 4 engine's WWW download: a real HTTP GET. The setting WWW_HOST_MAP (environment
// variable, e.g. `gameapi.example=127.0.0.1:18080`, several separated by `,` or `;`) points a host name that the
// code names at another host and port. A coroutine that yields a WWW goes on when it is done; the frame waits
// for the answer, so in game time a download takes one frame. It waits at most 2 s of real time: a server that takes
// longer answers in a later frame, while the game's time goes on as it does on the device. HTTPS checks the server's
// certificate as the device does; the setting WWW_TRUSTED_CERTS (thumbprints, separated by `,`) adds certificates
// that the device trusts, as a certificate installed on it would be (e.g. the game server stand-in's own).
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = Trusted })
        {
            Timeout = TimeSpan.FromSeconds(30)
        };
        readonly Task task;
        string body, failure;
        bool waited;

        public WWW(string url)
        {
            this.url = url;
            task = Get(MapHost(url));
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// Null when the answer came with a success status.
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? body ?? "" : ""; } }

        async Task Get(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
                {
                    body = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
        }

        /// Waits for the answer, the first time it is asked (at most 2 s).
        internal bool Finish()
        {
            if (!waited)
            {
                waited = true;
                try { task.Wait(TimeSpan.FromSeconds(2)); } catch (AggregateException) { }
            }
            return task.IsCompleted;
        }

        /// A certificate whose only fault is a root the machine does not know passes when WWW_TRUSTED_CERTS names it.
        static bool Trusted(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None) return true;
            string trusted = Environment.GetEnvironmentVariable("WWW_TRUSTED_CERTS") ?? "";
            return errors == SslPolicyErrors.RemoteCertificateChainErrors
                && trusted.Split(',').Any(t => string.Equals(t.Trim(), certificate.Thumbprint, StringComparison.OrdinalIgnoreCase));
        }

        static string MapHost(string url)
        {
            string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return url;
            foreach (string entry in map.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split(new[] { '=' }, 2);
                if (pair.Length < 2 || !string.Equals(pair[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string[] target = pair[1].Trim().Split(':');
                UriBuilder b = new UriBuilder(uri) { Host = target[0] };
                if (target.Length > 1) b.Port = int.Parse(target[1]);
                return b.Uri.AbsoluteUri;
            }
            return url;
        }
    }
}
