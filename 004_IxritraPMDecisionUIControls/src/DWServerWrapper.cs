using System;
using Ixritra.PM.Decision.UIControls.DWebService;
using System.IO;
using System.Xml;
using System.Text;
using System.Net;
using Ixritra.PM.Diagnostics;
using System.Data;
using Ixritra.PM.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.Net.Sockets;
namespace Ixritra.PM.Decision.UIControls
{
	/// <summary> 
	/// The wrapper is a layer between the web service and 
	/// the client. It holds the web service value and provides all the DWInetCtrl Web 
	/// service methods.
	/// </summary> 
	public class DWServerWrapper
	{
		#region Constants

		/// <summary>
		/// Constant value that indicates that a specific exception is the result
		/// of the user trying to save a view with a view name that already exists.
		/// </summary>
		/// <remarks>
		/// <para>If this value is changed, then it must also be changed in Ixritra.PM.Decision.UI.Core.ViewWrapper.</para>
		/// </remarks>
		public const int c_viewNameExists = 172;
		/// <summary>
		/// This is the handle value GetHandleFromName treats as invalid, in addition to -1.
		/// </summary>
		private const int c_invalidMemberhandle = 2;
		
		#endregion Constants
		#region Members
		/// <summary>
		/// This single proxy serves all calls. Its Url, credentials and language header are shared
		/// by every method of this wrapper.
		/// </summary>
		private DWebService.DWebService _dWebService;
		private string _connectString, _viewName, _userName, _password, localeID;
		#endregion

		/// <summary> 
		/// DWebSerwerWrapper constructor.
		/// </summary> 
		/// <param name="dWebService">Web service</param> 
		public DWServerWrapper(DWebService.DWebService dWebService)
		{
			this._dWebService = dWebService;
			// A fresh LangHeader is attached in every constructor so that LocaleIdentifier can
			// assign to it without a null check.
			this._dWebService.LangHeaderValue = new LangHeader();
		}
		
		/// <summary> 
		/// DWebSerwerWrapper constructor.
		/// </summary> 
		/// <param name="dWebService">Web service</param> 
		public DWServerWrapper(SoapHttpClientProtocol dWebService)
		{
			// The cast throws InvalidCastException unless the proxy is actually a
			// DWebService.DWebService.
			this._dWebService = (DWebService.DWebService)dWebService;
            this._dWebService.LangHeaderValue = new LangHeader();
		}
		
		/// <summary> 
		/// DWebSerwerWrapper constructor.
		/// </summary> 
		/// <param name="url">web server url</param> 
		/// <param name="credentials">Application account credentials</param> 
		public DWServerWrapper(string url, NetworkCredential credentials)
		{
			this._dWebService = new DWebService.DWebService();
			this._dWebService.Credentials = credentials;
			this._dWebService.Url = url;
			// PreAuthenticate sends the credentials with every request after the first. Shared
			// authenticated connections let requests reuse one connection instead of
			// authenticating each time.
			this._dWebService.PreAuthenticate = true;
            this._dWebService.UnsafeAuthenticatedConnectionSharing = true;
            // 600000 ms is 10 minutes, which allows for long server operations such as shaping and
            // saving.
            this._dWebService.Timeout = 600000; // in ms
            this._dWebService.LangHeaderValue = new LangHeader();
		}
		
		/// <summary> 
		/// DWebSerwerWrapper constructor.
		/// </summary> 
		/// <param name="url">web server url</param> 
		/// <param name="userName">user name</param>
		/// <param name="password">password</param> 
		public DWServerWrapper(string url, string userName, string password)
		{
			this._dWebService = new DWebService.DWebService();
			this._dWebService.Credentials = new NetworkCredential(userName, password);
			this._dWebService.Url = url;
			this._dWebService.PreAuthenticate = true;
            this._dWebService.UnsafeAuthenticatedConnectionSharing = true;
            this._dWebService.Timeout = 600000; // in ms
            this._dWebService.LangHeaderValue = new LangHeader();
            // Only this constructor stores the user and password before a connect. The user name
            // is then available to HandleException's messages and to view-independent queries.
            this._userName = userName;
            this._password = password;
		}
		/// <summary> 
		/// Gets the underlying web service proxy.
		/// </summary> 
		public SoapHttpClientProtocol DWebService { get { return this._dWebService; } }
		#region Properties
		
		
		/// <summary> 
		/// This property returns a integer representing the number of 
		/// applications currently open against a given datasource.
		/// From the local Dynamic Web Server
		/// </summary> 
		public int AccessCount
		{
			get{return _dWebService.GetAccessCount(this._connectString);}
		}
		
		/// <summary> 
		/// This property stores the datasource name. The datasource is the 
		/// Ixritra.PM.PlanV database containing the multidimensional model used by
		/// a view and its associated charts. The Web client machine must be a
		/// registered DecisionWeb server in order to see the existing datasources. 
		/// </summary> 
		public string Datasource
		{
			set{_dWebService.SetDatasourceProp(_connectString, value);}
			get{return _dWebService.GetDatasourceProp(_connectString);}
		}
		
		/// <summary> 
		/// This property provides the error code of the most recent error. 
		/// </summary> 
		public int LastErrorCode
		{get{return _dWebService.GetLastErrorCode(_connectString);}}
		
		/// <summary> 
		/// This property provides a string description of the most recent 
		/// error that occurred on a View operation. 
		/// </summary> 
		public string LastErrorString
		{get{return _dWebService.GetLastErrorString(_connectString);}}
		
		/// <summary> 
		/// The LinkMode property is a RWPropertygroup for Vlink and Tlink. 
		/// BIT FIELDS. 
		///Tlinking ON is applicable to MVM clients only.
		///Mode Linking is applicable to all PM clients.
		///Automode Vlinking ON is applicable to all VM clients. 
		/// </summary> 
		public int LinkMode
		{
			get{return _dWebService.GetLinkMode(_connectString);}
			set{_dWebService.SetLinkMode(_connectString, value);}
		}
		
		/// <summary> 
		/// This property stores the name of a view. If you name a view and
		/// refresh a grid, the grid has data from the view that was just named.
		/// </summary> 
		public string Name
		{
			get{return _dWebService.GetName(_connectString);}
			set{_dWebService.SetName(_connectString, (value));}
		}
		
		/// <summary> 
		/// Read/write value with the following defined values 
		///0 display 
		///1 hide
		///2 bit 2 set
		///3 bit 2 clear 
		/// </summary> 
		public int OmitMissing
		{
			get{return _dWebService.GetOmitMissing(_connectString);}
			set{_dWebService.SetOmitMissing(_connectString, value);}
		}
		
		/// <summary> 
		/// This property determines how a Plus or Minus sign should affect 
		/// a General Ledger value. There are four behavior options as defined
		/// below. Plan defines how to write back to new formula.
		///This include the SortOrder member order of that dimension.
		///(read/write) Opening a planview uses defaults as defined in the 
		///global properties panel.
		///The value is defined as follows: 
		///0 GL
		///1 data
		///2 bit 2 set (write back as Data) 
		///3 bit 2 clear (write back as 
		///Use GL Settings) 
		/// </summary> 
		public int RefreshState
		{
			get{return _dWebService.GetRefreshState(_connectString);}
			set{_dWebService.SetRefreshState(_connectString, value);}
		}
		
		/// <summary> 
		/// This method returns or set the sort order.
		/// 0 = normal
		/// 1 = asc
		/// 2 = desc
		/// </summary> 
		public int SortDirection
		{
			set{_dWebService.SetSortDirection(_connectString, value);}
			get{return _dWebService.GetSortDirection(_connectString);}
		}
		
		/// <summary> 
		/// This method returns or sets the sort mode.
		/// 0: by vector
		/// 1: by label
		/// 2: by weighted average
		/// 3: by data from a chart 
		/// </summary> 
		public int SortMode
		{
			set{_dWebService.SetSortMode(_connectString, value);}
			get{return _dWebService.GetSortMode(_connectString);}
		}
		
		/// <summary> 
		/// Does the current DHP have more than 1 alternate hierarchy?
		/// </summary> 
		/// <returns>Dimensions with alternate hierarchies.</returns>
		public bool SupportsAlternateHierarchies
		{
			get{return _dWebService.GetSupportsAlternateHierarchies(this._connectString);}
		}
		/// <summary> 
		/// This property returns the view type.
		///
		///0 View_None 
		///1 View_File
		///2 View_Memory 
		///3 View_BurstFile
		///4 View_DataShape 
		///5 View_SiteTemplate
		///6 View_DataView
		///7 View_DataDef 
		///9=MVM, 10 = VM, 11 = DM. 
		/// </summary> 
		public int Type
		{
			get{return _dWebService.GetType(_connectString);}
		}
		
		/// <summary> 
		/// This property returns the user name of the 
		/// authenticated user.
		/// </summary> 
		public string UserName
		{
			get{return _dWebService.GetUserName(_connectString);}
		}
		
		/// <summary> 
		/// This property is preset when a view is opened.
		/// The DWInetCtrl was designed with models that have writeback
		/// member formulas set up in mind. By default, this property is set to
		/// false (disabled). We set this true when we want to write back to a member
		/// formula.
		/// Leave this property disabled (false) when writing back 
		/// to a leaf cell or member tuple. Is this view 
		/// read / write ? 
		/// </summary> 
		public bool WritebackEnabled
		{
			set{_dWebService.SetWritebackEnabled(_connectString, value);}
			get{return _dWebService.GetWritebackEnabled(_connectString);}
		}
		
		/// <summary> 
		/// This property is used to allocate data for a cell which is 
		/// downloaded as a 'missing' cell so that we can write to it. 
		/// This property holds the direction for projection for a particular
		/// chart, based on the PlanV definitions. First query the dimenion,
		/// then get the property 'ProjectedDirection' and then set the projected
		/// direction on the client.
		/// Set/Return Projected Direction for Backend using 
		/// DIMCELLPROJ_ Constants. 
		/// </summary> 
		public int ProjectedDirection
		{
			get{return _dWebService.GetProjectedDirection(_connectString);}
			set{_dWebService.SetProjectedDirection(_connectString, value);}
		}
	
		/// <summary> 
		/// Returns the DWInetCtrl name of the dimension for writecell. 
		/// </summary> 
		public string ProjectedDimension
		{
			get{return _dWebService.GetProjectedDimension(_connectString);}
		}
	
		/// <summary> 
		/// This property return the Focus dimension.
		/// The focus dimension is the dimension that is currently highlighted.
		/// Returns the Dim Unique name for the focus item in grid space.
		/// This will be the highlighted dimension. 
		/// </summary> 
		public string FocusDimension
		{
			get{return _dWebService.GetFocusDimension(_connectString);}
		}
		
		/// <summary> 
		/// If the partial get data mode is enabled, it will be 
		/// disabled when the regular GetData is invoked. Therefore,
		/// the client will have to reset the enable partial get data
		/// mode before each call to the GetData method.
		/// This sets or return either the GetData enabled mode 
		/// or the partial GetData enabled mode. 
		/// </summary> 
		public bool GetDataEnabled
		{
			get{return _dWebService.GetGetDataEnabled(_connectString);}
			set{_dWebService.SetGetDataEnabled(_connectString, value);}
		}
	
		/// <summary> 
		/// This property indicates the name of the grid style in use.
		/// </summary> 
		public string GetGridStyle
		{
			set{_dWebService.SetGridStyle(_connectString, value);}
			get{return _dWebService.GetGridStyle(_connectString);}
		}
		
		/// <summary> 
		/// This property indicates the name of the grid style in use. 
		/// </summary> 
		public string OverViewStyle
		{
			set{_dWebService.SetOverViewStyle(_connectString, value);}
			get{return _dWebService.GetOverViewStyle(_connectString);}
		}
		
		/// <summary> 
		/// This property indicates the name of the multi-dimension
		/// controller style in use.
		/// </summary> 
		public string DimControllerStyle
		{
			set{_dWebService.SetDimControllerStyle(_connectString, value);}
			get{return _dWebService.GetDimControllerStyle(_connectString);}
		}
		
		/// <summary> 
		/// This property indicates the name of the chart style in use. 
		/// </summary> 
		public string ChartStyle
		{
			set{_dWebService.SetChartStyle(_connectString, value);}
			get{return _dWebService.GetChartStyle(_connectString);}
		}
		
		/// <summary> 
		/// This property indicates description of the grid in use.
		/// </summary> 
		public string Description
		{
			get{return _dWebService.GetDescription(_connectString);}
		}
		
		/// <summary> 
		/// This property returns a string containing the datasource type.
		/// </summary> 
		public string DatasourceType
		{
			get{return _dWebService.GetDatasourceType(_connectString);}
		}
		
		/// <summary> 
		/// This property indicates the time taken to shape the grid in use.
		/// </summary> 
		public double ShapeTime
		{
			get{return _dWebService.GetShapeTime(_connectString);}
		}
		
		/// <summary> 
		/// This property returns the locale ID to use when accessing DM datasources
		/// </summary> 
		public string LocaleIdentifier
		{
			get{return localeID;}
			set
			{
                this.localeID = value;
                // The value is stored locally for the connect string and also pushed to the SOAP
                // header sent with every later call.
                this._dWebService.LangHeaderValue.LocaleIdentifier = value;
            }
		}
        #endregion
		#region Methods
		
		/// <summary>
		/// AddChart() adds the specified member to the ViewERModel. This is the 
		/// function used by Adobe Flex developers to call the Add Chart functionality.
		/// 
		/// This operation will be enabled only if the view is a PlanView or a DM
		/// view. Overview will be added only if 1) the view state is VIEW_DOWNLOADED,
		/// 2) the part of the grid space designated for the overview is empty, and 3) 
		/// AddOverview parameter is zero (the caller has not already called ForceAddChart 
		/// and ForceAddOverview.
		/// </summary>
		/// <returns>The ViewID of the new chart, or -1</returns>
		
		public int AddChart()
		{
			try
			{
				int result = this._dWebService.AddChart(this._connectString);

				// -1 signals failure. The error details must be fetched from the server straight
				// away, before another call replaces them.
				if (result == -1)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}

				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "AddChart");
			}
		}
		
		/// <summary>
		/// AddLinkFilter().
		/// </summary> 
		public int AddLinkFilter(int LogOp, int FilterOn, int RelOp, string Val)
		{
			try
			{
				return _dWebService.AddLinkFilter(this._connectString, LogOp, FilterOn, RelOp, Val);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "AddLinkFilter");
			}
		}
		
		/// <summary>
		/// AddOverview() adds the Overview control to the ViewERModel. 
		/// 
		/// This operation will be enabled only if the view is a PlanView or a DM
		/// view. Overview will be added only if 1) the view state is VIEW_DOWNLOADED,
		/// 2) the part of the grid space designated for the overview is empty, and 3) 
		/// AddOverview parameter is zero (the caller has not already called ForceAddChart 
		/// and ForceAddOverview.
		/// </summary>
		
		public int AddOverview()
		{
			try
			{
				int result = this._dWebService.AddOverview(this._connectString);

				if (result == -1)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}

				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "AddOverview");
			}
		}
		
		/// <summary>
		/// ClearLinkFilter().
		/// </summary> 
		public int ClearLinkFilter()
		{
			try
			{
				return _dWebService.ClearLinkFilter(this._connectString);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "ClearLinkFilter");
			}
		}
		
		/// <summary>
		/// ClearSortMembers() clears the that has been set by SetSortMember from 
		/// any dimensions in the view.
		/// </summary>
		
		public void ClearSortMembers()
		{
			try
			{
				int result = _dWebService.ClearSortMembers(this._connectString);

				if (result == -1)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "ClearSortMembers");
			}
		}
		
		/// <summary> 
		/// This method opens the URL for the specified view. 
		/// If a view is already open, the view will be 'switched' to a new view.
		/// There must be an open view to call all other methods.
		///</summary> 
		/// <param name="viewName"></param> 
		/// <param name="userName"></param> 
		/// <param name="password"></param> 
		public void ConnectForWebVM(string viewName, string userName, string password)
		{
			try
			{
				this._viewName = viewName;
				this._userName = userName;
				this._password = password;

				// The string is rebuilt from scratch on every connect. Each property and method
				// that passes _connectString reaches whichever view was connected last.
				this._connectString = "";

				// Null and empty arguments both drop their key entirely rather than sending an
				// empty value.
				if ((viewName != null) && viewName != string.Empty)
				{
					this._connectString += "View=" + viewName + ";";
				}

				if ((userName != null) && userName != string.Empty)
				{
					this._connectString += "UName=" + userName + ";";
				}

				if ((password != null) && password != string.Empty)
				{
					this._connectString += "PW=" + password + ";";
				}

				// Type is always appended without a trailing ";". Any key added after it, such as
				// LocaleIdentifier, must carry its own leading ";". The result for view "Sales"
				// with user "bob" and no password is "View=Sales;UName=bob;Type=WebVM".
				this._connectString += "Type=WebVM";

				// LocaleIdentifier is included only when it is non-empty, and it must be set
				// before connecting to take effect.
				if (localeID != null && localeID.Length > 0)
				{
					this._connectString += ";LocaleIdentifier=" + localeID;
				}

				
				// if a view name was provided then connect immediately
				if (this._viewName != null)
				{
					int result = 0;

					// DWConnect reports success with 0. Any other value is turned into a
					// DWServerException built from LastErrorCode and LastErrorString, which are
					// read back from the server using the new connect string.
					result = _dWebService.DWConnect(this._connectString);

					if (result != 0)
					{
						throw new DWServerException(this.LastErrorCode, this.LastErrorString);
					}
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "Connect");
			}
		}
		/// <summary> 
		/// This method opens the URL for the specified view. 
		/// If a view is already open, the view will be 'switched' to a new view.
		/// There must be an open view to call all other methods.
		///</summary> 
		/// <param name="viewName"></param> 
		/// <param name="userName"></param> 
		/// <param name="password"></param> 
		public void Connect(string viewName, string userName, string password)
		{
			try
			{
				this._viewName = viewName;
				this._userName = userName;
				this._password = password;

				this._connectString = "";

				if ((viewName != null) && viewName != string.Empty)
				{
					this._connectString += "View=" + viewName + ";";
				}

				if ((userName != null) && userName != string.Empty)
				{
					this._connectString += "UName=" + userName + ";";
				}

				if ((password != null) && password != string.Empty)
				{
					this._connectString += "PW=" + password + ";";
				}

				this._connectString += "Type=VM";
				
				if (localeID != null && localeID.Length > 0)
				{
					this._connectString += ";LocaleIdentifier=" + localeID;
				}
				else
				{
					// Reached only when localeID is null or empty, so it appends nothing and the
					// string still ends in "Type=VM". It differs from ConnectForWebVM, which has
					// no else branch.
					this._connectString += localeID;
				}                

				// if a view name was provided then connect immediately
				if (this._viewName != null)
				{
					int result = 0;

					result = _dWebService.DWConnect(this._connectString);

					if (result != 0)
					{
                        throw new DWServerException(this.LastErrorCode, this.LastErrorString);
					}
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "Connect");
			}
		}    
		
		/// <summary> 
		/// This method opens the URL for the specified view. 
		/// Creates a new view if that view does not already exist.
		/// Datasource name must also be specified.
		///</summary> 
		/// <param name="viewName"></param> 
		/// <param name="userName"></param> 
		/// <param name="password"></param> 
		/// <param name="dataSource"></param> 
		public void ConnectCreateNew(string viewName, string userName, string password, string dataSource)
		{
			try
			{
				this._viewName = viewName;
				this._userName = userName;
				this._password = password;

				this._connectString = "";

				if ((viewName != null) && viewName != string.Empty)
				{
					this._connectString += "View=" + viewName + ";";
				}

				if ((userName != null) && userName != string.Empty)
				{
					this._connectString += "UName=" + userName + ";";
				}

				if ((password != null) && password != string.Empty)
				{
					this._connectString += "PW=" + password + ";";
				}

				// "Load=NEWOREXISTING" is what makes this overload create the view when it does
				// not already exist. Keep it ahead of DS so the key order matches the other
				// connect methods.
				this._connectString += "Type=VM;Load=NEWOREXISTING";
				if(localeID != null && localeID.Length > 0)
				{
					this._connectString += ";LocaleIdentifier=" + localeID;
				}

				// DS is always appended, even when dataSource is null. In that case the string
				// ends in "DS=".
				this._connectString += ";DS=" + dataSource;

				// if a view name was provided then connect immediately
				if (this._viewName != null)
				{
					int result = 0;

					result = _dWebService.DWConnect(this._connectString);

					if (result != 0)
					{
						throw new DWServerException(this.LastErrorCode, this.LastErrorString);
					}
				}
			}
			catch (Exception e)
			{
				// The method name "Connect" is shared by all three connect overloads, so traces
				// cannot tell which one failed.
				throw this.HandleException(e, "Connect");
			}
		}    
		
		/// <summary>
		/// DeleteChart() deletes the specified chart from the ViewERModel. This cannot be used 
		/// to delete the Overview control; that requires calling DeleteOverview.
		/// This cannot be used to delete the last chart in a view.
		/// </summary>
		/// <param name="ViewID">View ID</param>
		
		public void DeleteChart(int ViewID)
		{
			try
			{
				bool result = _dWebService.DeleteChart(this._connectString, ViewID);

				// The server returns false on failure, for example when the chart is the last one
				// in the view or is the Overview.
				if (result == false)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "DeleteChart");
			}
		}
		
		/// <summary>
		/// DoneWithEQLView() finalizes the results of EQLing on a view. 
		/// EQLing is done using the callback interface, and is an operation 
		/// that is done on every shape, providing total customization of the 
		/// view being downloaded. When DoneWithEQLView is called, the grid 
		/// header and contents are updated by the PlanV backend server. No 
		/// further changes can be made to the view until DoneWithEQLView 
		/// is finished.
		/// </summary>
		
		public void DoneWithEQLView()
		{
			try
			{
				int result = _dWebService.DoneWithEQLView(this._connectString);

				if (result != 0)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "DoneWithEQLView");
			}
		}
		
		/// <summary> 
		/// The Drill method sets a particular member from a dimension to
		/// either expanded or contracted state.
		/// Expanding the parent node of a member in any tree
		/// structure (eg. dimension hierarchy, Account chart) shows a 
		/// list of all its children members or the next level down of its
		/// descendants.
		/// 
		/// Contracting the parent node of a member in any tree structure 
		/// (eg. dimension hierarchy,Account chart) hides its children members
		/// or the previous level up of its descendants.
		///</summary> 
		/// <param name="Member"></param> 
		/// <param name="action"></param> 
		public void Drill(string Member, int action)
		{
			try
			{
				int result = _dWebService.Drill(this._connectString, Member, action);

				if (result != 0)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "Drill");
			}
		}
		
		/// <summary>
		/// EnableSpecificList().
		/// </summary> 
		public void EnableSpecificList(int Position)
		{
			try
			{
				_dWebService.EnableSpecificList(this._connectString, Position);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "EnableSpecificList");
			}
		}
		
		/// <summary>
		/// GetLinkFilter().
		/// </summary> 
		public string GetLinkFilter()
		{
			try
			{
				return _dWebService.GetLinkFilter(this._connectString);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetLinkFilter");
			}
		}
		
		/// <summary>
		/// GetSortMember().
		/// </summary> 
		public string GetSortMember(string Dimension)
		{
			try
			{
				return _dWebService.GetSortMember(this._connectString, Dimension);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetSortMember");
			}
		}
		
		/// <summary>
		/// IsCalcNameValid() indicates whether or not the specified calc name
		/// is valid for the specified dimension. If no DimensionName is provided,
		/// then the calc name is tested only against backend supported restrictions.
		/// UI restrictions are not tested for.  
		/// </summary>
		/// <param name="CalcName">Calc Name</param>
		/// <param name="DimensionName">Dimension Name</param>
		/// <returns>True on success, false if the input name is invalid.</returns>
		
		public bool IsCalcNameValid(string CalcName, string DimensionName)
		{
			try
			{
				return _dWebService.IsCalcNameValid(this._connectString, CalcName, DimensionName);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "IsCalcNameValid");
			}
		}
		
		/// <summary>
		/// IsHeaderInSpecificList().
		/// </summary> 
		public bool IsHeaderInSpecificList(int Position, int HeaderIdx, int NestLevel)
		{
			try
			{
				return _dWebService.IsHeaderInSpecificList(this._connectString, Position, HeaderIdx, NestLevel);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "IsHeaderInSpecificList");
			}
		}


		/// <summary>
		/// IsSpecificListEnabled().
		/// </summary> 
		public bool IsSpecificListEnabled(int Position)
		{
			try
			{
				return _dWebService.IsSpecificListEnabled(this._connectString, Position);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "IsSpecificListEnabled");
			}
		}
		
		/// <summary>
		/// This method provides informaiten if a view was locked for
		/// editing at the specific datasource and when it was done.
		/// 
		/// LockForEditing() Named Private Views (but not favorite views)
		/// are locked so that no other users can modify it. 
		/// The function returns 0 if the view was successfully locked, 
		/// -20 if the view was locked by someone else, -21 if the view was 
		/// locked by the same user, but on a different machine, and -5 if it's 
		/// an end-user, that tried to lock anothe user's private view. 
		/// </summary>
		/// <param name="ComputerName">Computer name.</param>
		/// <returns>code number</returns>
		
		public int LockForEditing(string ComputerName)
		{
			try
			{
				return _dWebService.LockForEditing(this._connectString, ComputerName);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "LockForEditing");
			}
		}
		
		/// <summary> 
		/// This method moves the specified dimension to the specified 
		/// position.
		/// Dimension is the unique string identifying a particular 
		/// dimension.
		///NewPos indicates the new position in view space.
		///NestLevel indicates the nesting level.
		///DimGroup indicates which Dim Group the reposition dimension belongs
		///to.
		///NewDimGroup indicates whether a new Dimension Group is created.
		///New = true
		///the dimension to move is moved to the DimGroup. 
		/// </summary> 
		/// <param name="Dimension"></param> 
		/// <param name="NewPos"></param> 
		/// <param name="NestLevel"></param> 
		/// <param name="DimGroup"></param> 
		/// <param name="NewDimGroup"></param> 
		public void MoveDimension(string Dimension, int NewPos, int NestLevel, int DimGroup, bool NewDimGroup)
		{
			try
			{
				int result = _dWebService.MoveDimension(this._connectString, Dimension, NewPos, NestLevel, DimGroup, NewDimGroup);

				if (result != 0)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "MoveDimension");
			}
		}
		
		/// <summary>
		/// This method refreshes related linking views.
		/// It must be called to refresh each related linked view.
		/// In addition, changes from step-linking and filtered valued 
		/// changes are  updated but not commited to the database. 
		/// </summary>
		/// <param name="RefreshLinkData">true to refresh data, false not to</param>
		/// <returns>0 if success</returns>
		
		public int RefreshLinkGroups(bool RefreshLinkData)
		{
			try
			{
				return _dWebService.RefreshLinkGroups(this._connectString, RefreshLinkData);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "RefreshLinkGroups");
			}
		}
		
		/// <summary>
		/// RemoveFromSpecificList().
		/// </summary> 
		public void RemoveFromSpecificList(int Index, int NestLevel)
		{
			try
			{
				int result = _dWebService.RemoveFromSpecificList(this._connectString, Index, NestLevel);

				if (result != 0)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "RemoveFromSpecificList");
			}
		}
		
		/// <summary>
		/// Rmove a header from the display.
		/// </summary>
		/// <param name="position">One of vspace, cspace or gspace.</param>
		/// <param name="headerIndex">The index for the header to remove.</param>
		
		public void RemoveHeader(short position, int headerIndex)
		{
			try
			{
				this._dWebService.RemoveHeader(this._connectString, position, headerIndex);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "RemoveHeader");
			}
		}
		
		/// <summary>
		/// This method will cause the server to dump an array of strings, 
		/// each representing the dimensions omitted in a specific combo. 
		/// The first index of the dimension omitted won't be dumped back 
		/// since it is assumed that (0,X) refers to combo index X and index 0 
		/// doesn't make sense. The client is likely to call it twice, once to 
		/// find out the number of combos that returned and then to find the 
		/// names of the dimensions omitted for each of those combinations. 
		/// 
		///This method is supported beginning with PlanV Spring 2003. 
		/// </summary>
		/// <returns>Array of strings, one location for each returned combo</returns>
		
		public string[][] GetRemovedHeaderDimensions()
		{
			try
			{
				string[][] result = this._dWebService.GetRemovedHeaderDimensions(this._connectString);
				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetRemovedHeaderDims");
			}
		}
		
		/// <summary>
		/// This method will cause the server to dump a packed string array 
		/// containing the member headers removed. Each header is separated by
		/// a \n separator and the results are NULL terminated. This method takes the
		/// combo index as returned in the GetRemovedHeaderDimensions() call.
		/// 
		/// This method is supported beginning with PlanV Spring 2003. 
		/// </summary>
		/// <param name="dimensionCombinationIndex">Index, beggining at 1, for the combo in question.</param>
		/// <returns>Array of strings.</returns>
		
		public string[][] GetRemovedHeaders(short dimensionCombinationIndex)
		{
			try
			{
				// This only rejects negative values. 0 is passed through even though combo indexes
				// are documented as starting at 1.
				if (dimensionCombinationIndex < 0)
				{
					throw new System.ArgumentException("The specified dimension combination index must be at least 0.", "dimensionCombinationIndex");
				}

				string[][] result = this._dWebService.GetRemovedHeaders(this._connectString, dimensionCombinationIndex);
				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetRemovedHeaders");
			}
		}
		
		/// <summary>
		/// This method will cause the server to restore (make appear in the grid) 
		/// the removed headers for the specified dimension combination and member 
		/// tuple. This method takes the combo index as returned in the 
		/// GetRemovedHeaderDimensions() call.
		/// 
		/// This method is supported beginning with PlanV Fall 2003. 
		/// </summary>
		/// <param name="dimensionCombinationIndex">Index, beggining at 1, for the combo in question.</param>
		/// <param name="memberTupleIndex">Index, beggining at 1, for the member tuple in question.</param>
		/// <returns>0 on success. On failure, returns 1 and sets last error code and last error string.</returns>
		
		public long RestoreHeaders(short dimensionCombinationIndex, short memberTupleIndex)
		{
			try
			{
				if (dimensionCombinationIndex < 0)
				{
					throw new System.ArgumentException("The specified dimension combination index must be at least 0.", "dimensionCombinationIndex");
				}

				// The message names the combination index, but this check applies to
				// memberTupleIndex, as the parameter name given to the exception shows.
				if (memberTupleIndex < 0)
				{
					throw new System.ArgumentException("The specified dimension combination index must be at least 0.", "memberTupleIndex");
				}

				long result = this._dWebService.RestoreHeaders(this._connectString, dimensionCombinationIndex, memberTupleIndex);
				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "RestoreHeaders");
			}
		}
		
		/// <summary>
		/// ResetSpecificList().
		/// </summary> 
		public void ResetSpecificList(int Index, int NestLevel)
		{
			try
			{
				_dWebService.ResetSpecificList(this._connectString, Index, NestLevel);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "ResetSpecificList");
			}
		}
		
		/// <summary>
		/// ResetMemberOrder().
		/// </summary> 
		public bool ResetMemberOrder()
		{
			try
			{
				return _dWebService.ResetMemberOrder(this._connectString);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "ResetMemberOrder");
			}
		}
		
		/// <summary>
		/// This method saves the current view as the specified view name and view type. 
		/// In the process of saving a view, it unloads all the charts in the view; fill 
		/// out (or create) a ViewInfo structure; loads the view file from the backend; 
		/// and updates the charts that were loaded. Other aspects of the save process 
		/// include generating a new (Private/Shared) view id, a new (Private/Shared) 
		/// view name, and a new (Private/Shared/Temporary) view file.
		/// </summary> 
		/// <param name="ViewInfo"></param>
		public void SaveView(string ViewInfo)
		{
			try
			{
                // SaveView returns 0 on success. A duplicate name arrives here as a
                // DWServerException with c_viewNameExists, which HandleException passes through
                // for the caller to handle.
                int result = _dWebService.SaveView(this._connectString, ViewInfo);

				if (result != 0)
                {
                    throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SaveView");
			}
		}
		
		/// <summary>
		/// SetCurrentPrivateView().
		/// </summary> 
		public void SetCurrentPrivateView(string ViewName)
		{
			try
			{
				bool result = _dWebService.SetCurrentPrivateView(this._connectString, ViewName);

				// A false result means the switch failed. The error is fetched from the server's
				// last error state.
				if (result == false)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SetCurrentPrivateView");
			}
		}
		
		/// <summary> 
		/// SetCurrentSharedPrivateView. 
		/// If a user has authority to write a view
		/// and has opened another user's private view (of which he also has read access)
		/// then saveView will duplicate the view as a public view.
		/// It is now possible for a user to save a public view as a new private view.
		/// When saveView is called the name is now matched, the user's view ID now
		/// matches and if the view is private, an existing view file is now updated and
		/// modified rather than being created as new (which causes problems with
		/// security and creating duplicate header and footer entries in the Ixritra.PM.Decision.UIControls database).
		///</summary> 
		/// <param name="ViewName"></param> 
		/// <param name="UserName"></param> 
		public void SetCurrentSharedPrivateView(string ViewName, string UserName)
		{
			try
			{
				bool result = _dWebService.SetCurrentSharedPrivateView(this._connectString, ViewName, UserName);

				if (result == false)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				// This uses the same method name as SetCurrentPrivateView, so the trace text is
				// identical for both.
				throw this.HandleException(e, "SetCurrentPrivateView");
			}
		}
		
		/// <summary>
		/// SetCurrentTRView().
		/// </summary> 
		public void SetCurrentTRView(string ViewName)
		{
			try
			{
				_dWebService.SetCurrentTRView(this._connectString, ViewName);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SetCurrentTRView");
			}
		}
		
		/// <summary>
		/// SetCurrentLocalView().
		/// </summary> 
		public void SetCurrentLocalView(string ViewName)
		{
			try
			{
				_dWebService.SetCurrentLocalView(this._connectString, ViewName);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SetCurrentLocalView");
			}
		}
		
		/// <summary>
		/// SetDatasource().
		/// </summary> 
		public int SetDatasource(string DatasourceName, string Username, string Password)
		{
			try
			{
				return _dWebService.SetDatasource(this._connectString, DatasourceName, Username, Password);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SetDatasource");
			}
		}
		
		/// <summary>
		/// SetSortMember().
		/// </summary> 
		public void SetSortMember(string Member)
		{
			try
			{
				int result = _dWebService.SetSortMember(this._connectString, Member);

				if (result != 0)
				{
					throw new DWServerException(LastErrorCode, LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SetSortMember");
			}
		}
		
		/// <summary>
		/// SwapDimensions().
		/// </summary> 
		public void SwapDimensions(string Dim1, string Dim2)
		{
			try
			{
				int result = _dWebService.SwapDimensions(this._connectString, Dim1, Dim2);

				if (result != 0)
				{
					throw new DWServerException(LastErrorCode, LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "SwapDimensions");
			}
		}
		
		/// <summary>
		/// UnlockForEditing().
		/// </summary> 
		public int UnlockForEditing(string ComputerName)
		{
			try
			{
				return _dWebService.UnlockForEditing(this._connectString, ComputerName);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "UnlockForEditing");
			}
		}
		
		/// <summary>
		/// UpdateExceptions().
		/// </summary> 
		public int UpdateExceptions(int hint)
		{
			try
			{
				return _dWebService.UpdateExceptions(this._connectString, hint);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "UpdateExceptions");
			}
		}

		/// <summary>
		/// This is based on the connection established, thus it is taking into account
		/// the datasource and views.
		/// Then based on that connection it writes back the data provided along with
		/// the member unique names corresponding to the cells. SO the length of the
		/// data and string array should be equal.
		///  
		///</summary>
		/// <param name="Members"></param> 
		/// <param name="Data"></param> 
		/// <param name="nDataPts"></param> 
		/// <param name="Commit"></param> 
		/// <param name="Clear"></param> 
		/// <param name="Flags"></param> 
		public void WritebackData(string[] Members, double[] Data, int nDataPts, bool Commit, bool Clear, int Flags)
		{
			try
			{
				// Members and Data are matched by index, and nDataPts gives the count to write.
				// All of this is sent to the server as given; nothing is checked here.
				int result = _dWebService.WritebackData(this._connectString, Members, Data, nDataPts, Commit, Clear, Flags);

				if (result != 0)
				{
					throw new DWServerException(this.LastErrorCode, this.LastErrorString);
				}
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "WritebackData");
			}
		}

        /// <summary>
        /// Executes the supplied query against the current view of the connection.
        /// </summary>
        /// <param name="query">Eql query to execute.</param>
        /// <returns>Resultant dataset.</returns>
        public DataSet GetDataset(string query)
        {
            try
            {
                // This call is identified by view, user and password rather than by
                // _connectString. The same applies to the other dataset and exception calls that
                // pass _viewName, _userName and _password. It therefore uses the values stored by
                // the last connect call; only the user-name/password constructor also sets the
                // user and password.
                return this._dWebService.GetDataset(query, this._viewName, this._userName, this._password);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetDataset");
            }
		}

        /// <summary>
        /// Executes the supplied qery against the database that the web service configuration specifies.
        /// This method was added for Decision Manager.
        /// </summary>
        /// <param name="query">Query to execute.</param>
        /// <returns>Resulting dataset.</returns>
        public DataSet GetDatasetViewIndependent(string query)
        {
            try
            {
                // Passing null for the view makes the query run independently of any opened view.
                return this._dWebService.GetDataset(query, null, this._userName, this._password);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetDataset");
            }
		}

		public int UpdateRecordset(string commandString)
		{
			try
			{
				int result = this._dWebService.UpdateRecordset(commandString, this._viewName, this._userName, this._password);
				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "UpdateRecordset");
			}
		}

		public int UpdateDataset(DataSet dsChanges)
		{
			try
			{
				return this._dWebService.UpdateDataset(dsChanges, this._viewName, this._userName, this._password);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "UpdateDataset");
			}
		}

		public int UpdateDataset(DataSet dsChanges, string whereClause)
		{
			try
			{
				return this._dWebService.UpdateDatasetWithWhere(dsChanges, this._viewName, this._userName, this._password, whereClause);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "UpdateDataset");
			}
		}
        /// <summary>
        /// Frees all of the views for the current DM user.
        /// </summary>
        /// <returns>0</returns>
        public int FreeOldViews()
        {
            try
            {
                return this._dWebService.FreeOldViews();
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "FreeOldViews");
            }
        }
        /// <summary>
        /// The view and user are passed through exactly as given rather than taken from the current
        /// connection.
        /// </summary>
        public int FreeMatchingViews(string view, string userName)
        {
            try
            {
                return this._dWebService.FreeMatchingViews(view, userName);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "FreeMatchingViews");
            }
        }
        /// <summary>
        /// Returns the ViewERModel for the current state of the view as xml wrapped in an
        /// Xml text reader.
        /// </summary>
        /// <param name="nType"></param>
        /// <param name="nID"></param>
        /// <param name="nAttrMode"></param>
        /// <param name="nNameMode"></param>
        /// <param name="nStartRow"></param>
        /// <param name="nStartCol"></param>
        /// <param name="nEndRow"></param>
        /// <param name="nEndCol"></param>
        /// <param name="bRefresh"></param>
        /// <returns>Xml text representing the grid.</returns>
		public XmlTextReader GetVirtualGridXMLReader(int nType, int nID, int nAttrMode, int nNameMode, int nStartRow, int nStartCol, int nEndRow, int nEndCol, bool bRefresh)
		{
			try
			{
				// The XML is encoded as UTF-8, the reader's default, before it is parsed.
				// GetVirtualGridXML returns the raw string unchanged.
				XmlTextReader result = new XmlTextReader(
					new MemoryStream(Encoding.UTF8.GetBytes(this._dWebService.GetVirtualGridXML(this._connectString, nType, nID, nAttrMode, nNameMode, nStartRow, nStartCol, nEndRow, nEndCol, bRefresh))));

				return result;
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetVirtualGridXMLReader");
			}
		}

		public string GetVirtualGridXML(int nType, int nID, int nAttrMode, int nNameMode, int nStartRow, int nStartCol, int nEndRow, int nEndCol, bool bRefresh)
		{
			try
			{
				return this._dWebService.GetVirtualGridXML(this._connectString, nType, nID, nAttrMode, nNameMode, nStartRow, nStartCol, nEndRow, nEndCol, bRefresh);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetVirtualGridXML");
			}
		}

        /// <summary>
        /// Gets the dimension controller dataset for the view specified by the constructor.
        /// </summary>
        /// <returns>Dataset containing the contents of the dimension controller</returns>
        public DataSet GetDimensionControllerDataset()
        {
            try
            {
                return this._dWebService.GetDimensionControllerDataset(this._viewName, this._userName, this._password);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetDimensionControllerDataset");
            }
		}
        public int RemoveExceptionByID(int id)
        {
            try
            {
                // The exception methods mix identities: some pass _connectString and others pass
                // view, user and password. Check which one the server call expects before changing
                // it.
                int ret = this._dWebService.RemoveExceptionByID(this._connectString, this._userName, id);
                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "RemoveExceptionByID");
            }
        }
        public int RemoveExceptionByName(string exceptionName)
        {
            try
            {
                int ret = this._dWebService.RemoveExceptionByName(this._connectString, this._userName, exceptionName);
                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "RemoveExceptionByName");
            }
        }
        public void EvaluateExceptionByID(int id)
        {
            try
            {
                this._dWebService.EvaluateExceptionByID(this._viewName, this._userName, this._password, id);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "EvaluateExceptionByID");
            }
        }
        public void EvaluateExceptionByName(string exceptionName)
        {
            try
            {
                this._dWebService.EvaluateExceptionByName(this._viewName, this._userName, this._password, exceptionName);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "EvaluateExceptionByName");
            }
        }

        public DataSet GetExceptions(int exceptionType, int exceptionFilter, int dataFilter)
        {
            try
            {
				DataSet ret = this._dWebService.GetExceptions(this._viewName, this._userName, this._password, exceptionType, exceptionFilter, dataFilter);
                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetExceptions");
            }
		}
        public void AddException(DataSet newException)
        {
            try
            {
				this._dWebService.AddException(this._viewName, this._userName, this._password, newException);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "AddException");
            }
		}
        public void SetExceptionRanges(int exceptionID, DataSet exceptionRanges)
        {
            try
            {
                this._dWebService.SetExceptionRanges(this._connectString, this._userName, exceptionID, exceptionRanges);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "SetExceptionRanges");
            }
		}

        public string[] FillInOffGridMemberUniqueNames(string[] memberUniqueNames)
        {
            try
            {
                string[] ret = this._dWebService.FillInOffGridMemberUniqueNames(this._viewName, this._userName, this._password, memberUniqueNames);
                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "FillInOffGridMemberUniqueNames");
            }
		}
        public string[] FillInOffGridMemberNames(string[] memberUniqueNames)
        {
            try
            {
                string[] ret = this._dWebService.FillInOffGridMemberNames(this._viewName, this._userName, this._password, memberUniqueNames);
                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "FillInOffGridMemberNames");
            }
		}

        public int GetHandleFromUniqueName(string uniqueName)
        {
            try
            {
                int ret = this._dWebService.GetHandleFromUniqueName(this._connectString, uniqueName);
                // -1 is the server's "not found" result and becomes a DWServerException that
                // includes the unique name.
                if (ret == -1)
                {
                    throw new DWServerException(this.LastErrorCode, "Unable to find a handle for " + uniqueName + ", reason: " + this.LastErrorString);
                }

                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetHandleFromUniqueName");
            }
		}

        public string GetUniqueNameFromHandle(int handle)
        {
            try
            {
                string ret = this._dWebService.GetUniqueNameFromHandle(this._connectString, handle);
                // A null name means the server found nothing. The failure is raised with the
                // server's last error text appended.
                if (ret == null)
                {
                    throw new DWServerException(this.LastErrorCode, "Unable to find a unique name for handle: " + handle + ", reason: " + this.LastErrorString);
                }

                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetUniqueNameFromHandle");
            }
		}

        public int GetHandleFromName(string name, int occurrence)
        {
            try
            {
                int ret = this._dWebService.GetHandleFromName(this._connectString, name, occurrence);
                // c_invalidMemberhandle (2) is treated as "not found" here in the same way as -1.
                // Only this lookup applies that extra check.
                if (ret == -1 || ret == c_invalidMemberhandle)
                {
                    throw new DWServerException(this.LastErrorCode, "Unable to find a handle for " + name + ", reason: " + this.LastErrorString);
                }

                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetHandleFromName");
            }
		}

        public string GetBaseMember(string dimensionUniqueName)
        {
            try
            {
                string ret = this._dWebService.GetBaseMember(this._connectString, dimensionUniqueName);
                if (ret == null)
                {
                    throw new DWServerException(this.LastErrorCode, "Unable to find a base member for dimension: " + dimensionUniqueName + ", reason: " + this.LastErrorString);
                }

                return ret;
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetBaseMember");
            }
		}

        public void SetProjectedDirection(int pd)
        {
            try
            {
                this._dWebService.SetProjectedDirection(this._connectString, pd);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "SetProjectedDirection");
            }
		}

        public DataSet GetMembersDataset(string[] uniqueNames, string columns)
        {
            try
            {
                return this._dWebService.GetMembersDataset(uniqueNames, columns, this._viewName, this._userName, this._password);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetMembersDataset");
            }
		}

        public DataSet GetMembersDatasetWithOrder(string[] uniqueNames, string columns)
        {
            try
            {
                return this._dWebService.GetMembersDatasetWithOrder(uniqueNames, columns, this._viewName, this._userName, this._password);
            }
            catch (Exception e)
            {
                // This reuses the "GetMembersDataset" name, so traces do not show that the ordered
                // variant failed.
                throw this.HandleException(e, "GetMembersDataset");
            }
		}

        public DataSet GetPrivateMemberStylesDataset(string[] uniqueNames)
        {
            try
            {
                return this._dWebService.GetPrivateMemberStylesDataset(uniqueNames, this._viewName, this._userName, this._password);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetPrivateMemberStylesDataset");
            }
		}

        public string GetPrivateMemberStyle(string memberUniqueName)
        {
            try
            {
                return this._dWebService.GetPrivateMemberStyle(this._connectString, memberUniqueName);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetPrivateMemberStyle");
            }
		}

        public string[] GetPrivateMemberStyles(string[] memberUniqueNames)
        {
            try
            {
                return this._dWebService.GetPrivateMemberStyles(this._connectString, memberUniqueNames);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "GetPrivateMemberStyle");
            }
		}

        public void RefreshGridStyle(string styleName)
        {
            try
            {
                this._dWebService.RefreshGridStyle(this._connectString, styleName);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "RefreshGridStyle");
            }
		}

		/// <summary>
		/// If SSO has been configured, returns the Decision username and password assigned to the
		/// authenticated user.
		/// </summary>
		/// <param name="authUser">Authenticated user name.</param>
		/// <param name="dwUser">Decision username assigned to authenticated user.</param>
		/// <param name="dwPassword">Decision password assigned to authenticated user.</param>
		/// <returns>True if successful, false otherwise.</returns>
		public bool GetDWCredentials(string authUser, out string dwUser, out string dwPassword)
		{
			try
			{
				// The out values come straight from the server call. If that call throws, the
				// exception propagates and the caller never receives them.
				return this._dWebService.GetDWCredentials(authUser, out dwUser, out dwPassword);
			}
			catch (Exception e)
			{
				throw this.HandleException(e, "GetDWCredentials");
			}
		}

        public string TestCredentials()
        {
            // This call is not wrapped by HandleException, so SOAP and network errors reach the
            // caller raw and untraced.
            return this._dWebService.TestCredentials();
        }

        public string ExecuteEQLRequest(string subsystem, string server, string port, string engine, int loglevel, string request)
        {
            try
            {
                return this._dWebService.ExecuteEQLRequest(subsystem, server, port, engine, loglevel, request);
            }
            catch (Exception e)
            {
                throw this.HandleException(e, "ExecuteEQLRequest");
            }
        }
        /// <summary>
        /// This turns any failure into the exception the caller should throw, and traces it along
        /// the way. A SoapException is deserialized into the server-side exception, and a
        /// WebException is wrapped in a CommunicationException. A DWServerException carrying
        /// c_viewNameExists is returned untraced, and everything else is traced and returned
        /// unchanged.
        /// </summary>
        private Exception HandleException(Exception exception, string method)
        {
            // Is this a service exception?
            if (exception.GetType() == typeof(SoapException))
            {
                SoapException se = (SoapException)exception;

                Exception exc = ExceptionSerialization.DeserializeSoapException(se);
                string message = "Unable to perform method: " + method + " for user: " + this._userName + " due to service exception.";
                TraceFormat.Exception(message, exc);
                return exc;
            }
            else if (exception.GetType() == typeof(WebException))
            {
                // The service could not be reached; wrap it in a more concrete exception
                WebException we = (WebException)exception;
                string errorMessage = "Unable to contact the Decision Web Service while performing method: " + method + " for user: " + this._userName;
                TraceFormat.Exception(errorMessage, we);
                // The proxy Url is included so the error shows which endpoint could not be
                // reached.
                return new CommunicationException(errorMessage, "Can\'t Connect", "Decision Web Service", this._dWebService.Url, we);
            }

            // The duplicate-name code must reach the caller unchanged and without a trace, because
            // the caller handles a save under an existing name as a normal case. This depends on
            // c_viewNameExists matching the value used there.
            if (exception is DWServerException && ((DWServerException)exception).ErrorCode == c_viewNameExists)
            {
                // If the view name already exists then the user is probably trying to
                // save a view with a viewname that alreadys exists.  This is valid
                // and we need to return the unmodified exception, which will ultimately
                // propagate back to the Ixritra.PM.Decision.UI.Core.ViewWrapper to handle saving views
                // with duplicate names.
                return exception;
            }

            // The generic path keeps the original exception, so callers see the same type that was
            // thrown.
            Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to perform method: " + method + " for user: " + this._userName, exception);
            return exception;
        }
		#endregion
    }
}
