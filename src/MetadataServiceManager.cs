using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;

using MdWS = Microsoft.Crm.Sms.MetadataWebService;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Represents a web service access to microsoft crm metadata service.
    /// </summary>
    public class MetadataServiceManager :IDisposable
    {
        #region Declarations

        private MdWS.MetadataService _MetadataService;
        private RuntimeConfigItem _RuntimeConfig;
        private string _Url;
        /// <summary>
        /// Defaults to the credentials of the current Windows security context.
        /// </summary>
        private ICredentials _Credentials = System.Net.CredentialCache.DefaultCredentials;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the url that points to webservice.
        /// </summary>
        /// <value>the url that points to webservice.</value>
        public string Url
        {
            get { return _Url; }
            set
            {
                // An existing proxy is updated at once. Otherwise the value is applied when the
                // proxy is created.
                _Url = value;
                if (_MetadataService != null)
                    _MetadataService.Url = _Url;
            }
        }

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <value>the credentials.</value>
        public ICredentials Credentials
        {
            get { return _Credentials; }
            set
            {
                _Credentials = value;
                if (_MetadataService != null)
                    _MetadataService.Credentials = _Credentials;
            }
        }

        /// <summary>
        /// Gets or sets the runtime config.
        /// </summary>
        /// <value>the runtime config.</value>
        public RuntimeConfigItem RuntimeConfig
        {
            get { return _RuntimeConfig; }
            set { _RuntimeConfig = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataServiceManager"/>.
        /// </summary>
        public MetadataServiceManager()
        {
            //async
            asyncDic = new AsyncDictionary();
            _RetrieveEntitiesCallbackDelegate = new SendOrPostCallback(RetrieveEntitiesCallbackMethod);
            _RetrieveAttributesCallbackDelegate = new SendOrPostCallback(RetrieveAttributesCallbackMethod);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataServiceManager"/> class.
        /// </summary>
        /// <param name="url">the url that points to webservice</param>
        public MetadataServiceManager(string url)
            : this()
        {
            // Rejects empty strings as well as null.
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");

            Url = url;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataServiceManager"/> class.
        /// </summary>
        /// <param name="url">the url that points to webservice</param>
        /// <param name="credentials">the credentials that points to webservice</param>
        public MetadataServiceManager(string url, ICredentials credentials)
            : this(url)
        {
            // A null value falls back to the default credentials instead of throwing.
            if (credentials == null) credentials = System.Net.CredentialCache.DefaultCredentials;
            Credentials = credentials;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Ensures the initialized.
        /// </summary>
        private void EnsureInitialized()
        {
            // The proxy is created once, and credentials are copied into it only at creation;
            // later changes go through the Credentials setter. The URL is re-resolved on every
            // call, so a new Url or RuntimeConfig takes effect on the next request.
            if (_MetadataService == null)
            {
                _MetadataService = new Microsoft.Crm.Sms.MetadataWebService.MetadataService();
                _MetadataService.Credentials = _Credentials;
            }
            // Make sure the url is correct after initialize.
            SetServiceUrl();
        }

        /// <summary>
        /// Sets the service URL.
        /// </summary>
        private void SetServiceUrl()
        {
            // Resolve the web service's location.
            if (string.IsNullOrEmpty(_Url))
            {
                // Get server address
                string url = _RuntimeConfig.CrmServerAddress;
                // Without an explicit Url, RuntimeConfig must be set. The address gets a trailing
                // slash and then the relative path, so "host" and "path/x" become "host/path/x".
                // An empty address leaves the proxy URL unchanged.
                if (!string.IsNullOrEmpty(url))
                {
                    // Append ending slash.
                    if (!url.EndsWith("/")) url += "/";

                    // Append webservice address.
                    url += _RuntimeConfig.MetadataServiceUrlRelative;
                    _MetadataService.Url = url;
                }
            }
            else
            {
                // Assign only if url is changed.
                if (_Url != _MetadataService.Url)
                {
                    _MetadataService.Url = _Url;
                }
            }
        }
        /// <summary>
        /// Occurs when [retrieve entities completed].
        /// </summary>
        public event EventHandler<RetrieveEntitiesCompletedEventArgs> RetrieveEntitiesCompleted;

        /// <summary>
        /// Occurs when [retrieve attributes completed].
        /// </summary>
        public event EventHandler<RetrieveAttributesCompletedEventArgs> RetrieveAttributesCompleted;

        /// <summary>
        /// Gets the entities.
        /// </summary>
        /// <returns></returns>
        public Collection<EntityItem> RetrieveEntities()
        {
            // Ensure the web service has been initialized.
            EnsureInitialized();

            // Only entity-level data is requested. Attribute details need RetrieveAttributes.
            MdWS.Metadata md = _MetadataService.RetrieveMetadata(MdWS.MetadataFlags.EntitiesOnly);
            Collection<EntityItem> entities = new Collection<EntityItem>();
            // A null response yields an empty collection, not null.
            if (md != null)
            {
                foreach (MdWS.EntityMetadata em in md.Entities)
                {
                    entities.Add(new EntityItem(em.Name, em.DisplayName, em.IsCustomizable));
                }
            }
            return entities;
        }

        /// <summary>
        /// Retrieve entities asynchronously.
        /// </summary>
        public void RetrieveEntitiesAsync()
        {
            RetrieveEntitiesAsync(Guid.Empty);
        }

        /// <summary>
        /// Retrieves the entities asynchronously.
        /// </summary>
        /// <param name="userState">User state.</param>
        public void RetrieveEntitiesAsync(object userState)
        {
            // The AsyncOperation carries the user state, and the completion is posted back through
            // it.
            AsyncOperation asyncOp = asyncDic.CreateAsyncTask(userState);
            RetrieveEntitiesHandler workerDelegate = new RetrieveEntitiesHandler(RetrieveEntitiesWorker);
            // Runs the worker on a thread-pool thread. The result arrives only through
            // RetrieveEntitiesCompleted.
            workerDelegate.BeginInvoke(asyncOp, null, null);
        }

        private void RetrieveEntitiesWorker(AsyncOperation asyncOp)
        {
            Exception error = null;
            // Starts empty, so a failed call still carries a collection. Reading Result then
            // throws anyway because Error is set.
            Collection<EntityItem> result = new Collection<EntityItem>();
            try
            {
                result = RetrieveEntities();
            }
            catch (Exception ex)
            {
                error = ex;
            }
            RetrieveEntitiesCompletedEventArgs eventArgs =
                new RetrieveEntitiesCompletedEventArgs(result, error, false, asyncOp.UserSuppliedState);

            // Removed before posting, because the AsyncOperation cannot be used after
            // PostOperationCompleted.
            asyncDic.RemoveAsyncTask(asyncOp);
            asyncOp.PostOperationCompleted(_RetrieveEntitiesCallbackDelegate, eventArgs);
        }

        private void RetrieveEntitiesCallbackMethod(object args)
        {
            RetrieveEntitiesCompletedEventArgs results = args as RetrieveEntitiesCompletedEventArgs;
            OnRetrieveEntitiesCompleted(results);
        }

        private void OnRetrieveEntitiesCompleted(RetrieveEntitiesCompletedEventArgs e)
        {
            // Every subscriber receives every completion, so UserState is what tells concurrent
            // calls apart.
            if (RetrieveEntitiesCompleted != null)
                RetrieveEntitiesCompleted(this, e);
        }






        /// <summary>
        /// Gets the attributes of the entity.
        /// </summary>
        /// <param name="entityName">The entity name.</param>
        /// <returns></returns>
        public Collection<EntityAttributeItem> RetrieveAttributes(string entityName)
        {
            // Ensure entity name is not empty.
            if (string.IsNullOrEmpty(entityName)) throw new ArgumentNullException("entityName");

            // Ensure the web service has been initialized.
            EnsureInitialized();

            // The name is lowercased with the invariant culture before the lookup, so a capital I
            // stays an i whatever the user's culture.
            MdWS.EntityMetadata md = _MetadataService.RetrieveEntityMetadata(
                entityName.ToLower(System.Globalization.CultureInfo.InvariantCulture),
                MdWS.EntityFlags.IncludeAttributes);

            Collection<EntityAttributeItem> atts = new Collection<EntityAttributeItem>();
            if (md != null)
            {
                foreach (MdWS.AttributeMetadata am in md.Attributes)
                {
                    EntityAttributeItem item = new EntityAttributeItem();
                    item.Name = am.Name;
                    item.DisplayName = am.DisplayName;
                    // The type is stored as the name of its enum member.
                    item.DataTypeName = am.Type.ToString();
                    item.IsCustomField = am.IsCustomField;
                    // Read permission maps to ValidForQuery, and create permission maps to
                    // ValidForNew.
                    item.ValidForQuery = am.ValidForRead;

                    item.ValidForUpdate = am.ValidForUpdate;
                    item.ValidForNew = am.ValidForCreate;
                    atts.Add(item);
                }
            }
            return atts;
        }



        /// <summary>
        /// Retrieves the attributes of the entity asynchronously.
        /// </summary>
        /// <param name="entityName">The entity name.</param>
        public void RetrieveAttributesAsync(string entityName)
        {
            // Ensure entity name is not empty.
            if (string.IsNullOrEmpty(entityName)) throw new ArgumentNullException("entityName");

            RetrieveAttributesAsync(entityName, Guid.Empty);
        }

        /// <summary>
        /// Retrieves the attributes of the entity asynchronously.
        /// </summary>
        /// <param name="entityName">The entity name.</param>
        /// <param name="userState">User state.</param>
        public void RetrieveAttributesAsync(string entityName, object userState)
        {
            // Ensure entity name is not empty.
            if (string.IsNullOrEmpty(entityName)) throw new ArgumentNullException("entityName");

            // The name is checked here on the caller's thread, so an empty name throws at once
            // instead of arriving through the event.
            AsyncOperation asyncOp = asyncDic.CreateAsyncTask(userState);
            RetrieveAttributesHander workerDelegate = new RetrieveAttributesHander(RetrieveAttributesWorker);
            workerDelegate.BeginInvoke(entityName, asyncOp, null, null);
        }

        private void RetrieveAttributesWorker(string entityName, AsyncOperation asyncOp)
        {
            Exception error = null;
            // Stays null when the lookup fails.
            Collection<EntityAttributeItem> result = null;
            try
            {
                result = RetrieveAttributes(entityName);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            RetrieveAttributesCompletedEventArgs eventArgs =
                new RetrieveAttributesCompletedEventArgs(result, error, false, asyncOp.UserSuppliedState);

            asyncDic.RemoveAsyncTask(asyncOp);
            asyncOp.PostOperationCompleted(_RetrieveAttributesCallbackDelegate, eventArgs);
        }

        private void RetrieveAttributesCallbackMethod(object arg)
        {
            RetrieveAttributesCompletedEventArgs results = arg as RetrieveAttributesCompletedEventArgs;
            OnRetrieveAttributesCompleted(results);
        }

        private void OnRetrieveAttributesCompleted(RetrieveAttributesCompletedEventArgs e)
        {
            if (RetrieveAttributesCompleted != null)
                RetrieveAttributesCompleted(this, e);
        }

        private delegate void RetrieveEntitiesHandler(AsyncOperation asyncOp);
        private delegate void RetrieveAttributesHander(string entityName, AsyncOperation asyncOp);



        #region AsyncDictionary Members

        private AsyncDictionary asyncDic;
        private SendOrPostCallback _RetrieveEntitiesCallbackDelegate;
        private SendOrPostCallback _RetrieveAttributesCallbackDelegate;        
        #endregion

        #region IDispose

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The proxy is disposed only if a call has created it.
                if (_MetadataService != null) _MetadataService.Dispose();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion



    }

    /// <summary>
    /// Encapsulates the data load from RetrieveEntitiesAsync.
    /// </summary>
    public class RetrieveEntitiesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private Collection<EntityItem> result;

        /// <summary>
        /// The retrived data.
        /// </summary>
        public Collection<EntityItem> Result
        {
            get
            {
                // Throws when the operation failed or was cancelled, so check Error before reading
                // Result.
                this.RaiseExceptionIfNecessary();
                return this.result;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveEntitiesCompletedEventArgs"/> class.
        /// </summary>
        public RetrieveEntitiesCompletedEventArgs(Collection<EntityItem> result, Exception error,
            bool canceled, object userState)
            : base(error, canceled, userState)
        {

            this.result = result;
        }
    }

    /// <summary>
    /// Encapsulates the data load from RetrieveAttributesAsync.
    /// </summary>
    public class RetrieveAttributesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private Collection<EntityAttributeItem> result;

        /// <summary>
        /// The retrived data.
        /// </summary>
        public Collection<EntityAttributeItem> Result
        {
            get
            {
                // Throws on failure or cancellation, as the entities result does.
                this.RaiseExceptionIfNecessary();
                return this.result;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveAttributesCompletedEventArgs"/> class.
        /// </summary>
        public RetrieveAttributesCompletedEventArgs(Collection<EntityAttributeItem> result, Exception error,
            bool canceled, object userState)
            : base(error, canceled, userState)
        {

            this.result = result;
        }
    }
}
