/*
 * Turns proxy choices into settings for the service, and tests a proxy by sending a HEAD request
 * through it to the update server configured at the service. SaveProxy only builds the
 * SettingsAction; the caller sends it, for example through ProtoHelper.SetSettings. ValidateProxy
 * reads the update server with ProtoHelper.ReadAllSettings before each test, so every test costs a
 * full settings read first.
 */
using System;
using System.Net;

namespace GuardxCsLib
{
    /// <summary>
    /// The proxy the service's updates go through.
    /// </summary>
    public class ProxyHelper
    {
        /// <summary>
        /// The HEAD request waits up to 20 seconds, then gives up with a WebException that has no
        /// response.
        /// </summary>
        private const int TIMEOUT_MS = 20000;

        public class ProxyData
        {
            public bool useProxy;
            public bool useDefaultProxy;
            public string server;
            public ushort port;
            public string user;
            public string password;
        }

        private ProtoHelper protoHelper;

        public ProxyHelper(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// The update settings to send: one per proxy field.
        /// </summary>
        public action.SettingsAction SaveProxy(ProxyData proxyData)
        {
            action.SettingsAction settingsAction = new action.SettingsAction();
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { UseProxy = proxyData.useProxy } });
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { UseDefaultProxy = proxyData.useDefaultProxy } });
            // Protobuf string fields reject null, so missing values are sent as empty strings.
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { ProxyServer = proxyData.server ?? string.Empty } });
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { ProxyPort = proxyData.port } });
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { ProxyUser = proxyData.user ?? string.Empty } });
            settingsAction.Settings.Add(new core.Settings { Update = new core.settings.Update { ProxyPassword = proxyData.password ?? string.Empty } });
            return settingsAction;
        }

        /// <summary>
        /// Asks for the update server through the proxy. The proxy works when it answers, unless it
        /// refuses the credentials.
        /// </summary>
        public bool ValidateProxy(ProxyData proxyData)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + protoHelper.ReadAllSettings().UpdateServer + "/");
            request.Method = "HEAD";
            request.Timeout = TIMEOUT_MS;
            if (proxyData.useDefaultProxy)
            {
                // Uses the system proxy with the logged-on user's default credentials; the server,
                // port, user and password in proxyData are ignored.
                request.Proxy = WebRequest.GetSystemWebProxy();
                request.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }
            else
            {
                request.Proxy = new WebProxy(proxyData.server, proxyData.port);
                if (!string.IsNullOrEmpty(proxyData.user))
                {
                    // Credentials are attached only when a user name is given; the password may be
                    // empty.
                    request.Proxy.Credentials = new NetworkCredential(proxyData.user, proxyData.password);
                }
            }
            try
            {
                request.GetResponse().Close();
                return true;
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // Any HTTP answer other than 407 counts as success. For example, a 404 from the
                // update server still shows that the proxy passed the request on. A timeout or a
                // refused connection has no response and gives false.
                return response != null && response.StatusCode != HttpStatusCode.ProxyAuthenticationRequired;
            }
            catch (UriFormatException)
            {
                return false;
            }
        }
    }
}
