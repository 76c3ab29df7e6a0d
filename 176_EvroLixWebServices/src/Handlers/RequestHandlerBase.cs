using System;
using System.Web;
using System.Web.Script.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;
using EvroLix.WebServices.Services;
using EvroLix.WebServices.Services.Credentials;

namespace EvroLix.WebServices.Handlers
{
	/// <summary>
	/// Base class for all classes that request handler classes must inherit from.
	/// </summary>
	abstract class RequestHandlerBase : IMetaDataRequest
	{
		#region Properties

		/// <summary>
		/// Gets the the request definition.
		/// </summary>
		protected RequestDefinitionBase RequestDefinition { get; private set; }

		/// <summary>
		/// Gets the name of the request parameter.
		/// </summary>
		public abstract string RequestParameterName { get; }

		/// <summary>
		/// Gets or sets the URL parameters.
		/// </summary>
		/// <value>The URL parameters.</value>
		public virtual UrlParameters Parameters { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public virtual void Initialize()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered RequestHandlerBase.Initialize");
			var httpContextHelper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
			var requestHelper = ServiceLocator.Instance.GetService<IRequestHelper>();
			var factory = ServiceLocator.Instance.GetService<ICredentialsFactory>();

			Parameters = new UrlParameters();

			var httpContext = httpContextHelper.GetRequest();

			Parameters.UseHttps = httpContextHelper.IsSecureConnection(httpContext);
			Parameters.Server = requestHelper.GetHostName(httpContext);
			Parameters.Port = requestHelper.GetPort(httpContext);
			Parameters.Root = requestHelper.GetVirtualDirectory(httpContext);

			// The URL-based parameters must be set before deserializing, and the request
			// definition must exist before the repository, project and credentials below are read.
			RequestDefinition = Deserialize();

			Parameters.RepositoryName = RequestDefinition.Repository;
			Parameters.ProjectName = RequestDefinition.Project;
			Parameters.ReportCatalogName = RequestDefinition.ReportCatalog;

			ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.ICredentials credentials = null;
			// Credentials from the request win whenever it carries authentication or federation is
			// off; only otherwise are federation credentials used.
			if (RequestDefinition.HasAuthentication || !IFSProvider.IsFederationAuthentication)
			{
				credentials = factory.CreateCredentials(RequestDefinition);
			}
			else
			{
				credentials = factory.CreateDorverenFsCredentials();
			}


			Parameters.Credentials = credentials;

			//We have been called directly on the Web Service with link for single report catalog
			var loginFromService = ServiceLocator.Instance.GetService<ILoginFromService>();
			// A session already opened by a direct single-catalog link refuses requests for
			// different credentials.
			if (loginFromService.HasCredentials && !loginFromService.HasIdenticalInformation(Parameters.Credentials))
				throw new DirectLinkSingleReportCatalogException();

			// Runs last, so a version mismatch is reported only after credentials were checked.
			IsVersionEmptyOrIdentical();

		}

		/// <summary>
		/// Deserializes the request definition.
		/// </summary>
		/// <returns></returns>
		protected virtual RequestDefinitionBase Deserialize()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered RequestHandlerBase.Deserialize");

			var json = GetMetaDataRequest();
			var jsSerializer = new JavaScriptSerializer();
			// An empty request string passed here gives the serializer nothing to build, so a
			// missing parameter surfaces as a failure later when RequestDefinition is used.
			return jsSerializer.Deserialize<RequestDefinitionBase>(json);
		}

		/// <summary>
		/// Gets the meta data request.
		/// </summary>
		/// <returns>JSON string as the request, or an empty string if the request parameter is missing.</returns>
		public virtual string GetMetaDataRequest()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered RequestHandlerBase.GetMetaDataRequest");

			var httpContextHelper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
			var httpContext = httpContextHelper.GetRequest();

			var result = httpContext.Params[RequestParameterName];
			// Null and empty both collapse to an empty string, so callers need test only one case.
			if (string.IsNullOrEmpty(result))
				return string.Empty;

			return result;
		}

		/// <summary>
		/// Validates this instance's MetaDataRequest.
		/// </summary>
		/// <returns><c>true</c> if valid, <c>false</c> if invalid.</returns>
		/// <exception cref="ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions.ValidationException">
		/// </exception>
		public virtual bool Validate()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered RequestHandlerBase.Validate");

			if (!RequestDefinition.IsValid)
				throw new ValidationException("The request definition is invalid.");
			return true;
		}

		/// <summary>
		/// Determines whether the version request has been set, and if it has ensures that the version
		/// EQUALS the current assembly version, otherwise an exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentException">Version is not correct. Thrown if there is a version number AND it's not valid.</exception>
		/// <exception cref="System.Exception">WebService: WebService was called with incorrect version of WebService: Given version= + versionNumberHeader.Version +  WebService version= + currentAssemblyVersion.</exception>
		private void IsVersionEmptyOrIdentical()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered RequestHandlerBase.IsVersionEmptyOrIdentical");

			// Requests without a version are accepted with any server build.
			if (!RequestDefinition.HasVersion)
				return;

			Version versionNumberHeader;
			if (!Version.TryParse(RequestDefinition.Version, out versionNumberHeader))
				throw new ArgumentException("VersionHeader.Version");

			var environment = ServiceLocator.Instance.GetService<IEnvironment>();
			var currentAssemblyVersion = environment.GetCurrentAssemblyVersion();
			if (!versionNumberHeader.Equals(currentAssemblyVersion))
				throw new Exception(string.Format(Resources.Strings.EXCEPTION_WEBSERVICE_WAS_CALLED_WITH_INCORRECT_VERSION,
				versionNumberHeader, currentAssemblyVersion));
		}

		/// <summary>
		/// Executes this instance operation
		/// </summary>
		public abstract void Execute();

		/// <summary>
		/// Gets the response creator.
		/// </summary>
		/// <returns></returns>
		public abstract IMetaDataResponseWriter GetResponseCreator();

		/// <summary>
		/// Gets a value indicating whether this instance requires a logon.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if an instance requires a logon; otherwise, <c>false</c>.
		/// </value>
		public abstract bool RequiresLogon { get; }

		#endregion Methods
	}
}
