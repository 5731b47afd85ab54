/*
 * Builds CrmService proxies that carry this manager's credentials and an address resolved when
 * each proxy is created. An explicit Url wins; otherwise the runtime config's server address is
 * joined with its relative service path. GetUserID shows the pattern of one short-lived proxy per
 * call, disposed when the call finishes.
 */
using System;
using System.Net;

using CrmWS = Microsoft.Crm.Sms.CrmWebService;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Hands out proxies of the CRM web service, pointed at Url or else at the runtime config's
    /// server address.
    /// </summary>
    public class CrmServiceManager : IDisposable
    {
        private RuntimeConfigItem _RuntimeConfig;
        private string _Url;
        /// <summary>
        /// Starts as the process's default credentials until replaced.
        /// </summary>
        private ICredentials _Credentials = System.Net.CredentialCache.DefaultCredentials;

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        public ICredentials Credentials
        {
            get { return _Credentials; }
            set { _Credentials = value; }
        }

        public RuntimeConfigItem RuntimeConfig
        {
            get { return _RuntimeConfig; }
            set { _RuntimeConfig = value; }
        }

        public CrmServiceManager()
        {
        }

        public CrmServiceManager(string url)
            : this()
        {
            // An empty string is rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");

            Url = url;
        }

        public CrmServiceManager(string url, ICredentials credentials)
            : this(url)
        {
            // A null credentials argument falls back to the default credentials instead of being
            // stored.
            if (credentials == null) credentials = System.Net.CredentialCache.DefaultCredentials;
            Credentials = credentials;
        }

        /// <summary>
        /// A new proxy on every call; the caller disposes it.
        /// </summary>
        public CrmWS.CrmService Service
        {
            get
            {
                CrmWS.CrmService service = new CrmWS.CrmService();
                service.Credentials = _Credentials;
                service.Url = GetServiceUrl();
                return service;
            }
        }

        /// <summary>
        /// With no Url, a trailing slash is added to the server address only if it lacks one. For
        /// example, server "srv" or "srv/" with relative path "a.asmx" both give "srv/a.asmx". When
        /// neither Url nor a server address is set, this throws InvalidOperationException, which
        /// surfaces from the Service getter.
        /// </summary>
        private string GetServiceUrl()
        {
            if (!string.IsNullOrEmpty(_Url)) return _Url;

            string url = _RuntimeConfig == null ? null : _RuntimeConfig.CrmServerAddress;
            if (string.IsNullOrEmpty(url)) throw new InvalidOperationException(strings.Exception_CrmAddrNull);

            if (!url.EndsWith("/")) url += "/";
            return url + _RuntimeConfig.CrmServiceUrlRelative;
        }

        /// <summary>
        /// The id of the user the server knows the caller as.
        /// </summary>
        public Guid GetUserID()
        {
            using (CrmWS.CrmService service = Service)
            {
                CrmWS.WhoAmIResponse response = (CrmWS.WhoAmIResponse)service.Execute(new CrmWS.WhoAmIRequest());
                return response.UserId;
            }
        }

        /// <summary>
        /// Releases nothing here; derived classes can override it to release their own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
