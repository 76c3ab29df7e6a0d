using EvroLix.WebServices.Services;

namespace EvroLix.WebServices.Handlers.Logon
{
	/// <summary>
	/// Performs the logic to serve a Logon request
	/// </summary>
	class RequestHandler : RequestHandlerBase
	{
		#region Members

		/// <summary>
		///  Name of meta data request parameter. It's always: MetaDataRequest.Logon
		/// </summary>
		public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.Logon";

		#endregion members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EvroLix.WebServices.Handlers.Logon.RequestHandler"/> class.
		/// </summary>
		public RequestHandler()
		{
			// The logged method name does not match this constructor.
			Log.WriteDebug(LogIDs.HttpHandler, "Entered Logon.RequestHandler.CreateReportUrls");
		}

		#endregion constructors

		#region Properties

		/// <summary>
		/// <see cref="RequestHandlerBase.RequestParameterName"/>
		/// </summary>
		public override string RequestParameterName
		{
			get { return METADATAREQUEST_PARAM_NAME; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance requires a logon.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if an instance requires a logon; otherwise, <c>false</c>.
		/// </value>
		public override bool RequiresLogon
		{
			// Every logon request asks the pipeline for a logon before executing.
			get { return true; }
		}

		#endregion Properties

		#region methods

		/// <summary>
		/// Executes this instance operation
		/// </summary>
		public override void Execute()
		{
			// Execute does no work; the response comes entirely from ResponseWriter.
			Log.WriteDebug(LogIDs.HttpHandler, "Entered Logon.RequestHandler.Execute");
		}

		/// <summary>
		/// <see cref="IMetaDataRequest.GetResponseCreator"/>
		/// </summary>
		public override IMetaDataResponseWriter GetResponseCreator()
		{
			Log.WriteDebug(LogIDs.HttpHandler, "Entered Logon.RequestHandler.GetResponseCreator");
			return new ResponseWriter();
		}

		#endregion methods
	}
}
