using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Principal;
using Ixritra.PM.Diagnostics;
using CscliLib;


namespace Ixritra.PM.Database
{
	/// <summary>
	/// Retrieves data from a Decision database.
	/// </summary>
	public class EQLRequester : IOLAPRequester
	{
		private enum CaptionSourceEnum
		{
			UseViewSetting,
			Name,
			Description
		}

		#region Private data members

		#region Constants
		private const int CSerWaiting = 0;
		private const int CSerOpened = 1;
		private const int CSerComplete = 2;
		private const int CSerPartial = 3;
		private const int CSerContinue = 4;
		private const int CSerHandle = 100;
		private const int CSerNotRespond = 101;
		private const int CSerEngine = 102;
		private const int CSerEngNoDLL = 103;
		private const int CSerEngAbort = 104;
		private const int CSNumUseXc = 105;
		private const int CSCantInitEng = 106;
		private const int CSerBadState = 107;
		private const int CSerPaused = 108;
		private const int CSerRefused = 109;
		private const int CSerCanceled = 110;
		private const int CSerAuth = 111;
		private const int CSerAuthAccessDenied = 112;
		private const int CSerSuperAuthNotSup = 113;
		private const int CSerMMTBias = 1000;

		private const string DecisionProvider = "provider=DWServer.DWprovider.1;";
		private const string BaseViewName = "CBRTempView-";
		#endregion

		private CaptionSourceEnum _captionSource; 
		private string _authType = string.Empty;
		private string _authUserName = string.Empty;
		private string _authPassword = string.Empty;
		private string _dbUserName = string.Empty;
		private string _dbPassword = string.Empty;
		private string _datasource = string.Empty;
        private string _dWebServiceURL = string.Empty;
		private int _loglevel;

		private string _applicationName = string.Empty;
		private string _databaseName = string.Empty;
		private string _appServer = string.Empty;
		private string _port = string.Empty;
		private string _databaseServer = string.Empty;
		private string _databaseType = string.Empty;

        private Decision.UIControls.DWServerWrapper _dwServerWrapper;
		private bool _connected;
		private string _viewName;

		private bool _dsFieldsLoaded;

		private string _uniqueNameSep = string.Empty;
		private bool? _usesEQLUniquenames;

		private Dictionary<string, MDXElement> _uniqueNamesToObjectMap = new Dictionary<string, MDXElement>(200000);
		private Dictionary<string, DataTable> _cachedAttributes = new Dictionary<string, DataTable>();
		/// <summary>
		/// Hierarchy and dimension info.
		/// </summary>
		private MDXHierarchyCollection _cachedHierarchies;
		private MDXDimensionCollection _cachedDimensions;	
		private bool _localCSClient = true;
		#endregion

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="connectString">The connection info.</param>
		/// <param name="authType">The authentication type.</param>
		public EQLRequester(string connectString, string authType)
		{
			_authType = authType;
			SetConnectionStringParameters(connectString);

			_dwServerWrapper = GetDWServerWrapper();

			TraceFormat.Info("DWebService is remote. URL=" + _dWebServiceURL, "EQLShapeHandler");

			try
			{
				// When no database user is given, credentials are requested from the service for
				// the authenticated user. An empty returned password falls back to the login
				// password.
				if (string.IsNullOrEmpty(_dbUserName))
				{
					TraceFormat.Info("Prior to calling GetDWCredentials, user = " + _authUserName, "MDXEQLRequester");
					string dbpass = string.Empty;
					_dwServerWrapper.GetDWCredentials(_authUserName, out _dbUserName, out dbpass);
					if (dbpass.Length > 0)
						_dbPassword = dbpass;
					else
						_dbPassword = _authPassword;

					TraceFormat.Info("After calling GetDWCredentials, user = " + _dbUserName, "MDXEQLRequester");
				}
				else
					TraceFormat.Info("Skipping call to GetDWCredentials, using passed in credentials, user = " + _dbUserName, "MDXEQLRequester");
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("An exception occurred in the construction of MDXEQLRequester.", ex);
				throw;
			}
		}

		/// <summary>
		/// Gets the application name.
		/// </summary>
		public string ApplicationName
		{
			get { GetDatasourceFields(); return _applicationName; }
		}

		/// <summary>
		/// Gets the database name.
		/// </summary>
		public string DatabaseName
		{
			get { GetDatasourceFields(); return _databaseName; }
		}

		/// <summary>
		/// Gets the database username.
		/// </summary>
		public string DatabaseUsername 
		{
			get { return _dbUserName; }
		}

		/// <summary>
		/// Gets the database password.
		/// </summary>
		public string DatabasePassword 
		{
			get { return _dbPassword; }
		}         

		/// <summary>
		/// Gets the database server name.
		/// </summary>
		public string DatabaseServer
		{
			get { GetDatasourceFields(); return _databaseServer; }
		}

		/// <summary>
		/// Gets the database type.
		/// </summary>
		public string DatabaseType
		{
			get { GetDatasourceFields(); return _databaseType; }
		}

		/// <summary>
		/// Gets a value indicating whether Member.UniqueNames from this cube uses special EQL syntax.
		/// </summary>
		public bool UsesEQLUniquenames
		{
			get 
			{
				if (!_usesEQLUniquenames.HasValue)
				{
					// The flag is computed once from DatabaseType, which may trigger a datasource
					// lookup the first time it is read.
					_usesEQLUniquenames = false;
					if (string.Compare(DatabaseType, "essbase", true) == 0)
						_usesEQLUniquenames = true;
				}
				return _usesEQLUniquenames.Value;
			}
		}

		/// <summary>
		/// Gets the separator character for a Member.Uniquename.
		/// </summary>
		public string UniquenameSeparator
		{
			get
			{
				// The separator depends on the data source type, and the first read fixes it for
				// the life of the requester.
				if (string.IsNullOrEmpty(_uniqueNameSep))
				{
					_uniqueNameSep = ".";
					if (UsesEQLUniquenames)
						_uniqueNameSep = "!";
				}

				return _uniqueNameSep;
			}
		}

		/// <summary>
		/// Tests the connection.
		/// </summary>
		/// <returns>Whether the connection works or not.</returns>
		public bool TestConnection()
		{
			// Connects to the database either using the EQL or so the various XMLA methods will work.
			try
			{
				ConnectToView();
				return true;
			}
			catch
			{
				// Ignore any errors and assume the test failed.
				return false;
			}
		}

		#region GetObjectFromUniquename
		/// <summary>
		/// Gets objects by uniquename.
		/// </summary>
		/// <param name="uniqueName">The uniquename for which to lookup the object.</param>
		/// <returns>An instance of MDXElement or a derived class that corresponds to the passed in uniquename.</returns>
		public MDXElement GetObjectFromUniquename(string uniqueName)
		{
			if (string.IsNullOrEmpty(uniqueName))
				throw new ArgumentNullException("uniqueName");
			TraceFormat.Info("Get object from uniquename: " + uniqueName, "EQLRequester");
            
			MDXElement element = null;

			// The unique name for Essbase looks like [Year].[Level 0]
			// The unique name for Adventure works looks like [Product].[Product Model].[Product].[Subcategory]
			UniqueNameObjectType elementType = GetObjectTypeFromUniquename(uniqueName);
			if (elementType == UniqueNameObjectType.Level)
			{
				// Get the hierarchy name first.
				string hierarchyName = uniqueName.Substring(0, uniqueName.LastIndexOf(UniquenameSeparator));
				string levelName = uniqueName.Substring(hierarchyName.Length + 1);

				element = GetLevel(hierarchyName, -1, levelName);
			}
			else if (elementType == UniqueNameObjectType.Member)
			{
				MDXMember member = null;
				bool usedExisting = GetMemberObject(uniqueName, out member);

				// Fill the level.
				if (!usedExisting)
				{
					// A newly created member gets a placeholder level that carries only its
					// hierarchy. MemberNeedsFilling still sees it as incomplete, because the level
					// has no uniquename.
					member.ParentLevel = new MDXLevel();
					string parentHierUniquename = GetHierarchyUniquenameFromMemberUniquename(uniqueName);
					member.ParentLevel.ParentHierarchy = GetHierarchy(parentHierUniquename);
				}

				element = member;
			}
			else if (elementType == UniqueNameObjectType.Hierarchy)
			{
				element = GetHierarchy(uniqueName);
			}
			else if (elementType == UniqueNameObjectType.Dimension)
			{
				element = GetDimension(uniqueName);
			}

			return element;
		}
        #endregion

        #region GetDimensions
        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        /// <returns>The dimensions.</returns>
        public MDXDimensionCollection GetDimensions()
		{
			if (_cachedDimensions == null)
				GetHierarchyInformation();
			return _cachedDimensions;
		}

		/// <summary>
		/// Gets the dimensions in a particular cube.
		/// </summary>
		/// <param name="cubeName">The cube for which to get the dimensions.</param>
		/// <returns>The dimensions.</returns>
		public MDXDimensionCollection GetDimensions(string cubeName)
		{
			if (_cachedDimensions == null)
				GetHierarchyInformation();
			return _cachedDimensions;
		}
		#endregion

		#region GetHierarchies
		/// <summary>
		/// Gets all the hierarchies in all dimensions and all cubes.
		/// </summary>
		/// <returns>The hierarchies.</returns>
		public MDXHierarchyCollection GetHierarchies()
		{
			return GetHierarchyInformation();
		}


        #endregion

        /// <summary>
        /// Gets a mapping from the returned ordinal position to the original ordinal position for an axis.
        /// </summary>
        /// <param name="cubeName">The cube name.</param>
        /// <returns>Index map.</returns>
        public int[] GetDimensionIndexMap(string cubeName)
        {
            if (_cachedDimensions == null)
                GetHierarchyInformation();

            // The map is the identity, one entry per cached dimension, because this requester does
            // not reorder axes.
            int[] returnValue = new int[_cachedDimensions.Count];
            for (int i = 0; i < _cachedDimensions.Count; i++)
                returnValue[i] = i;

            return returnValue;
        }

		/// <summary>
		/// Gets a particular level.
		/// </summary>
		/// <param name="hierarchyUniqueName">The full uniquename of the hierarchy.</param>
		/// <param name="levelNumber">The level number.
		/// If this is -1, it will look at the level name and see if it is like "Level 04" to base the level off of.</param>
		/// <param name="levelName">The level name.</param>
		/// <returns>The level.</returns>
		public MDXLevel GetLevel(string hierarchyUniqueName, int levelNumber, string levelName)
		{
			if (string.IsNullOrEmpty(hierarchyUniqueName))
				throw new ArgumentNullException("hierarchyUniqueName", "The hierarchy cannot be null.");

			// A level number of -1 means "derive it from the name", so at least one of the two
			// must be usable.
			if (levelNumber == -1 && string.IsNullOrEmpty(levelName))
				throw new ArgumentException("The level number and name cannot both be empty.");

			MDXHierarchy hierarchy = GetHierarchy(hierarchyUniqueName);

			// Calculate the level number if necessary.
			if (levelNumber == -1)
				levelNumber = GetLevelNumberFromLevelName(levelName);

			MDXLevelCollection levels = hierarchy.Levels;

			// Actual unique name may be different for raggged hierachies.
			for (int i = 0; i<levels.Count; i++)
            {
				// Levels are matched by number, not by uniquename, because generated names may
				// differ from the names the server uses.
				if (levels[i].LevelNumber == levelNumber) return levels[i]; 
			} 
			throw new ArgumentException("GetLevelObject could not find the requested level.", "levelNumber");
		}

        #region GetDefaultMember

		/// <summary>
		/// Gets the default member for the dimension or hierarchy.
		/// If the Hierarchy parameter is null, then the dimension is used to determine the hierarchy.
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <param name="dimension"></param>
		/// <returns></returns>
		public MDXMember GetDefaultMember(MDXDimension dimension, MDXHierarchy hierarchy)
		{
			MDXHierarchyCollection hierarchies = GetHierarchyInformation();
			bool found = false;

			// Get the appropriate hierarchy object.
			int hierarchyIndex = -1;
			if (hierarchy == null)
			{
				if (dimension == null)
					throw new ArgumentNullException("dimension", "The dimension and hierarchy can't both be null.");

                // The OffGridMember is no longer stored with the hierarchy in the IOLAP hierarchies object.
				hierarchyIndex = 0;
				// With only a dimension given, the first hierarchy in cache order that belongs to
				// it is used.
				for (; hierarchyIndex<hierarchies.Count; hierarchyIndex++)
				{
					if (string.Compare(dimension.UniqueName, hierarchies[hierarchyIndex].ParentDimension.UniqueName, StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						found = true;
						break;
					}
				}
			}
			else
			{
				hierarchyIndex = 0;
				for (; hierarchyIndex<hierarchies.Count; hierarchyIndex++)
				{
					if (string.Compare(hierarchy.UniqueName, hierarchies[hierarchyIndex].UniqueName, StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						found = true;
						break;
					}
				}
			}

			if (!found)
				return null;

			// Get the member from decision.
			string defaultMemberUniquename = hierarchies[hierarchyIndex].DefaultMember;
			if (string.IsNullOrEmpty(defaultMemberUniquename))
			{
				// The looked-up default is stored on the cached hierarchy, so the query runs at
				// most once per hierarchy.
				defaultMemberUniquename = GetDefaultMemberFromDecision(hierarchies[hierarchyIndex].ParentDimension.UniqueName,
					hierarchies[hierarchyIndex].UniqueName);

				// Store the off grid member to avoid future queries.
				hierarchies[hierarchyIndex].DefaultMember = defaultMemberUniquename;
			}

			MDXMember defaultMember = null;
			bool usedExisting = GetMemberObject(defaultMemberUniquename, out defaultMember);

			if (!usedExisting)
			{
				defaultMember.ParentLevel = new MDXLevel();
				defaultMember.ParentLevel.ParentHierarchy = hierarchies[hierarchyIndex];
			}

			return defaultMember;
		}
		#endregion

		#region RetrieveMemberInfo
		/// <summary>
		/// Fills missing information in a member.
		/// </summary>
		/// <param name="member">The member that should be retrieved. Must not be null.</param>
        public void RetrieveMemberInfo(MDXMember member)
        {
            if (!MemberNeedsFilling(member))
                return;

            MDXMemberCollection members = new MDXMemberCollection(); //Bug 71220
            members.Add(member);

            RetrieveMemberInfo(members);
        }

		/// <summary>
		/// Fills in the missing information for a collection of members.
		/// </summary>
		/// <param name="members">The members to fill. </param>
		public void RetrieveMemberInfo(MDXMemberCollection members)
		{
			if (members == null)
				throw new ArgumentNullException("members", "The members collection cannot be null.");

			if (members.Count == 0)
				return;

			ConnectToView();
			// Convert the ICollection<MDXMember> to a list of Decision uniquenames.
			string[] uniquenames = new string[members.Count];
			int position = 0;
			for (position = 0; position < members.Count; position++)
				uniquenames[position] = members[position].UniqueName;

            // This field list must include every column that FillMDXMemberFromDecisionRow reads.
            string fieldList = "Dimension, Hierarchy, Name, Generation, UniqueName, Parent, Description, Text, HasDescendants";

            DataSet queryData = _dwServerWrapper.GetMembersDataset(
                        uniquenames,
                        fieldList);

			if (queryData == null || queryData.Tables.Count == 0)
				throw new InvalidOperationException("DWeb returned a missing or empty dataset for GetMembersDataSet.");

			DataTable queryTable = queryData.Tables[0];
			if (queryTable == null || queryTable.Rows.Count == 0)
				throw new InvalidOperationException("DWeb returned no member rows for GetMembersDataSet.");

			// No matter whether we are creating the members or updating the existing member objects,
			// we need the results table to be in the same order as the passed in uniquename array.
			for (int i = 0; i < queryTable.Rows.Count; i++)
			{
				DataRow currentRow = queryTable.Rows[i];
				// Match this row to the original member.
				string currentUniquename = currentRow["UniqueName"].ToString();
				int memberPosition = members.IndexOf(currentUniquename);
				if (memberPosition < 0)
					throw new InvalidOperationException("Couldn't find member in the collection: " + currentUniquename);
				MDXMember currentMember = members[memberPosition];

				FillMDXMemberFromDecisionRow(currentRow, ref currentMember);

				// Properties are filled only when that dimension's attributes have already been
				// loaded. This avoids an attribute query during plain member filling.
				if (_cachedAttributes.ContainsKey(currentMember.ParentLevel.ParentHierarchy.ParentDimension.UniqueName))
					FillProperties(currentMember);
			}
		}
		#endregion

		#region RetrieveLevelInfo
		/// <summary>
		/// Looks in Decision to fill in the levels of a collection of members.
		/// </summary>
		/// <param name="destLevel">The level that should contain the extra information.</param>
		public void RetrieveLevelInfo(MDXLevel destLevel)
		{
			if (destLevel == null)
				throw new ArgumentNullException("destLevel", "The level cannot be null.");

			if (string.IsNullOrEmpty(destLevel.UniqueName))
				throw new ArgumentNullException("destLevel", "The level unique name cannot be null or missing.");

			// Fill the level number and hierarchy if necessary.
			if (string.IsNullOrEmpty(destLevel.Name))
			{
				// Get the hierarchy name first.
				string hierarchyName = destLevel.UniqueName.Substring(0, destLevel.UniqueName.LastIndexOf('.'));
				destLevel.Name = destLevel.UniqueName.Substring(hierarchyName.Length + 1);
			}

			destLevel.Caption = destLevel.Name;

			if (destLevel.LevelNumber == -1)
				destLevel.LevelNumber = GetLevelNumberFromLevelName(destLevel.Name);
		}
		#endregion

		#region GetAllHierarchyMembers
		/// <summary>
		/// Gets a collection of all the member in a single hierarchy.
		/// </summary>
		/// <param name="element">The hierarchy, dimension, or hierarchy for which to get the member.</param> 
		/// <returns>Collection of MDXMember objects.</returns>
		public MDXMemberCollection GetAllHierarchyMembers(MDXElement element)
		{
			// Building the query based upon the element passed in
			string query = string.Empty;
			if (element is MDXDimension)
			{
				// Dimension and level queries request the Level column. The hierarchy query does
				// not.
				query = string.Format("Select Description, Dimension, Generation, Level, Hierarchy, Name, Parent, Text, HasDescendants, Uniquename from members where dimension=[[ {0} ]]",
					element.UniqueName);
			}
			else if (element is MDXHierarchy)
			{
				query = string.Format("Select Description, Dimension, Generation, Hierarchy, Name, Parent, Text, HasDescendants, Uniquename from members where hierarchy=[[ {0} ]]",
					element.UniqueName);
			}
			else if (element is MDXLevel)
			{
				MDXLevel level = (MDXLevel)element;
				string hierarchyUniqueName = level.ParentHierarchy.UniqueName;
				if (string.IsNullOrEmpty(hierarchyUniqueName))
					hierarchyUniqueName = level.UniqueName.Substring(0, level.UniqueName.LastIndexOf('.'));
				// Level members are selected by generation equal to the level number. Both are
				// zero-based here.
				query = string.Format("Select Description, Dimension, Generation, Level, Hierarchy, Name, Parent, Text, HasDescendants, Uniquename from members where hierarchy=[[ {0} ]] and generation=[[ {1} ]]",
					hierarchyUniqueName, level.LevelNumber);
			}
			else
				throw new ArgumentException("Parameter must be an MDXDimension, MDXHierarchy, or MDXLevel", "element");

			return GetMemberCollection(query);
		}
		#endregion

		#region GetRootHierarchyMembers
		/// <summary>
		/// Gets the root members of the hierarchy.
		/// </summary>
		/// <param name="hierarchy">The hierarchy</param>
		/// <param name="selectionType">Include all, first, last.</param>
		/// <returns>Collection of MDXMember objects.</returns>
		public MDXMemberCollection GetRootHierarchyMembers(MDXHierarchy hierarchy, SelectionType selectionType)
		{
			if (hierarchy == null)
				throw new ArgumentNullException("hierarchy");

			string query = string.Format("Select Description, Dimension, Generation, Hierarchy, Name, Parent, Text, HasDescendants, Uniquename from members where hierarchy=[[ {0} ]] and Parent = [[ ]]",
				hierarchy.UniqueName);

			MDXMemberCollection roots = GetMemberCollection(query);

			// Trim the results if necessary.
			if (selectionType == SelectionType.First && roots.Count > 1)
			{
				// First and Last keep a single root. A list of one or zero is returned unchanged.
				MDXMemberCollection subset = new MDXMemberCollection();
				subset.Add(roots[0]);
				roots = subset;
			}
			else if (selectionType == SelectionType.Last && roots.Count > 1)
			{
				MDXMemberCollection subset = new MDXMemberCollection();
				subset.Add(roots[roots.Count - 1]);
				roots = subset;
			}

			return roots;
		}
		#endregion

		#region GetSiblings
		/// <summary>
		/// Gets the siblings of a particular member.
		/// </summary>
		/// <param name="member">The member.</param>
		/// <param name="selectionType">Include all, first, last.</param>
		/// <returns>Collection of MDXMember objects, with the first member being a 0 distance member parent.</returns>
		public MDXMemberCollection GetSiblings(MDXMember member, SelectionType selectionType)
		{
			if (member == null)
				throw new ArgumentNullException("member");

            RetrieveMemberInfo(member); //Bug 71220

			// A member with no parent is a root, so its siblings are the hierarchy's root members.
			if (member.Parent == null || string.IsNullOrEmpty(member.Parent.UniqueName))
				return GetRootHierarchyMembers(member.ParentLevel.ParentHierarchy, selectionType);

			// Because of extensible hierarchies, we can't always just use "siblings", so we will query
			// the parent's descendants.
			return GetDescendants(member.Parent, 1, DescendantsFlags.SELF, selectionType);
		}
		#endregion

		#region GetAllMembersSameLevel
		/// <summary>
		/// Gets *all* the members of a hierarchy at the same level as the passed in member
		/// (the dimension tab in the 2000 studio).
		/// </summary>
		/// <remarks>Use this to load the dimension tab for a specific member.
		/// If, on the other hand, you want to move up or down the hierarchy, use GetMembersAtSameLevel.</remarks>
		/// <param name="member">The member upon which to base the collection query.</param>
		/// <returns>The members.</returns>
		public MDXMemberCollection GetAllMembersSameLevel(MDXMember member)
		{
			if (member == null)
				throw new ArgumentNullException("member");

			string query = string.Format("Select Dimension, UniqueName, Name, Parent, Generation, Hierarchy, Description, Text, HasDescendants from Members, [[ {0} ]].AtGeneration",
				member.UniqueName);

			DataSet results = GetDataset(query, _viewName);

			MDXMemberCollection atLevel = null;
			// The method returns null, not an empty collection, when nothing comes back.
			if (results != null && results.Tables[0] != null)
			{
				DataTable table = results.Tables[0];
				for (int i = 0; i < table.Rows.Count; i++)
				{
					MDXMember currentMember = null;
					FillMDXMemberFromDecisionRow(table.Rows[i], ref currentMember);

					if (atLevel == null)
						atLevel = new MDXMemberCollection(table.Rows.Count);

					atLevel.Add(currentMember);
				}
			}

			return atLevel;
		}
		#endregion

		#region GetAncestor
		/// <summary>
		/// Gets the n parent(s) of the specified member.
		/// </summary>
		/// <param name="member">The base member.</param>
		/// <param name="distance">The offset parent to retrieve. For instance, 0 returns the member itself, 1 returns its immediate parent, 3 returns the grandparent's parent.</param>
		/// <returns>The member of the offset distance.</returns>
		public MDXMember GetAncestor(MDXMember member, int distance)
		{
			if (distance == 0)
				return member;

			MDXMemberCollection ascendants = GetAscendants(member);

			// The ascendants start with the member itself at position 0.
			if (distance >= ascendants.Count)
				return null;

			return ascendants[distance];
		}

		/// <summary>
		/// Gets the MDXMember at the specified level in the member's ascendant collection.
		/// </summary>
		/// <param name="member">The base member.</param>
		/// <param name="level">The offset parent to retrieve.</param>
		/// <returns>The member at the specified level.</returns>
		public MDXMember GetAncestor(MDXMember member, MDXLevel level)
		{
			// Levels are compared by reference. This works because levels come from the shared
			// generated collections built in GetHierarchyInformation.
			bool sameLevel = (member.ParentLevel == level);
			if (sameLevel)
				return member;

			MDXMemberCollection ascendants = GetAscendants(member);
			foreach (MDXMember ascendant in ascendants)
				if (ascendant.ParentLevel == level)
					return ascendant;

			return null;
		}
		#endregion

		#region GetAscendants
		/// <summary>
		/// Gets the members before, including, and after the specified member on all the ascendant paths.
		/// </summary>
		/// <param name="member">The parent member.</param>
		/// <returns>A collection of all ascendants.</returns>
		public MDXMemberCollection GetAscendants(MDXMember member)
		{
			if (member == null)
				throw new ArgumentNullException("member");

            RetrieveMemberInfo(member); //Bug 71220

			MDXMemberCollection members = new MDXMemberCollection();
			members.Add(member);

			// The walk stops at an empty parent uniquename. Each parent is filled before use, so
			// every step costs a server call unless the parent is already complete.
			while (member.Parent != null && !string.IsNullOrEmpty(member.Parent.UniqueName))
			{
				RetrieveMemberInfo(member.Parent);
				members.Add(member.Parent);
				member = member.Parent;
			}

			return members;
		}
		#endregion

		#region GetDescendants
		/// <summary>
		/// Gets a collection of all the descendants (children or their parents) nested below the specified member.
		/// </summary>
		/// <param name="member">The member nested over the desired descendants.</param>
		/// <param name="distance">The distance of descendant generations from the parent. For example, passing in 0 for
		/// collectionType indicates it should only return the member specified in the two member combination. Any number above
		/// one, gives the generation that far removed from the specified member.</param>
		/// <param name="flag">Controls how descendants will be returned.</param>
		/// <returns>The collection of descendants.</returns>
		public MDXMemberCollection GetDescendants(MDXMember member, int distance, DescendantsFlags flag, SelectionType selectionType)
		{
			if (member == null || string.IsNullOrEmpty(member.UniqueName))
				throw new ArgumentNullException("member", "member parameter cannot be empty.");

			// A negative distance, which the level overload produces when the level is above the
			// member, returns an empty list rather than failing.
			if (distance < 0)
				return new MDXMemberCollection(); // Empty list.

			RetrieveMemberInfo(member);
			int startLevel = member.LevelDepth;

			int minLevelToInclude = -1;
			int maxLevelToInclude = int.MaxValue;
			bool includeLeaves = false;
			bool includeParent = false;
			string EQLCall = string.Empty;

			// The SELF_BEFORE_AFTER has to get the maximum descendants available, since we don't know
			// if a "before" will be found.
			switch (flag)
			{
				// Each flag and distance pair selects an EQL member function plus optional
				// generation bounds. The bounds are applied after the query in
				// CreateMemberCollectionFromDataset. Example: a member at depth 2 with SELF and
				// distance 3 queries Descendants and keeps only generation 5.
				case DescendantsFlags.SELF:
					// Means just return the passed in member.
					if (distance == 0)
						EQLCall = "Self";
					else if (distance == 1)
						EQLCall = "ChildrenWithAdoption";
						// Note:  If you ever change this to Children, make sure the CBR calls with child counts all
						// use ChildrenWithAdoption
					else
					{
						EQLCall = "Descendants";
						minLevelToInclude = startLevel + distance;
						maxLevelToInclude = startLevel + distance;
					}
					break;
				case DescendantsFlags.AFTER:
					EQLCall = "Descendants";
					// AFTER keeps generations strictly below the target distance. With depth 2 and
					// distance 3, only generation 6 and deeper are kept.
					if (distance > 0)
						minLevelToInclude = startLevel + distance + 1;
					break;
				case DescendantsFlags.BEFORE:
					EQLCall = "DescendantsInclusive";
					// BEFORE keeps the member and generations above the target. With depth 2 and
					// distance 3, the maximum is generation 4.
					maxLevelToInclude = startLevel + distance - 1;
					break;
				case DescendantsFlags.SELF_AND_AFTER:
					if (distance == 0)
						EQLCall = "DescendantsInclusive";
					else
					{
						EQLCall = "Descendants";
						minLevelToInclude = startLevel + distance;
					}
					break;
				case DescendantsFlags.SELF_AND_BEFORE:
					if (distance == 0)
						EQLCall = "Self";
					else if (distance == 1)
					{
						EQLCall = "ChildrenWithAdoption";		// See comment above on ChildrenWithAdoption.
						// ChildrenWithAdoption returns only the children, so the member itself is
						// put first afterwards to include self.
						includeParent = true;
					}
					else
					{
						EQLCall = "DescendantsInclusive";
						maxLevelToInclude = startLevel + distance;
					}
					break;
				case DescendantsFlags.LEAVES:
					// A very large distance is taken to mean all leaves, so the Leafs function is
					// used rather than a bounded descendants walk.
					if (distance > 500000)
					{
						EQLCall = "Leafs";
						maxLevelToInclude = startLevel + distance;
					}
					else if (distance == 0)
						EQLCall = "Self";
					else if (distance == 1)
						EQLCall = "ChildrenWithAdoption";
					else
					{
						EQLCall = "Descendants";
						minLevelToInclude = startLevel + distance; 
						maxLevelToInclude = startLevel + distance; 
						includeLeaves = true;
					}
					break;
				case DescendantsFlags.SELF_BEFORE_AFTER:
					EQLCall = "DescendantsInclusive";
					break;
				default:
					throw new ArgumentException("Flag parameter is not recognized.", "flag");
			}

			// OLAP Studio uses Uniquename order instead of hierarchy order, so we can't use that.
			string queryText = string.Format("Select Dimension, Hierarchy, UniqueName, Name, Parent, Generation, Description, Text, HasDescendants, Level from Members, [[ {0} ]].{1}",
				member.UniqueName, EQLCall);

			DataSet members = GetDataset(queryText, _viewName);
			MDXMemberCollection collectionToReturn = CreateMemberCollectionFromDataset(members, minLevelToInclude, maxLevelToInclude, includeLeaves);

			// Add the parent to the list.
			if (includeParent)
				collectionToReturn.Insert(0, member);
			

			// Trim the results if necessary.
			if (selectionType == SelectionType.First && collectionToReturn.Count > 1)
			{
				MDXMemberCollection subset = new MDXMemberCollection();
				subset.Add(collectionToReturn[0]);
				collectionToReturn = subset;
			}
			else if (selectionType == SelectionType.Last && collectionToReturn.Count > 1)
			{
				MDXMemberCollection subset = new MDXMemberCollection();
				subset.Add(collectionToReturn[collectionToReturn.Count - 1]);
				collectionToReturn = subset;
			}

			return collectionToReturn;
		}

		/// <summary>
		/// Gets the descendants of a member at the specified level.
		/// </summary>
		/// <param name="member">The member for which you want to get the descendants.</param>
		/// <param name="level">The level that you want to get the descendants for.</param>
		/// <param name="flag">Controls how descendants will be returned.</param>
		/// <param name="selectionType">Include all, first, last.</param>
		/// <returns>A collection of members based on the passed in paramenters.</returns>
		public MDXMemberCollection GetDescendants(MDXMember member, MDXLevel level, DescendantsFlags flag, SelectionType selectionType)
		{
			if (member == null)
				throw new ArgumentNullException("member");

			if (level == null)
				throw new ArgumentNullException("level");

			RetrieveMemberInfo(member);

			// The distance is the target level number minus the member's depth. Both are
			// zero-based, so a member at depth 1 and level 3 gives distance 2.
			int distance = level.LevelNumber - member.LevelDepth;

			return GetDescendants(member, distance, flag, selectionType);
		}
		#endregion

		/// <summary>
		/// Gets the member generation.  This emulates the XMLA generation property which is different from the
		/// decision's member level property.
		/// </summary>
		/// <remarks>Use this to get the generation.</remarks>
		/// <param name="member">The member for which you want the generation query.</param>
		/// <returns>The generation.</returns>
		public int GetGeneration(MDXMember member)
		{
			if (member == null)
				throw new ArgumentNullException("member");

			ConnectToView();

			string[] uniquenames = new string[1];
			uniquenames[0] = member.UniqueName;

			string fieldlist = "Level";

			DataSet members = _dwServerWrapper.GetMembersDataset(
				uniquenames,
				fieldlist);

			if (members == null || members.Tables.Count == 0)
				throw new InvalidOperationException("DWeb returned a missing or empty dataset for GetMembersDataSet.");

			DataTable membersTable = members.Tables[0];
			if (membersTable == null || membersTable.Rows.Count == 0)
				throw new InvalidOperationException("DWeb returned now member rows for GetMembersDataSet.");

			// The server's Level column is returned here, not the Generation used elsewhere as the
			// depth.
			int generation = Convert.ToInt32(membersTable.Rows[0]["Level"]);

			return generation; 
		}


		#region PeriodsToDate
		/// <summary>
		/// Returns a collection of members with distinct sub-members of its ancestor at a specified level,
		/// up to and including the specified member. If you omit member, function uses ancestor's current member.
		/// </summary>
		/// <param name="level">Level of sibling members to start the range.</param>
		/// <param name="member">Specific member of the range.</param>
		/// <returns>Collection of members.</returns>
		public MDXMemberCollection PeriodsToDate(MDXLevel level, MDXMember member)
		{
			if (level == null)
				throw new ArgumentException("Level can not be null.");

			if (member == null)
				throw new ArgumentException("Member can not be null.");

			MDXMemberCollection allMembers = new MDXMemberCollection();

			// Find the distance between the two members (to find the ancestor).
            RetrieveMemberInfo(member); //Bug 71220

			// The ancestor is the number of generations between the member and the target level.
			// The descendants at that same distance from the ancestor are the members at the
			// member's level under it. Example: member depth 3, level 1 gives distance 2.
			int ancestorDistance = member.LevelDepth - level.LevelNumber;
			if (ancestorDistance < 0)
				throw new ArgumentException("Level can not be lower than Member.");

			// Find the ancestor of the member.
			MDXMember ancestor = GetAncestor(member, ancestorDistance);
			if (ancestor == null)
				return allMembers;

			// Get all the members from the beginning until the passed in member.
			MDXMemberCollection siblings = GetDescendants(ancestor, ancestorDistance, DescendantsFlags.SELF, SelectionType.All);
			if (!siblings.Contains(member.UniqueName))
				return siblings;

			// Find the member location so we can start removing at the proper place.
			int removeAt =	siblings.IndexOf(member.UniqueName);


			// Everything after the member is removed, so the result ends with the member. If the
			// member is not among the siblings, the full sibling list is returned instead.
			for (int i = siblings.Count - 1; i > removeAt; i--)
				siblings.RemoveAt(i);

			return siblings;
		}
		#endregion
		
		//NOTE: The member returned from the next three functions has unfilled members.  If you need full filling, then 
		// you must call OLAPWorker.RetrieveMemberInfo.

		#region GetMembersAtSameLevel

		/// <summary>
		/// Performs a movement shifting.  If distance is negative, it shifts to the left, if it is 
		/// non-negative, it shifts to the right.
		/// </summary>
		/// <param name="distance">The movement distance.  See remarks for more details.</param>
		/// <param name="member">The member or hierarchy to use for the query.</param>
		/// <param name="selectionType">Controls how the collection is returned.</param>
		/// <returns>The movement collection.</returns>
		public MDXMemberCollection GetMembersAtSameLevel(int distance, MDXMember member, SelectionType selectionType)
		{
			if (member == null)
				throw new ArgumentException("EQL requires a member parameter for GetMembersAtSameLevel.");

			if (selectionType != SelectionType.All && selectionType != SelectionType.First)
				throw new ArgumentException("Only selection types all and first work for GetMembersAtSameLevel");

			MDXMemberCollection resultsSet = new MDXMemberCollection();
            RetrieveMemberInfo(member); //Bug 71220

			// No need to go any further.  Just return the member we were passed.
			if (distance == 0)
			{
				resultsSet.Add(member);
				return resultsSet;
			}

			// The member's level order, as returned by the server, defines left and right.
			MDXMemberCollection allLevelMembers = GetAllHierarchyMembers(member.ParentLevel);
			int memberPosition = allLevelMembers.IndexOf(member.UniqueName);
			if (selectionType == SelectionType.First)
			{
				// For First, only the single member at the shifted position is returned. Positions
				// before 0 and anything past the end give an empty result.
				int shiftedPosition = memberPosition + distance;
				if (shiftedPosition >= 0 && shiftedPosition < allLevelMembers.Count)
					resultsSet.Add(allLevelMembers[shiftedPosition]);
			}
			else if (selectionType == SelectionType.All)
			{
				int startingPosition = memberPosition;
				int lastPosition = memberPosition;

				// If the movement is to the left, calculate where to stop.
				if (distance < 0)
				{
					// For All, the range runs from the member to the shifted position in either
					// direction and is clamped to the level bounds. For example, position 1 with
					// distance -3 gives positions 0 to 1.
					startingPosition += distance;
					if (startingPosition < 0)
						startingPosition = 0;
				}
				else
				{
					lastPosition += distance;
					if (lastPosition >= allLevelMembers.Count)
						lastPosition = allLevelMembers.Count - 1;
				}

				for (int i = startingPosition; i <= lastPosition; i++)
					resultsSet.Add(allLevelMembers[i]);
			}

			return resultsSet;
		}
		#endregion

		#region GetRange
		/// <summary>
		/// Gets a range of members starting at the member specified in the first parameter, all the way the
		/// the member specified in the second parameter.  The members are at the same level.
		/// </summary>
		/// <param name="member1">The first member.</param>
		/// <param name="member2">The second member.</param>
		/// <returns>The collection of members starting at the first member and going to the second member.</returns>
		public MDXMemberCollection GetRange(MDXMember member1, MDXMember member2)
		{
			if (member1 == null)
				throw new ArgumentNullException("member1");

			if (member2 == null)
				throw new ArgumentNullException("member2");

			MDXMemberCollection resultsSet = new MDXMemberCollection();

			// If the members are the same, we don't need to do any calculations.
			if (string.Compare(member1.UniqueName, member2.UniqueName, true) == 0)
			{
				resultsSet.Add(member1);
				return resultsSet;
			}

            RetrieveMemberInfo(member1); //Bug 71220
			RetrieveMemberInfo(member2);

			// Get all the level members.
			MDXMemberCollection allLevelMembers = GetAllHierarchyMembers(member1.ParentLevel);

			// Both members are looked up in member1's level. A member from another level makes the
			// method throw.
			int firstMemberPosition = allLevelMembers.IndexOf(member1.UniqueName);
			int secondMemberPosition = allLevelMembers.IndexOf(member2.UniqueName);
			if (firstMemberPosition < 0 || secondMemberPosition < 0)
				throw new ArgumentException("The two members were not found in the same level.");

			int startingPosition = firstMemberPosition;
			int lastPosition = secondMemberPosition;

			// If the targetPosition is to the left, we move the new start and stop position.
			if (lastPosition < startingPosition)
			{
				startingPosition = secondMemberPosition;
				lastPosition = firstMemberPosition;
			}


			for (int i = startingPosition; i <= lastPosition; i++)
				resultsSet.Add(allLevelMembers[i]);

			return resultsSet;
		}
        #endregion
        #region Hierarchize
        /// <summary>
        /// Hierarchizes the passed in set based upon the members that should be pre or post.
        /// </summary>
        /// <param name="set">The set to hierarchize.</param>
        /// <param name="post">If true, then the post member order is used, otherwise the 'pre' member order is used.</param>
        public void Hierarchize(MDXSet set, bool post)
        {
            // An empty set or a single tuple is already in order, so no server call is made.
            if (set == null || set.Tuples.Count < 2) return;
            // Get the member ordering for all the hierarchies based on the members that actually use the
            // hierarchy.
            ConnectToView();

            DataTable[] tables = new DataTable[set.Hierarchies.Count];
            string orderFields = "Uniquename, Generation, Parent";
            for (int i = 0; i < set.Hierarchies.Count; i++)
            {
                // Find the uniquenames in this hierarchy.
                Dictionary<string, bool> uniquenamesInHierarchy = new Dictionary<string, bool>();
                // Each member is recorded once per hierarchy, so the server is asked only about
                // the distinct uniquenames that appear in the set. This assumes every tuple holds
                // one member per hierarchy, in the same position order as set.Hierarchies.
                for (int j = 0; j < set.Tuples.Count; j++)
                    uniquenamesInHierarchy[set.Tuples[j].Members[i].UniqueName] = true;

                string[] uniques = new string[uniquenamesInHierarchy.Count];
                uniquenamesInHierarchy.Keys.CopyTo(uniques, 0);

                // Get the ordering for just those members.
                DataSet ordering = _dwServerWrapper.GetMembersDatasetWithOrder(uniques, orderFields);
                // Change pre ordering into post ordering just within the set values.
                if (post)
                {
                    // The conversion rewrites the "Order" values in place on the returned table,
                    // and tables[i] is read below. It must therefore run before the ordinal map is
                    // built.
                    ConvertMemberOrderToPost(ordering.Tables[0]);
                }

                tables[i] = ordering.Tables[0];
            }

            // Convert each member's order on each axis into an ordinal position.
            // We are going to decode a number that looks like:
            // XXX YYY Z where XXX is the value for axis three, YYY is the value for axis two, and Z is the value for axis one.
            // Get the decoding method, based on the number of higher order axes.
            Dictionary<string, int>[] ordinalMap = new Dictionary<string, int>[set.Hierarchies.Count];
            int levelMultiplier = 1;
            // The encoding is mixed-radix, with the last hierarchy as the lowest digit. With two
            // hierarchies of 3 and 4 distinct members, the last hierarchy gets ordinals 0..3 with
            // multiplier 1. The first gets 0, 4, 8 with multiplier 4. A tuple at positions (2, 1)
            // therefore decodes to 8 + 1 = 9. Sorting on that integer orders the tuples by the
            // first hierarchy, then by the next.
            for (int i = set.Hierarchies.Count - 1; i >= 0; i--)
            {
                ordinalMap[i] = new Dictionary<string, int>();
                DataView hierOrderView = new DataView(tables[i]);
                // The DataView is sorted on the "Order" column. This column is either returned by
                // GetMembersDatasetWithOrder or rewritten in post order by
                // ConvertMemberOrderToPost, so ordinals follow server order and not set order.
                hierOrderView.Sort = "Order";
                for (int j = 0; j < hierOrderView.Count; j++)
                    ordinalMap[i].Add(hierOrderView[j]["Uniquename"].ToString(), j * levelMultiplier);

                // Update the level multiplier for the next runthrough.
                levelMultiplier *= hierOrderView.Count;
            }

            // Create the ordinal position lists.
            // Using ints for the keys is *much* faster than using strings.
            SortedDictionary<int, List<MDXTuple>> tuplesByPos = new SortedDictionary<int, List<MDXTuple>>();

            // Tuples with equal keys share a list and keep their original relative order.
            // Duplicates are therefore kept and not dropped.
            for (int i = 0; i < set.Tuples.Count; i++)
            {
                // Find the decoded value.  Note since the decoded value is a sum of every axis' value,
                // it shouldn't be possible to collide unless all ordinal positions are the same
                // (i.e. based on the cell location all axes have the same tuple total).
                int decodedValue = 0;
                for (int j = 0; j < set.Hierarchies.Count; j++)
                    decodedValue += ordinalMap[j][set.Tuples[i].Members[j].UniqueName];

                if (tuplesByPos.ContainsKey(decodedValue))
                    tuplesByPos[decodedValue].Add(set.Tuples[i]);
                else
                {
                    List<MDXTuple> lowerOrderTuples = new List<MDXTuple>();
                    lowerOrderTuples.Add(set.Tuples[i]);
                    tuplesByPos.Add(decodedValue, lowerOrderTuples);
                }
            }

            // Put the tuples back in the set.
            set.Tuples.Clear();
            foreach (KeyValuePair<int, List<MDXTuple>> currentList in tuplesByPos)
            {
                foreach (MDXTuple tuple in currentList.Value)
                {
                    set.Tuples.Add(tuple);
                }
            }
        }
        #endregion
        #region FormatUniquenameForClient
        /// <summary>
        /// Converts a single element uniquename into the MDX bracketed notation.  If the passed in uniquename 
        /// is identical with or without modification, then the identical uniquename is returned.
        /// </summary>
        /// <param name="uniquename"></param>
        /// <returns></returns>
        public string FormatUniquenameForClient(string uniquename)
        {
            if (string.IsNullOrEmpty(uniquename))
                return uniquename;

            // Text already in brackets is returned unchanged, so calling this twice does not
            // double the brackets.
            if (uniquename[0] == '[' && uniquename[uniquename.Length - 1] == ']')
                return uniquename;

            return string.Format("[{0}]", uniquename);
        }
        #endregion
        #region GetCellValues
        /// <summary>
        /// The method retrieves the cell values described by the cells in the cell collection.
        /// Every MDXCell in the colletion should have the same number of dimensions, and every dimension in every cell should be
        /// non-null and described.  The return value is ordered by the index of the MDXCellCollection, so cell collection index
        /// 0 is return value index 0, and so on.
        /// </summary>
        /// <param name="cellCollection">The cells for which to retrieve values.</param>
        /// <param name="cubeName">The FQN of the cube to query.</param>
        /// <returns>The values.</returns>
        public object[] GetCellValues(MDXCellCollection cellCollection, string cubeName)
        {
            if (cellCollection == null)
                throw new ArgumentNullException("cellCollection");

            if (cellCollection.Count == 0)
                throw new ArgumentOutOfRangeException("cellCollection", "There must be at least one cell in the cell collection");

            int cellCount = cellCollection.Count;
            int cellDimCount = cellCollection[0].DimensionCount;

            // Send the request to the server and get the datatable.
            int[] dimMemberCounts;
            // dimMemberCounts has one entry per dimension of the first cell, in cell order. The
            // loops below index it by that same position.
            string request = GenerateDataRequest(cubeName, cellCollection, out dimMemberCounts);
            string responseString = (string)SendNativeRequest(request);
            DataTable responseTable = ParseEQLDataResponseToDatatable(responseString);

            object[] returnValue = new object[cellCount];

            // Figure out the value multiplier for the cell count.
            // If the multiplier is 1, than skip the lookup in the collection because we know the
            // order is the same.
            int valueMultiplier = 1;
            int i = 0;
            // The multiplier is the product of the distinct member counts per cell dimension. For
            // example, 3 months × 2 products × 1 scenario = 6 cells in the response.
            for (i = 0; i < cellDimCount; i++)
                valueMultiplier *= dimMemberCounts[i];

            NumberFormatInfo numFormatInfo = CultureInfo.InvariantCulture.NumberFormat;

            // A multiplier of 1 means every dimension has exactly one distinct member, so the
            // whole request maps to a single cell. Every requested cell then gets the value from
            // the first response row.
            if (valueMultiplier == 1)
            {
                // Make sure the table has something in it.
                if (responseTable.Rows.Count > 0)
                {
                    // We need to multiply out all the values, because they may map to the same cell.
                    for (int j = 0; j < cellCount; j++)
                    {
                        // Values are parsed with invariant culture, so a server decimal such as
                        // "1,234.5" reads the same on any machine locale.
                        returnValue[j] = Decimal.Parse(responseTable.Rows[0]["CellValue"].ToString(),
                            NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                            numFormatInfo);
                    }
                }
                else
                {
                    for (int j = 0; j < cellCount; j++)
                        returnValue[j] = null;
                }

                return returnValue;
            }

            // Create a search expression based on the response table data.
            DataView responseView = new DataView(responseTable);
            StringBuilder dimLevelBuilder = new StringBuilder();

            int searchDimCount = 0;
            // Only dimensions with more than one distinct member become sort and search columns.
            // Single-member dimensions are the same in every response row, so they cannot tell
            // rows apart.
            for (i = 0; i < cellDimCount; i++)
            {
                if (dimMemberCounts[i] > 1)
                {
                    if (dimLevelBuilder.Length > 0)
                        dimLevelBuilder.Append(",");

                    dimLevelBuilder.Append("[");
                    dimLevelBuilder.Append(cellCollection[0][i].ParentLevel.ParentHierarchy.ParentDimension.UniqueName);
                    dimLevelBuilder.Append("]");
                    searchDimCount++;
                }
            }

            // The sort columns use the dimension uniquenames in brackets. This relies on the
            // parsed response naming its columns after the dimension uniquenames, as the DIMENSION
            // lines in the request do.
            responseView.Sort = dimLevelBuilder.ToString();

            // Figure out our search order (the non-repeated dimensions).
            object[] searchKeys = new object[searchDimCount];

            for (int j = 0; j < cellCount; j++)
            {
                // Get the search keys.
                int currentKey = 0;
                // The keys are collected in the same dimension order as the sort string.
                // DataView.Find matches keys by position, so the two loops must skip the same
                // dimensions.
                for (i = 0; i < cellDimCount; i++)
                {
                    if (dimMemberCounts[i] > 1)
                    {
                        searchKeys[currentKey] = cellCollection[j][i].UniqueName;
                        currentKey++;
                    }
                }

                // Find the row corresponding to the searchKeys.
                int foundRow = -1;
                // A cell that the server left out of the response is reported as null rather than
                // zero.
                foundRow = responseView.Find(searchKeys);
                if (foundRow >= 0)
                {
                    returnValue[j] = Decimal.Parse(responseView[foundRow]["CellValue"].ToString(),
                        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                        numFormatInfo);
                }
                else
                {
                    returnValue[j] = null;
                }
            }
            responseView.Dispose();

            return returnValue;
        }
        #endregion
        #region GetAttributesForDimension
        /// <summary>
        /// Gets all the attribute name/value pairs for descendants of a particular dimension.
        /// </summary>
        /// <param name="dim">The dimension.</param>
        /// <returns>The array of name/value pairs.</returns>
        public DataTable GetAttributesForDimension(MDXDimension dim)
        {
            // Check to see if we've loaded this dimension before.
            if (_cachedAttributes.ContainsKey(dim.UniqueName))
                return _cachedAttributes[dim.UniqueName];

            // Otherwise, go get the dimension attributes from Decision.
            string query = "SELECT AttributeName, AttributeValue, Uniquename FROM Attributes, [[ " + dim.UniqueName + " ]].Descendants";
            DataSet results = GetDataset(query);
            if (results != null && results.Tables != null && results.Tables.Count > 0)
                _cachedAttributes[dim.UniqueName] = results.Tables[0];
            else
                _cachedAttributes[dim.UniqueName] = null;

            // A failed attribute query caches null, so the query is not repeated for that
            // dimension.
            return _cachedAttributes[dim.UniqueName];
        }
        #endregion
        #region FillProperties
        /// <summary>
        /// Fills the properties for a single dimension, hierarchy, or level.
        /// </summary>
        /// <param name="obj">The object to fill.</param>
        public void FillProperties(object obj)
        {
            MDXDimensionCollection dims = obj as MDXDimensionCollection;
            if (dims != null)
            {
                foreach (MDXDimension dim in dims)
                    FillPropertiesForSingleObject(dim);
            }
            else // Single object.
                FillPropertiesForSingleObject(obj);
        }
        #endregion
        #region GetAccountPropertyObject
        /// <summary>
        /// Gets a property object from the property uniquename.
        /// </summary>
        /// <param name="uniqueName">The property uniquename for which to lookup the object.</param>
        /// <returns>An instance of MDXProperty that corresponds to the passed in uniquename.</returns>
        public MDXProperty GetPropertyObject(string uniqueName)
        {
            if (string.IsNullOrEmpty(uniqueName))
                throw new ArgumentNullException("uniqueName");

            // One pair of outer brackets is removed, then the text is split at the first '.' into
            // dimension and property name. With no '.', only Name is set.
            if (uniqueName[0] == '[' && uniqueName[uniqueName.Length - 1] == ']')
                uniqueName = uniqueName.Substring(1, uniqueName.Length - 2);

            MDXProperty element = new MDXProperty();

            // The unique name for EQL properties is Account.Property
            int dot = uniqueName.IndexOf(".");

            if (dot < 0)
            {
                element.Name = uniqueName;
                return element;
            }

            element.UniqueName = uniqueName;
            element.Dimension = uniqueName.Substring(0, dot);
            element.Name = uniqueName.Substring(dot + 1);

            return element;
        }
        #endregion
        #region TestConnectionWithErrors
        /// <summary>
		/// Tests the connection and raises an error if something went wrong.
		/// </summary>
		public void TestConnectionWithErrors()
		{
			ConnectToView();
		}
        #endregion

        #region SendNativeRequest
        /// <summary>
        /// Sends a native request to the back end (Essbase EQL or SQL server MDD dll).
        /// </summary>
        /// <param name="request">The request text.</param>
        /// <returns>The response from the server.</returns>
        public object SendNativeRequest(string request)
        {
            if (!GetDatasourceFields())
                throw new Exception("The datasource fields could not be loaded correctly for [" + _datasource + "].");

            return ExecuteEQLRequest("TCP/IP", _appServer, _port, "EQL", _loglevel, request);
        }
        #endregion

        #region GetDataset
        /// <summary>
        /// Gets a dataset for a single query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <returns>Results of the query.</returns>
        public DataSet GetDataset(string query)
        {
            if (string.IsNullOrEmpty(query))
                throw new ArgumentNullException("query", "The query cannot be null or empty.");
            ConnectToView();
            return _dwServerWrapper.GetDataset(query);
        }

        public DataSet GetDatasetViewIndependent(string query)
        {
            if (string.IsNullOrEmpty(query))
                throw new ArgumentNullException("query", "The query cannot be null or empty.");

            return _dwServerWrapper.GetDatasetViewIndependent(query);
        }
        #endregion
        #region GetLastSchemaUpdateTime
        /// <summary>
        /// Gets last modified time of cube in the workspace. Needed to validate workspace data.
        /// </summary>
        /// <returns>The last modified time.</returns>
        public DateTime GetLastSchemaUpdateTime()
        {
            ConnectToView();
            // ShapeTime is an OLE Automation date value.
            DateTime cubeUpdateTime = DateTime.FromOADate(_dwServerWrapper.ShapeTime);
            return cubeUpdateTime;
        }
        #endregion

        #region Private Methods

        #region General Methods
        #region GetObjectTypeFromUniquename
        /// <summary>
        /// Looks at the uniquename to determine if it is a member/level/hierarchy/dimension.
        /// </summary>
        /// <param name="uniquename">The Decision uniquename.</param>
        /// <returns>The type of the object encoded in the uniquename.</returns>
        private UniqueNameObjectType GetObjectTypeFromUniquename(string uniquename)
        {
            if (string.IsNullOrEmpty(uniquename))
                throw new ArgumentNullException("uniqueName");

            // If this is Essbase, look for the nested format.
            if (UsesEQLUniquenames)
            {
                // Make sure this is the nested format.
                if (!uniquename.StartsWith(UniquenameSeparator))
                    return UniqueNameObjectType.Unknown;
                int nameOffset = UniquenameSeparator.Length;

                // This should be the dimension/primary generation.
                int primaryGenPos = uniquename.IndexOf(UniquenameSeparator, nameOffset);
                if (primaryGenPos < 0)
                    return UniqueNameObjectType.Dimension;

                // This should be the hierarchy/secondary generation.
                int secondaryGenPos = uniquename.IndexOf(UniquenameSeparator, primaryGenPos + nameOffset);
                if (secondaryGenPos < 0)
                    return UniqueNameObjectType.Hierarchy;

                // This should be the level name/subsequent gens.
                int levelNamePos = uniquename.IndexOf(UniquenameSeparator, secondaryGenPos + nameOffset);
                // The check is for a position greater than zero. A separator found after the
                // second one means four or more tokens, so this is a member.
                if (levelNamePos > 0)
                    return UniqueNameObjectType.Member;

                // If this isn't a level number nest, then it is an member.
                if (uniquename.Substring(secondaryGenPos + nameOffset).StartsWith("Level", StringComparison.OrdinalIgnoreCase))
                    return UniqueNameObjectType.Level;

                // Assume member otherwise.  We might consider taking brackets into account.
                return UniqueNameObjectType.Member;
            }

            // Else look for the dotted notation like: [Product].[Product Model].[Level 00]
            // The max Decision resolution from this uniquename is down to the levels.
            int dimEnd = uniquename.IndexOf(UniquenameSeparator);
            if (dimEnd < 0)
                return UniqueNameObjectType.Dimension;

            int hierachyEnd = uniquename.IndexOf(UniquenameSeparator, dimEnd + 1);
            if (hierachyEnd < 0)
                return UniqueNameObjectType.Hierarchy;

            // Else look for *the word* level in the uniquename.
            if (uniquename.Contains("Level"))
                return UniqueNameObjectType.Level;

            // I guess just fake it since we don't know what sort of a call uses the extended uniquename.
            return UniqueNameObjectType.Member;
        }
        #endregion
        #region GetHierarchyInformation
        /// <summary>
        /// Gets all the hierarchies in all the cubes.
        /// </summary>
        private MDXHierarchyCollection GetHierarchyInformation()
        {
            // Dimensions and hierarchies are loaded once per requester and then kept. Later calls
            // see no schema changes until a new instance is created.
            if (_cachedHierarchies != null)
                return _cachedHierarchies;

            _cachedHierarchies = new MDXHierarchyCollection();
            _cachedDimensions = new MDXDimensionCollection();

            // Get a list of dimensions.
            string query = "Select Category, Description, Name, OffGridMember, Text, UniqueName from Dimensions";
            DataTable infoTable = GetDataset(query, _viewName).Tables[0];

            // Get a list of hierarchies;
            query = "Select Active, Description, Dimension, Name, Text, UniqueName, Levels from Hierarchies";
            DataTable hierInfoTable = GetDataset(query, _viewName).Tables[0];

            // Build strongly-typed hierarchies and dimensions.
            for (int i = 0; i < infoTable.Rows.Count; i++)
            {
                DataRow currentDim = infoTable.Rows[i];
                MDXDimension dim = new MDXDimension();
                dim.Index = i;
                dim.UniqueName = currentDim["UniqueName"].ToString();
                // I don't know why Decision Studio does this, but we have to do the same to the dimension display.
                dim.Description = currentDim["Description"].ToString();
                dim.DimensionType = ConvertCategoryToType(Convert.ToInt32(currentDim["Category"]));
                // AW has Measure's type as Category 0.
                if (dim.UniqueName == "9")
                    dim.DimensionType = MDXDimension.DimensionTypeEnum.Measure;

                dim.Name = currentDim["Name"].ToString();
                if (_captionSource == CaptionSourceEnum.UseViewSetting)
                    dim.Caption = currentDim["Text"].ToString();
                else if (_captionSource == CaptionSourceEnum.Name)
                    dim.Caption = dim.Name;
                else if (!string.IsNullOrEmpty(dim.Description))
                    dim.Caption = dim.Description;
                else
                    dim.Caption = dim.Name;
                dim.ParentCube = _databaseName;
                dim.Properties = null;
                dim.Hierarchies = new MDXHierarchyCollection();
                _cachedDimensions.Add(dim);

                // Now find the hierarchies in this dimension.
                for (int j = 0; j < hierInfoTable.Rows.Count; j++)
                {
                    DataRow hierData = hierInfoTable.Rows[j];

                    // Hierarchies are matched to dimensions by exact, case-sensitive uniquename. A
                    // hierarchy whose dimension is not listed is never added.
                    if (hierData["Dimension"].ToString() == dim.UniqueName)
                    {
                        MDXHierarchy hierarchy = new MDXHierarchy();
                        hierarchy.UniqueName = hierData["UniqueName"].ToString();
                        // Only an active hierarchy takes the dimension's off-grid member as its
                        // default. Others get one on demand in GetDefaultMember.
                        if (Convert.ToBoolean(hierData["Active"]))
                            hierarchy.DefaultMember = currentDim["OffGridMember"].ToString();

                        hierarchy.Description = hierData["Description"].ToString();
                        // Levels are generated as placeholders named "Level 01".. from the
                        // server's level count, not read from the server.
                        hierarchy.Levels = GenerateLevelsCollection(hierarchy, Convert.ToInt32(hierData["Levels"]));
                        hierarchy.Name = hierData["Name"].ToString();
                        if (_captionSource == CaptionSourceEnum.UseViewSetting)
                            hierarchy.Caption = hierData["Text"].ToString();
                        else if (_captionSource == CaptionSourceEnum.Name)
                            hierarchy.Caption = hierarchy.Name;
                        else if (!string.IsNullOrEmpty(hierarchy.Description))
                            hierarchy.Caption = hierarchy.Description;
                        else
                            hierarchy.Caption = hierarchy.Name;
                        hierarchy.ParentDimension = dim;

                        dim.Hierarchies.Add(hierarchy);
                        _cachedHierarchies.Add(hierarchy);
                    }
                }
            }

            return _cachedHierarchies;
        }
		#endregion
		#region GenerateLevelsCollection
		/// <summary>
		/// Generates a collection of levels with dummy information.
		/// </summary>
		/// <param name="parentHierarchy">The hierarchy to which the levels belong.</param>
		/// <param name="numberOfLevels">The number of levels to create.</param>
		/// <returns>Collection of MDXLevel objects.</returns>
		private MDXLevelCollection GenerateLevelsCollection(MDXHierarchy parentHierarchy, int numberOfLevels)
		{
			MDXLevelCollection levels = new MDXLevelCollection();

			for (int i = 0; i < numberOfLevels; i++)
				levels.Add(CreateLevelObject(parentHierarchy, i, null));

			return levels;
		}
		#endregion
		#region FillPropertiesForSingleObject
		/// <summary>
		/// Fills the properties for a single dimension, hierarchy, or level.
		/// </summary>
		/// <param name="obj">The object to fill.</param>
		private void FillPropertiesForSingleObject(object obj)
		{
			if (obj is MDXDimension || obj is MDXHierarchy || obj is MDXLevel)
			{
				// Don't reload properties already in the dimension or hierarchy, since they are shared.
				if (obj.GetType().GetProperty("Properties").GetValue(obj, null) != null)
					return;

				// Get a lightweight call to the dimension.
				MDXDimension dim = null;
				if (obj is MDXDimension)
					dim = obj as MDXDimension;
				else if (obj is MDXHierarchy)
					dim = (obj as MDXHierarchy).ParentDimension;
				else
					dim = (obj as MDXLevel).ParentHierarchy.ParentDimension;

				DataTable dimAttributes = GetAttributesForDimension(dim);
				MDXPropertyCollection props = new MDXPropertyCollection();

				// AS 2005 Cubes can have multiple Attributes from different Dimension Attribute Tables. This needs to be 
				// regarded when returning "GetAttribute" call for AS 2005 cube requests. 
				if (dimAttributes != null && dimAttributes.Rows != null)
				{
					List<string> attributesForHierarchy = new List<string>(); 

					for (int i = 0; i < dimAttributes.Rows.Count; i++)
					{
						string attributeName = dimAttributes.Rows[i]["AttributeName"].ToString();

						if (!attributesForHierarchy.Contains(attributeName))
						{ 
							MDXProperty prop = new MDXProperty();
							prop.Dimension = dim.UniqueName;
							prop.Name = attributeName;
							prop.UniqueName = prop.Dimension + "." + prop.Name;
							props.Add(prop);

							attributesForHierarchy.Add(attributeName);
						}
					}
				}

				// Account dimensions always get an extra Expense property, even though the server
				// does not return one.
				if (dim.DimensionType == MDXDimension.DimensionTypeEnum.Accounts)
				{
					MDXProperty expenseProp = new MDXProperty();
					expenseProp.Dimension = dim.UniqueName;
					expenseProp.Name = "Expense";
					expenseProp.UniqueName = expenseProp.Dimension + "." + expenseProp.Name;
					props.Add(expenseProp);
				}

				// Insert the attributes into the appropriate collection.
				obj.GetType().GetProperty("Properties").SetValue(obj, props, null);
			}
			else if (obj is MDXMember)
			{
				MDXMember member = obj as MDXMember;
				if (member.Properties != null)
					return;
				MDXDimension dim = member.ParentLevel.ParentHierarchy.ParentDimension;
				member.Properties = new MDXPropertyCollection();

				// Work around a bugs in OLAP Web Service v7SP3 and OWDS 6.5.
				// Overwrite the member values in the collection with values for this specific member if they exist.
				DataTable dimAttributes = GetAttributesForDimension(dim);
				// The uniquename is placed inside quotes in a DataTable filter, with single
				// quotes doubled so the expression stays valid.
				DataRow[] attributes = null;
				if (dimAttributes != null)
					attributes = dimAttributes.Select("UniqueName = '" + member.UniqueName.Replace("'", "''") + "'");
				List<string> memberDefaultProperties = new List<string>();
				string accountCategory = string.Empty;
				string naturalSign = string.Empty;
				if (attributes != null && attributes.Length > 0)
				{
					for (int i = 0; i < attributes.Length; i++)
					{
						MDXProperty prop = new MDXProperty();
						prop.Dimension = dim.UniqueName;
						prop.Name = attributes[i]["AttributeName"].ToString();
						prop.Value = attributes[i]["AttributeValue"];
						prop.UniqueName = prop.Dimension + "." + prop.Name;
						member.Properties.Add(prop);

						memberDefaultProperties.Add(prop.Name.ToLower());

						// Fill in the expense flag if necessary.
						if (dim.DimensionType == MDXDimension.DimensionTypeEnum.Accounts)
						{
							if (prop.Name == "AccountCategory")
								accountCategory = prop.Value.ToString();
							else if (prop.Name == "NaturalSign")
								naturalSign = prop.Value.ToString();
						}
					}
				}

				// Make sure each member has a value for every property in the dimension.
				// Decision doesn't return NULL values, instead the properties are just missing.
				if (dim.Properties == null)
					FillProperties(dim);
				foreach (MDXProperty prop in dim.Properties)
				{
					if (!memberDefaultProperties.Contains(prop.Name.ToLower()))
					{
						MDXProperty prop2 = new MDXProperty();
						prop2.Dimension = dim.UniqueName;
						prop2.Name = prop.Name;
						prop2.Value = null;
						prop2.UniqueName = prop2.Dimension + "." + prop2.Name;

						// Custom way to fill in Expense property on account dimensions.
						if (dim.DimensionType == MDXDimension.DimensionTypeEnum.Accounts
							&& prop2.Name == "Expense")
						{
							// Expense is true for Assets or LiabEq with natural sign C, and for
							// Revenues, Expenses or Equities with natural sign D. It is false
							// otherwise.
							if ((accountCategory == "Assets" || accountCategory == "LiabEq") && naturalSign == "C")
								prop2.Value = true;
							else if ((accountCategory == "Revenues" || accountCategory == "Expenses" || accountCategory == "Equities")
								&& naturalSign == "D")
								prop2.Value = true;
							else
								prop2.Value = false;
						}

						member.Properties.Add(prop2);
						memberDefaultProperties.Add(prop2.Name.ToLower());
					}
				}
			}
		}
		#endregion
		#region CreateMemberCollectionFromDataset
		/// <summary>
		/// Converts a decision dataset into a member collection.
		/// </summary>
		/// <remarks>This method is only valid for EQL member queries - the results may not contain every MDXMember
		/// member you would expect, since they optimize the EQL response for speed.</remarks>
		/// <param name="memberSet">The member dataset, which should come from an EQL request.</param>
		/// <param name="minLevelToInclude">The minimum level from which to add members... Only used if includeLeaves == false.</param>
		/// <param name="maxLevelToInclude">The maximum level from which to add members... Only used if includeLeaves == false.</param>
		/// <param name="includeLeaves">If true, include all leaf members, otherwise don't include the leaves.</param>
		/// <returns>Collection of appropriate members.</returns>
		private MDXMemberCollection CreateMemberCollectionFromDataset(DataSet memberSet, int minLevelToInclude, int maxLevelToInclude, bool includeLeaves)
		{
			MDXMemberCollection newCollection = new MDXMemberCollection();

			if (memberSet != null && memberSet.Tables[0] != null)
			{
				DataTable memberTable = memberSet.Tables[0];
				for (int i = 0; i < memberTable.Rows.Count; i++)
				{
					// Rows are kept by Generation within the min/max range. The defaults of -1 and
					// int.MaxValue keep every row.
					int memberLevel = (int)memberTable.Rows[i]["Generation"];
					if (memberLevel >= minLevelToInclude && memberLevel <= maxLevelToInclude)
					{
						MDXMember currentMember = null;
						FillMDXMemberFromDecisionRow(memberTable.Rows[i], ref currentMember);

						newCollection.Add(currentMember);
					}
					else if (includeLeaves)
					{
						// The member's actual level means they are leaf on a particular generation needed i.e. Sub-Category on level 1 has 
						// leaf members 'All of AW_PRODUCTS'.
						int levelNumber = (int)memberTable.Rows[i]["Level"];
						// With includeLeaves set, a row outside the range is still added when its
						// Level column is 0, meaning a leaf.
						if (levelNumber == 0)
						{
							MDXMember currentMember = null;
							FillMDXMemberFromDecisionRow(memberTable.Rows[i], ref currentMember);

							newCollection.Add(currentMember);
						}
					}
				}
			}

			return newCollection;
		}
		#endregion
		#region GetHierarchyUniquenameFromMemberUniquename
		/// <summary>
		/// Calculates the hierarchy unique name from a member unique name based upon the uniquename format
		/// and standard hierarchy naming conventions.
		/// </summary>
		/// <param name="uniqueName">The member unique name.</param>
		/// <returns>The calculated hierarchy uniquename.</returns>
		private string GetHierarchyUniquenameFromMemberUniquename(string uniqueName)
		{
			if (UsesEQLUniquenames)
			{
				// The format is always like [Location].[Geography Hierarchy].[Geography]
				// There's no way to know if the *real* notation is Hierarchy.Operator.Member

				// Always skip dimension token (location in the example).
				int startingPos = uniqueName.IndexOf(UniquenameSeparator, UniquenameSeparator.Length);

				// Find the second seperator (might not exist).
				int secondSepIndex = uniqueName.IndexOf(UniquenameSeparator, startingPos + UniquenameSeparator.Length);

				// If there aren't two uniquenames, then use the whole uniquename as the hierarchy uniquename.
				// This can frequently happen with the NEST() function.
				if (secondSepIndex < 0)
					secondSepIndex = uniqueName.Length;

				string hierarchyUniquename = uniqueName.Substring(0, secondSepIndex);
				return hierarchyUniquename;
			}

			// Otherwise, pull everything to the last '.'
			string hierUniquename = uniqueName.Substring(0, uniqueName.LastIndexOf(UniquenameSeparator));

			// Get everything after the last uniquename seperator.  In other words, we want to strip the level name - the topmost hierarchy doesn't
			// have periods in its uniquename (the [All Time] hierarchy).
			int lastHierarchyTokenPos = hierUniquename.LastIndexOf(UniquenameSeparator);
			// The level suffix is removed first. Anything from a '*' in the last remaining token
			// onward is then cut off. When the name has no separator, LastIndexOf returns -1,
			// which IndexOf with a negative start index would reject.
			int possibleStarPos = hierUniquename.IndexOf('*', lastHierarchyTokenPos);
			if (possibleStarPos >= 0)
				hierUniquename = hierUniquename.Substring(0, possibleStarPos);

			return hierUniquename;
		}
		#endregion
        #region GetLevelNumberFromLevelName
        /// <summary>
		/// Gets a level number based upon the level name: Level 01, Level 12, etc.
		/// </summary>
		/// <param name="levelName">The name of the level.</param>
		/// <returns>The level number or -1 if the levelName does not follow the convention.</returns>
		static private int GetLevelNumberFromLevelName(string levelName)
        {
            if (string.IsNullOrEmpty(levelName))
                throw new ArgumentNullException("levelName");

            int levelNumber = -1;
            // The last two characters give a one-based level number, and the result is zero-based.
            // For example, "Level 04" gives 3. A name that does not end in two digits gives -1,
            // and a name shorter than two characters throws.
            if (int.TryParse(levelName.Substring(levelName.Length - 2), out levelNumber))
                levelNumber--;
            else
                levelNumber = -1;

            return levelNumber;
        }
        #endregion
        #region GetHierarchy
        /// <summary>
		/// Gets a strongly-typed hierarchy from its uniquename.
		/// </summary>
		/// <param name="hierarchyUniquename">The hierarchy uniquename for which to lookup the hierarchy.</param>
		/// <returns>The hierarchy.</returns>
		private MDXHierarchy GetHierarchy(string hierarchyUniquename)
		{
			return GetHierarchy(hierarchyUniquename, true);
		}

		private MDXHierarchy GetHierarchy(string hierarchyUniqueName, bool allowDefault)
		{
		    if (string.IsNullOrEmpty(hierarchyUniqueName))
		        throw new ArgumentNullException("hierarchyUniqueName", "The hierarchy unique name cannot be null or missing.");

            if (TraceFormat.TraceVerbose)
                    TraceFormat.Verbose("Looking up hierarchy " + hierarchyUniqueName, "EQLRequester");

            MDXHierarchyCollection hiers = GetHierarchyInformation();

            MDXHierarchy hierarchy = hiers[hierarchyUniqueName];

            // If we didn't find the hierarchy, try resolving at least once by substituting .-1 for the final level name or
            // stock-level name.
            if (hierarchy == null)
            {
                if (allowDefault)
                {
                    // When the exact name is not found, the last dotted token is replaced with
                    // "-1" and the lookup is tried once more. A name without any '.' would fail in
                    // Substring here.
                    hierarchyUniqueName = hierarchyUniqueName.Substring(0, hierarchyUniqueName.LastIndexOf('.'));
                    hierarchyUniqueName += ".-1";
                    if (TraceFormat.TraceVerbose)
                        TraceFormat.Verbose("Not found.  Looking up hierarchy " + hierarchyUniqueName, "EQLRequester");
                    hierarchy = hiers[hierarchyUniqueName];
                }
            }

            // The message shows the last name tried, which may be the "-1" variant.
            if (hierarchy == null)
                throw new ArgumentException("GetHierarchy could not find the requested hierarchy: " + hierarchyUniqueName);

            return hierarchy;
        }
        #endregion
        #region GetDimension
        /// <summary>
        /// Gets a dimension.
        /// </summary>
        /// <param name="dimensionUniqueName">The unique name of the dimension.</param>
        /// <returns>The strongly-typed dimension.</returns>
        private MDXDimension GetDimension(string dimensionUniqueName)
        {
            if (string.IsNullOrEmpty(dimensionUniqueName))
                throw new ArgumentNullException("dimensionUniqueName", "The dimension unique name cannot be null or missing.");

            MDXDimensionCollection dims = GetDimensions();
            int dimPos = dims.IndexOf(dimensionUniqueName);
            if (dimPos < 0)
                throw new ArgumentException("GetDimension could not find the requested dimension.");

            return dims[dimPos];
        }
        #endregion
        #endregion

        /// <summary>
        /// Recognized extra format properties and fills in the object attributes.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        private void SetConnectionStringParameters(string connectionString)
        {
            // Parameters are name=value pairs separated by ';'. A pair with no '=' throws when
            // tokens[1] is read, and a value that itself contains '=' is cut at the first one.
            string[] parameters = connectionString.Split(';');
            for (int i = 0; i <= parameters.GetUpperBound(0); i++)
            {

                string[] tokens = parameters[i].Split('=');
                switch (tokens[0].ToLower())
                {
                    case "datasource":
                        _datasource = tokens[1];
                        break;
                    case "uname":
                        _authUserName = tokens[1];
                        // Under NTLM or Negotiate, the uname value is replaced by the current
                        // Windows identity. The order of parameters does not matter for this.
                        if (string.Compare(_authType, "NTLM", StringComparison.InvariantCultureIgnoreCase) == 0
                            || string.Compare(_authType, "NEGOTIATE", StringComparison.InvariantCultureIgnoreCase) == 0)
                            _authUserName = WindowsIdentity.GetCurrent().Name;
                        break;
                    case "pw":
                        _authPassword = tokens[1];
                        // An "#encrypt" prefix marks a protected value. Its '%' characters stand
                        // for '=' in base64, which lets the value survive the '=' split above.
                        if (_authPassword.StartsWith("#encrypt"))
                        {
                            _authPassword = _authPassword.Substring("#encrypt".Length);
                            _authPassword = _authPassword.Replace('%', '=');
                            _authPassword = Security.Encrypt.DecryptStringFromBase64String(_authPassword);
                        }
                        break;
                    case "dbuname":
                        _dbUserName = tokens[1];
                        break;
                    case "dbpw":
                        _dbPassword = tokens[1];
                        if (_dbPassword.StartsWith("#encrypt"))
                        {
                            _dbPassword = _dbPassword.Substring("#encrypt".Length);
                            _dbPassword = _dbPassword.Replace('%', '=');
                            _dbPassword = Security.Encrypt.DecryptStringFromBase64String(_dbPassword);
                        }
                        break;
					case "dwebserviceurl":
						_dWebServiceURL = tokens[1];
						if (String.IsNullOrEmpty(_dWebServiceURL))
						{
							_dWebServiceURL = "http://localhost/FenrirenWeb/Services/DWebService/DWebService.asmx";
							TraceFormat.Info("DWebService URL=<empty string>. Setting it to http://localhost/FenrirenWeb/Services/DWebService/DWebService.asmx.", "MDXEQLRequester");
						}
						break;
                    case "captions":
                        if (tokens[1].ToLower().StartsWith("name"))
                            _captionSource = CaptionSourceEnum.Name;
                        else if (tokens[1].ToLower().StartsWith("desc"))
                            _captionSource = CaptionSourceEnum.Description;
                        break;
                    case "loglevel":
                        try
                        {
                            _loglevel = int.Parse(tokens[1]);
                        }
                        catch
                        {
                            // Ignore any errors - we will just keep the loglevel at zero.
                        }
                        break;
                    case "view":
                        _viewName = tokens[1];
                        break;
                    case "localcsclient":
                        _localCSClient = Convert.ToBoolean(tokens[1]);
                        break;
                    default:
                        // Ignore unknown tokens.
                        break;
                }
            }

            // The view name is derived only after all parameters are read, because it depends on
            // the caption source, datasource and database user.
            CheckViewName();
        }

		#region GetDWServerWrapper
		private Decision.UIControls.DWServerWrapper GetDWServerWrapper() 
		{
			Decision.UIControls.DWServerWrapper dwServerWrapper = null;

			// Use default cridentials so that the web server impersonation will work.
			dwServerWrapper = new Decision.UIControls.DWServerWrapper(_dWebServiceURL, (NetworkCredential)CredentialCache.DefaultCredentials);

			try
			{
				TraceFormat.Info("Testing call to DWService with default credentials. Current user is " + WindowsIdentity.GetCurrent(), "MDXEQLRequester");
				dwServerWrapper.TestCredentials();
				TraceFormat.Info("Call to DWService with default credentials worked!", "MDXEQLRequester");
			}
			catch(Exception e)
			{
				// Default credentials failed, fall-back to the user's credentials.
				TraceFormat.Info("Exception occurred testing DWService with default credentials " + e.Message, "MDXEQLRequester");
				dwServerWrapper = new Decision.UIControls.DWServerWrapper(_dWebServiceURL, new NetworkCredential(_authUserName, _authPassword));
			}	
			 		
			return dwServerWrapper;
		}
		#endregion
		#region GetDatasourceFields
		/// <summary>
		/// Loads the data source from Decision if it hasn't been loaded before.
		/// </summary>
		private bool GetDatasourceFields()
		{
			if (_dsFieldsLoaded)
				return _dsFieldsLoaded;

			DataSet infoData = null;
			// Without an explicit datasource, it is looked up from the view definition. This needs
			// _viewName to be set, which CheckViewName ensures.
			if (string.IsNullOrEmpty(_datasource))
			{
				string infoSQL = "SELECT * FROM DefinedViews WHERE Name= [[[ " + _viewName + " ]]]";
				infoData = _dwServerWrapper.GetDatasetViewIndependent(infoSQL);
				if (infoData == null || infoData.Tables.Count < 1 || infoData.Tables[0].Rows.Count < 1)
					throw new InvalidOperationException("Unable to get datasource settings.");

				_datasource = infoData.Tables[0].Rows[0]["Datasource"].ToString();
			}

			// Note this query assumes distinct datasource names across dimensions and hierarchies.
			string dsSQL = "Select * from Datasources where Name= [[[ " + _datasource + " ]]]";
			infoData = _dwServerWrapper.GetDatasetViewIndependent(dsSQL);

			if (infoData == null || infoData.Tables.Count == 0)
				throw new InvalidOperationException("Unable to connect to the Decision server.");

			DataTable infoTable = infoData.Tables[0];
			// The fields count as loaded only when the datasource row exists. Otherwise false is
			// returned and the next call queries again.
			if (infoTable.Rows.Count > 0)
			{
				// Set these values, which are all strings.
				_applicationName = infoTable.Rows[0]["ApplicationName"].ToString();
				_databaseName = infoTable.Rows[0]["DatabaseName"].ToString();
				_appServer = infoTable.Rows[0]["ApplicationServer"].ToString();
				_port = infoTable.Rows[0]["ApplicationServerPort"].ToString();
				_databaseServer = infoTable.Rows[0]["DatabaseServer"].ToString();
				_databaseType = infoTable.Rows[0]["DatabaseType"].ToString();

				_dsFieldsLoaded = true;
			}

			return _dsFieldsLoaded;
		}
		#endregion
		#region ConnectToView
		/// <summary>
		/// Connects to the view in Decision.
		/// </summary>
		private void ConnectToView()
		{
			if (_connected)
				return;

			try 
			{
				TraceFormat.Info("Creating to a view " + _viewName + ".", "EQLShapeHandler");
				// ConnectCreateNew is issued once. After a failure, _connected stays false, so the
				// next call retries.
				_dwServerWrapper.ConnectCreateNew(_viewName, _dbUserName, _dbPassword, _datasource);
				_connected = true;
			}
			catch(Exception e)
			{
				_connected = false;
				throw new InvalidOperationException("Error connecting to datasource. DWebService =  " + _dWebServiceURL + " View = "
					+ _viewName + ";" + e.Message);
			}
		}
		#endregion
		#region CheckViewName
		/// <summary>
		/// Checks the view name, and sets it if it was left out of the connection string.
		/// </summary>
		private void CheckViewName()
		{
			// Only change the view name if it wasn't specified in the connection string.
			if (_viewName == null || _viewName.Length <= 0)
			{
				string viewSuffix = string.Empty;
				switch (_captionSource)
				{
					case CaptionSourceEnum.UseViewSetting:
						viewSuffix = "csview";
						break;
					case CaptionSourceEnum.Name:
						viewSuffix = "csname";
						break;
					case CaptionSourceEnum.Description:
						viewSuffix = "csdesc";
						break;
				}

				// If anonymous auth is used, then the database user name is used instead of the current identity.
				string userName = WindowsIdentity.GetCurrent().Name;

				// With no auth type or anonymous auth, the database user name goes into the view
				// name instead of the process identity.
				if (string.IsNullOrEmpty(_authType)
					|| string.Compare(_authType, "anonymous", StringComparison.InvariantCultureIgnoreCase) == 0)
					userName = _dbUserName;

				// The derived view name is unique per datasource, caption mode and user. Users
				// with different caption settings therefore never share a view.
				_viewName = BaseViewName + _datasource + "-" + viewSuffix + "-" + userName;
			}
		}
		#endregion
		
		#region GetDataset
		/// <summary>
		/// Gets a dataset for the query and connects to the view if a view is passed in.
		/// </summary>
		/// <param name="query">The query to execute.</param>
		/// <param name="view">The view in which to execute the query.</param>
		/// <returns>Results of the query.</returns>
		private DataSet GetDataset(string query, string view)
		{
			// Queries run inside the view only when a view name is given. An empty name skips the
			// connection step.
			if (!string.IsNullOrEmpty(view))
				ConnectToView();
			return _dwServerWrapper.GetDataset(query);
		}
		#endregion

		// This method gets the items in -ALL- the dimensions, and overrides the default setting to top-level item if needed.
		// Note the upper bound in memberCounts is the actual number of dimensions in the cube, not cellCollection[0].DimensionCount.
		#region GenerateDataRequest
		/// <summary>
		/// Generates a data request based on a cell collection.
		/// </summary>
		/// <param name="cubeName">The cube in which to query.  If there is no parent cube in the collection, and no dimensions overlap, this must not be null.</param>
		/// <param name="cellCollection">The collection of cells for which to generate the request.</param>
		/// <param name="memberCounts">On the output, the per-dimension member count, which indicates the total number of unique values for any given dimension.
		/// This is set to zero for any dimension that has two distinct members.</param>
		/// <returns>The EQL request for the passed in cell collection.</returns>
		private string GenerateDataRequest(string cubeName, MDXCellCollection cellCollection, out int[] memberCounts)
		{
			memberCounts = null;

			if (!GetDatasourceFields())
				throw new Exception("The datasource fields could not be loaded correctly for [" + _datasource + "].");

			StringBuilder requestBuilder = new StringBuilder();
            requestBuilder.Append("MONITOR 0 ACTUAL DATA NOSTATS\r\n");

			// The database credentials are written as quoted values into the request text, so the
			// EQL engine can open its own connection to the data source.
			requestBuilder.AppendFormat("  DATASOURCE unused {0} SERVER \"{1}\" APPNAME \"{2}\" DBNAME \"{3}\" USER \"{4}\" PW \"{5}\"",
                _databaseType, _databaseServer, _applicationName, _databaseName, _dbUserName, _dbPassword);

			requestBuilder.Append(" VIEWPOINT unused DATA NOSTATS UNIQUENAMES ");

			requestBuilder.Append("\r\n");

            
			// A dimension may appear only once in the request. The set of seen dimensions also
			// decides which cube dimensions still need a default member.
			Dictionary<string, bool> dimSeen = new Dictionary<string,bool>();

			// We need to get the dimension and hierarchy information off one of the cells.
			if (cellCollection.Count > 0)
			{
                // Queue up every dimension in the first cell.
				int dimLimit = cellCollection[0].DimensionCount;
                memberCounts = new int[dimLimit];
				for (int i = 0; i < dimLimit; i++)
				{
                    if (cellCollection[0][i] == null)
                        throw new ArgumentException("Every member in the cell must be filled for the data request");

					string dimUniqueName = cellCollection[0][i].ParentLevel.ParentHierarchy.ParentDimension.UniqueName;

					// Make sure we only use a dimension once.
					if (dimSeen.ContainsKey(dimUniqueName))
						throw new ArgumentException("An attempt was made to use the same dimension on more than one axis or position.");
					dimSeen.Add(dimUniqueName, true);
			
					// Add this dimension to the query, and update the member counts for this dimension.
					int memberCount = 0;
					requestBuilder.Append(GenerateDimensionString(dimUniqueName, cellCollection, i, out memberCount));
                    memberCounts[i] = memberCount;
				}
			}

			// Queue up every dimension in the cube that was not in the cell collection, using its default member.
			MDXDimensionCollection cubeDims = GetDimensions();
			// The request lists every cube dimension. Dimensions the cells do not mention are
			// pinned to their default member, so each returned value is a single cell.
			for (int i = 0; i < cubeDims.Count; i++)
			{
				if (!dimSeen.ContainsKey(cubeDims[i].UniqueName))
					requestBuilder.Append(GenerateDefaultDimensionString(cubeDims[i]));
			}

			return requestBuilder.ToString();
		}
		#endregion

        #region ExecuteEQLRequest
        /// <summary>
        /// Executes a sub-EQL request using the csclient.dll.
        /// </summary>
        /// <param name="Subsystem"></param>
        /// <param name="Server"></param>
        /// <param name="Port"></param>
        /// <param name="Engine"></param>
        /// <param name="Loglevel"></param>
        /// <param name="Request"></param>
        /// <returns></returns>
        private string ExecuteEQLRequest(string Subsystem, string Server, string Port, string Engine, int Loglevel, string Request)
        {
            // When localcsclient=false is given in the connection string, the EQL request is sent
            // through the web service wrapper. The argument checks and timing below then do not
            // apply.
            if (_localCSClient != true)
            {
                return this._dwServerWrapper.ExecuteEQLRequest(Subsystem, Server, Port, Engine, Loglevel, Request);
            }

            if (string.IsNullOrEmpty(Server))
                throw new ArgumentNullException("Server", "The server name cannot be null.");
            if (string.IsNullOrEmpty(Port))
                throw new ArgumentNullException("Port", "The port cannot be null.");
            if (string.IsNullOrEmpty(Engine))
                throw new ArgumentNullException("Engine", "The engine cannot be null.");
            if (string.IsNullOrEmpty(Request))
                throw new ArgumentNullException("Request", "The request cannot be null.");


            // Time each step of the call.
            int starttime = Environment.TickCount;

            string tracemessage = string.Empty;

            short subsys = 0;
            // Only a subsystem name starting with "NAMED" selects subsystem 1. SendNativeRequest
            // always passes "TCP/IP", which gives 0.
            if (Subsystem.ToUpper().StartsWith("NAMED")) subsys = 1;

            CSCli cscli = new CSCli();
            cscli.SubSystem = subsys;
            cscli.Engine = Engine;
            cscli.PipePort = Port;
            cscli.ServerName = Server;
            cscli.LogLevel = (short)Loglevel;
            cscli.Synchronous = true;

            int returnvalue = cscli.Open();
            // Any open result other than CSerOpened aborts the call before a request is sent, and
            // the code is turned into readable text for the message.
            if (returnvalue != CSerOpened) throw new InvalidOperationException("Csclient Error: " + ErrorCodeToString(returnvalue));

            tracemessage = tracemessage + "Csclient.Open: " + (Environment.TickCount - starttime).ToString("#,##0") + " milliseconds)\r\n";

            // Pass the request.
            starttime = Environment.TickCount;
            // The request is sent null-terminated and marked complete, so the client sends it in
            // one piece rather than waiting for more request buffers.
            cscli.RequestBuffer = Request + "\0";
            cscli.RequestIsComplete = true;
            returnvalue = cscli.Request();
            tracemessage = tracemessage + "Request: " + (Environment.TickCount - starttime).ToString("#,##0") + " milliseconds)\r\n";

            // Read the response.
            StringBuilder responseBuilder = new StringBuilder();
            starttime = Environment.TickCount;
            // While the client reports a partial response, the buffer is drained and more is
            // requested. A chunk that is exactly "\0" discards everything gathered so far, so only
            // the text after the last such terminator is returned.
            while (returnvalue == CSerPartial)
            {
                responseBuilder.Append(cscli.ResponseBuffer);

                if (cscli.ResponseBuffer == "\0")
                {
                    responseBuilder = new StringBuilder();
                }

                returnvalue = cscli.ContinueResponse();
            }
            // The final chunk, returned with a non-partial code, must also be appended, or the
            // tail of the response would be lost.
            responseBuilder.Append(cscli.ResponseBuffer);

            tracemessage = tracemessage + "Appending Reponses: " + (Environment.TickCount - starttime).ToString("#,##0") + " milliseconds)\r\n";
            starttime = Environment.TickCount;

            cscli.Close();
            tracemessage = tracemessage + "Close: " + (Environment.TickCount - starttime).ToString("#,##0") + " milliseconds)\r\n";

            // Return the result.
            return responseBuilder.ToString();
        }
        #endregion
        #region ErrorCodeToString
        /// <summary>
        /// Returns the text that corresponds to the return code from the Cscli.
        /// </summary>
        /// <param name="rc">The return code.</param>
        /// <returns>The text string.</returns>
        static private string ErrorCodeToString(int rc)
        {
            switch (rc)
            {
                case CSerWaiting: return "nothing is ready yet";
                case CSerOpened: return "CSOpen completed successfully";
                case CSerComplete: return "Response buffer contains complete response";
                case CSerPartial: return "Response buffer is full, please empty";
                case CSerContinue: return "Request buffer is empty, please refill";
                case CSerHandle: return "invalid connection handle ";
                case CSerNotRespond: return "could not connect to server";
                case CSerEngine: return "Server could not locate your engine";
                case CSerEngNoDLL: return "no engine DLL";
                case CSerEngAbort: return "Running Engine failed to initialize";
                case CSNumUseXc: return "Num Users Exceeded - Server is full";
                case CSCantInitEng: return "Error: returned by engine dll";
                case CSerBadState: return "Invalid state for this request";
                case CSerPaused: return "Server is quiesced";
                case CSerRefused: return "Remote machine is up but server is not";
                case CSerCanceled: return "CSAbort canceled the request";
                case CSerAuth: return "CSOpen failed during authenication";
                case CSerAuthAccessDenied: return "authenticated user had insufficient privileges for the attempted operation";
                case CSerSuperAuthNotSup: return "user requested authentication to super engine and it's not supported";
                case CSerMMTBias: return "Bias of MMt errors.";
                default: return "Unrecognized return code.";
            }
        }
        #endregion
        #region GenerateDimensionString
        /// <summary>
        /// Generates a string fragment for a dimension and its associated member set.
        /// </summary>
        /// <param name="dimUniqueName">The dimension uniquename.</param>
        /// <param name="cellCollection">The cell locations over which to apply the dimension.</param>
        /// <param name="position">The position of the dimension in the cube.</param>
        /// <param name="memberCount">Returns the number of members in the, for example, geography dimension.</param>
        /// <returns>The EQL string fragment.</returns>
        static private string GenerateDimensionString(string dimUniqueName, MDXCellCollection cellCollection, int position, out int memberCount)
        {
            StringBuilder returnValue = new StringBuilder();
            returnValue.Append("  DIMENSION \"");
            returnValue.Append(dimUniqueName);
            returnValue.Append('"');

			Dictionary<MDXMember, bool> memberSeen = new Dictionary<MDXMember, bool>(10000);
            memberCount = 0;
            int cellCount = cellCollection.Count;
            MDXMember lastMember = null;
            for (int i = 0; i < cellCount; i++)
            {
                MDXMember node = cellCollection[i][position];
                // A member is written once, even if many cells share it. The check against the
                // last member avoids a dictionary lookup when consecutive cells repeat it. Members
                // are compared by reference as dictionary keys, so two distinct objects with the
                // same uniquename would both be written.
                if (node != null && node != lastMember && (!memberSeen.ContainsKey(node)))
                {
                    string memberUniquename = node.UniqueName;
                    returnValue.Append(" \"");
                    returnValue.Append(memberUniquename);
                    returnValue.Append('"');
					memberSeen.Add(node, true);
                    lastMember = node;
                    memberCount++;
                }
            }

            returnValue.Append("\r\n");
            return returnValue.ToString();
        }
        #endregion
        #region GenerateDefaultDimensionString
        /// <summary>
        /// Generates a default dimension string for a dimension.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <returns>The string fragment.</returns>
        private string GenerateDefaultDimensionString(MDXDimension dimension)
        {
            StringBuilder returnValue = new StringBuilder();
            // This uses GetDefaultMember with only the dimension, so the first hierarchy found for
            // that dimension decides the member. A null result would throw here.
            string defaultMember = GetDefaultMember(dimension, null).UniqueName;

            returnValue.Append("  DIMENSION \"");
            returnValue.Append(dimension.UniqueName);
            returnValue.Append('"');
            returnValue.Append(" \"");
            returnValue.Append(defaultMember);
            returnValue.Append('"');
            returnValue.Append("\r\n");

            return returnValue.ToString();
        }
		#endregion

        #region ConvertCategoryToType
        /// <summary>
        /// Converts the decision category output to the strongly-typed enumeration.
        /// </summary>
        /// <param name="category">The Decision category.</param>
        /// <returns>The dimension enumeration.</returns>
        static private MDXDimension.DimensionTypeEnum ConvertCategoryToType(int category)
        {
            MDXDimension.DimensionTypeEnum dimType = MDXDimension.DimensionTypeEnum.Uninitialized;
            switch (category)
            {
                case 1:
                    dimType = MDXDimension.DimensionTypeEnum.Accounts;
                    break;
                case 2:
                    dimType = MDXDimension.DimensionTypeEnum.Organization;
                    break;
                case 3:
                    dimType = MDXDimension.DimensionTypeEnum.Time;
                    break;
                case 5:
                    dimType = MDXDimension.DimensionTypeEnum.Currency;
                    break;
                default:
                    dimType = MDXDimension.DimensionTypeEnum.Unknown;
                    break;
            }

            return dimType;
        }
        #endregion
        #region GetDefaultMemberFromDecision
        /// <summary>
        /// Gets the default member for a dimension.
        /// </summary>
        /// <param name="dimName">The dimension.</param>
        /// <param name="hierName">The hierarchy, which may be null.</param>
        /// <returns>The default member.</returns>
        private string GetDefaultMemberFromDecision(string dimName, string hierName)
        {
            if (string.IsNullOrEmpty(dimName))
                throw new ArgumentNullException("dimName", "The dimension name cannot be null.");

            if (string.IsNullOrEmpty(hierName))
                throw new ArgumentNullException("hierName", "The hierarchy name cannot be null.");

            // Get the parent with no parents.
            string queryText = "Select UniqueName from Members WHERE Dimension=[[ " + dimName + 
                " ]] AND Hierarchy = [[ " + hierName + " ]] AND Parent = [[  ]]";
            DataSet results = GetDataset(queryText, _viewName);

            if (results == null || results.Tables.Count < 1 || results.Tables[0].Rows.Count < 1)
                throw new InvalidOperationException("Unable to get default members.");

            string defaultMember = results.Tables[0].Rows[0]["UniqueName"].ToString();

            // Decision 6.3 seems to swap the default member and the dimension in some cases.
            if (string.Compare(defaultMember, dimName, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // Should be the only bad result from Decision 6.3 that we get.
                if (results.Tables[0].Rows.Count < 2)
                {
                    throw new InvalidOperationException("Unable to get default members by skipping the dimension.");
                }

                defaultMember = results.Tables[0].Rows[1]["UniqueName"].ToString();
            }

            return defaultMember;
        }
        #endregion
        #region ParseEQLDataResponseToDatatable
        /// <summary>
        /// Takes an EQL response that looks something like the following output into a datatable.
        /// <code>
        /// DATAFUNCTIONS SR A4
        /// END_MODEL
        /// DATA 7 2 Dim1 CellValue
        ///     Jan    87
        ///    Feb    80
        ///  Mar    115
        ///	 Apr    83
        /// May    93
        /// Jun    108
        ///     Jul    105
        /// </code>
        /// </summary>
		/// <param name="response">The EQL ActiveView response.</param>
        private DataTable ParseEQLDataResponseToDatatable(string response)
        {
            StringReader responseStream = new StringReader(response);
            DataTable returnTable = new DataTable();

            try
            {
                // Read and dump the line indicating the current state of the actuals.
                responseStream.ReadLine();

                // The first line has to be "DATA [num rows] [num dims] X[dim 0] X[Dim 1] ... CellValue
                string line = responseStream.ReadLine().TrimStart(new char[] { });

				// These error strings look something like this: 'EQL ERROR: 852 Could not evaluate view...'  It's not possible
				// for an EQL response to not begin with EQL ERROR.  Since we don't know where in the response xml stream the error
				// is, the whole response needs to be thrown.
				if (line.IndexOf("EQL ERROR") > -1)
					throw new InvalidOperationException(response);

				line = line.Trim();

                // Parse the data header and queue up the column names.
                List<string> dataHeader = ParseEQLDataHeader(line);
                // The header must start with DATA, then the row count, then the dimension count,
                // then one column name per dimension.
                if (dataHeader[0] != "DATA")
                    throw new InvalidOperationException(response);
                int numRows = Convert.ToInt32(dataHeader[1]);
                int numDims = Convert.ToInt32(dataHeader[2]);

                Type strType = System.Type.GetType("System.String");
                char[] quoteDelim = { '"' };
                // Column names come from header tokens 3 onwards, stripped of quotes. A final
                // CellValue column is added after them.
                for (int i = 0; i < numDims; i++)
                {
                    dataHeader[i + 3] = dataHeader[i + 3].Trim(quoteDelim);
                    returnTable.Columns.Add(dataHeader[i + 3], strType);
                }
                returnTable.Columns.Add("CellValue", strType);

                // Return the datatable if there were no rows.
                if (numRows == 0)
                    return returnTable;

                // Read the data table rows.
                string[] previousRow = new string[numDims];
                for (int i = 0; i < numRows; i++)
                {
                    // Collapse *, meaning repeat previous value.

                    string[] newRow = ParseEQLDataString(responseStream.ReadLine(), numDims, true);
                    for (int j = 0; j < newRow.Length; j++)
                    {
                        // Remove the quotes around the values.
                        newRow[j] = newRow[j].Trim(quoteDelim);

                        // Fill in the spacers from the previous row.
                        if (newRow[j] == "*")
                            newRow[j] = previousRow[j];
                    }

                    // Write out the row and remember what I've just written out.
                    returnTable.Rows.Add(newRow);
                    previousRow = newRow;
                }

                return returnTable;
            }
            catch (Exception e)
            {
                // Any parse failure is wrapped together with the full response text. This also
                // covers the EQL ERROR and DATA exceptions thrown above.
                throw new InvalidOperationException("An error occurred parsing eql response: \r\n" + response + "\r\n" + e.Message, e);
            }
            finally
            {
                responseStream.Close();
            }
        }
		#endregion
		#region ParseEQLDataString
		/// <summary>
		/// Parses a single data row, including cell value, into an array of strings.
		/// </summary>
		/// <param name="dataString">The data string from the EQL response.</param>
		/// <param name="dimCount">The number of dimensions in the actives (including measures).</param>
		/// <param name="skipException">If true, then an empty location is accepted after dimCount tokens.</param>
		private static string[] ParseEQLDataString(string dataString, int dimCount, bool skipException)
		{
			// In the skipException mode, one slot is reserved per dimension plus one for the cell
			// value. The token before the first space is not stored, and every later token shifts
			// back by one slot.
			int arrayOffset = 2;
			if (skipException)
				arrayOffset = 1;

            // Make sure we catch the last token in the string.
            dataString = dataString.Trim() + " ";

			string[] returnSet = new string[dimCount + arrayOffset];
            char[] dataDump = dataString.ToCharArray();
            bool inQuote = false;
            int currentData = 0;
            int currentTokenStart = 0;
            for (int i = 0; i < dataDump.Length; i++)
            {
                switch (dataDump[i])
                {
                    case ' ':
                        if (inQuote)
                            continue;

						if (skipException)
						{
							if (currentData > 0)
								returnSet[currentData - 1] = dataString.Substring(currentTokenStart, i - currentTokenStart);
						}
						else
							returnSet[currentData] = dataString.Substring(currentTokenStart, i - currentTokenStart);

                        currentData++;
                        currentTokenStart = i + 1;

                        break;
                    case '"':
                        if (inQuote)
                        {
                            inQuote = false;
                        }
                        else
                        {
                            inQuote = true;
                            // An opening quote restarts the token at the quote itself, so quoted
                            // values keep their quotes. The callers trim them afterwards. Spaces
                            // inside quotes do not split tokens.
                            currentTokenStart = i;
                        }
                        break;
                }
            }

            return returnSet;
        }
        #endregion
        #region ParseEQLDataHeader
        /// <summary>
        /// Parses an EQL data header into string fragments.
        /// </summary>
        /// <param name="dataString">The data header, such as:  DATA 7 2 [Dim1] ["CellValue"]</param>
        private static List<string> ParseEQLDataHeader(string dataString)
        {
            // Make sure we catch the last token in the string.
            dataString = dataString.Trim() + " ";

            List<string> returnSet = new List<string>();
            char[] dataDump = dataString.ToCharArray();
            bool inQuote = false;
            int currentTokenStart = 0;
            for (int i = 0; i < dataDump.Length; i++)
            {
                switch (dataDump[i])
                {
                    case ' ':
                        if (inQuote)
                            continue;

                        returnSet.Add(dataString.Substring(currentTokenStart, i - currentTokenStart));
                        currentTokenStart = i + 1;
                        break;

                    case '"':
                        if (inQuote)
                        {
                            inQuote = false;
                        }
                        else
                        {
                            inQuote = true;
                            currentTokenStart = i;
                        }
                        break;
                }
            }

            return returnSet;
        }
        #endregion
        #region MemberNeedsFilling
        /// <summary>
        /// Determines if a member is incompletely built and needs filling.
        /// </summary>
        /// <remarks>Throws exceptions if critically missing information is detected.</remarks>
        /// <param name="member">The member to check.</param>
        /// <returns></returns>
        static private bool MemberNeedsFilling(MDXMember member)
        {
            if (member == null)
                throw new ArgumentNullException("member", "The member cannot be null.");

            if (string.IsNullOrEmpty(member.UniqueName))
                throw new ArgumentNullException("member", "The member unique name cannot be null or missing.");

            // Fill in missing information.
            bool memberDetailNeeded = false;
            // A member needs filling when any of these is missing: parent level, caption, or level
            // depth. LevelDepth -1 marks an unknown depth.
            if (member.ParentLevel == null || string.IsNullOrEmpty(member.ParentLevel.UniqueName))
            {
                memberDetailNeeded = true;
            }
            else if (string.IsNullOrEmpty(member.Caption))
            {
                memberDetailNeeded = true;
            }
            else if (member.LevelDepth == -1)
            {
                memberDetailNeeded = true;
            }

            return memberDetailNeeded;
        }
        #endregion
        #region FillMDXMemberFromDecisionRow
        /// <summary>
        /// Gets a single member from the current position in a DataTable.
        /// </summary>
        /// <param name="currentRow">The current row in the table.</param>
        /// <param name="member">The member object... If this is not null, the method assumes the uniquename is already set, and then fills the object in.
        /// Otherwise, the method extracts the uniquename from the current location and fills in the object.</param>
        private void FillMDXMemberFromDecisionRow(DataRow currentRow, ref MDXMember member)
        {
            // Create and fill in the member.
            string currentUniquename = currentRow["UniqueName"].ToString();
            bool usedExisting;
            // With no member passed in, the cache decides. A complete cached member is returned
            // untouched and the row is ignored.
            if (member == null)
            {
                // Look for an existing member of this name... Either fill in the existing member if its not complete, or return
                // the identical object.
                usedExisting = GetMemberObject(currentUniquename, out member);

                // Don't recalculate the member if we are using an existing completely built member.
                if (usedExisting)
                    return;
            }
            else if (string.IsNullOrEmpty(member.UniqueName))
                throw new ArgumentException("If you pass a member into FillMDXMemberFromDecisionRow, it must have the unique name set");

            // Fill the parent (GetMemberObject will blacklist against reduplication of the member objects).
            string parentUniqueName = currentRow["Parent"].ToString();
            if (!string.IsNullOrEmpty(parentUniqueName))
            {
                // The parent is resolved through the cache as well. It may stay a lightweight
                // object holding only its uniquename until it is filled.
                MDXMember parentMember = null;
                GetMemberObject(parentUniqueName, out parentMember);
                member.Parent = parentMember;
            }

            // Fill the parent level - we rely on all hierarchies being in the level list already (GenerateLevels).
            MDXHierarchyCollection hierarchies = GetHierarchyInformation();
            // The row's hierarchy must already be in the cached hierarchy list. A position of -1
            // is not checked before indexing.
            int hierInfoPos = hierarchies.IndexOf(currentRow["Hierarchy"].ToString());
            MDXHierarchy hierForMember = hierarchies[hierInfoPos];
            int memberLevelNumber = (int)currentRow["Generation"];
            // The row's Generation column is used directly as the zero-based level number and
            // matched against the generated levels.
            member.ParentLevel = GetLevel(hierForMember.UniqueName, memberLevelNumber, null);

            // Duplicate the few level properties the olap member has.
            member.LevelName = member.ParentLevel.Name;
            member.LevelDepth = member.ParentLevel.LevelNumber;

            // Set child counts - EQL doesn't support this extended property, so just set it to zero or one.
            member.ChildCount = 0;
            if (Convert.ToBoolean(currentRow["HasDescendants"]))
                member.ChildCount = 1;

            // Copy the rest of the members over...
            member.Name = currentRow["Name"].ToString();
            member.Description = currentRow["Description"].ToString();
            // The caption follows the same three-way rule as dimensions and hierarchies: view
            // text, name, or description falling back to name.
            if (_captionSource == CaptionSourceEnum.UseViewSetting)
                member.Caption = currentRow["Text"].ToString();
            else if (_captionSource == CaptionSourceEnum.Name)
                member.Caption = member.Name;
            else if (!string.IsNullOrEmpty(member.Description))
                member.Caption = member.Description;
            else
                member.Caption = member.Name;
        }
        #endregion
        #region ConvertMemberOrderToPost
        /// <summary>
        /// Converts the member order that is returned by the Decision dataset into a post order.
        /// </summary>
        /// <remarks>Used to convert the member orders to send back to the CBR algorithm.</remarks>
        /// <param name="dataTable">The datatable that must contain columns Generation, Order, Parent, Uniquename.</param>
        static private void ConvertMemberOrderToPost(DataTable dataTable)
        {
            // Rows are visited by generation first, so every parent is placed before its children
            // are considered.
            DataView dataView = new DataView(dataTable);
            dataView.Sort = "Generation, Order";

            // Inserts will be expensive to this collection because we are using a list as an ordered dictionary.
            // To solve this problem, we are going to guess the index we should start our search at.
            List<DataRow> dataRowsInPostOrder = new List<DataRow>();
            // The first row seeds the list. An empty table would fail here, but Hierarchize only
            // calls this when the set has at least two tuples.
            dataRowsInPostOrder.Add(dataView[0].Row);
            for (int i = 1; i < dataView.Count; i++)
            {
                int insertPos = 0;
                // A row is inserted in front of its parent, or in front of the first row with a
                // larger original order. Children therefore come before their parent, which is
                // what makes this a post order. For example, a parent P with order 0 and a child C
                // with order 1 end up as C, P.
                for (; insertPos < dataRowsInPostOrder.Count; insertPos++)
                {
                    // See if we are reached the parent or the post position.
                    if (string.Compare(dataView[i]["Parent"].ToString(), dataRowsInPostOrder[insertPos]["Uniquename"].ToString(),
                            StringComparison.OrdinalIgnoreCase) == 0 || Convert.ToInt32(dataView[i]["Order"]) <
                            Convert.ToInt32(dataRowsInPostOrder[insertPos]["Order"]))
                    {
                        dataRowsInPostOrder.Insert(insertPos, dataView[i].Row);
                        break;
                    }
                }

                // If we didn't find a good insert position, then we just add to the end of the list.
                if (insertPos >= dataRowsInPostOrder.Count)
                    dataRowsInPostOrder.Add(dataView[i].Row);
            }

            // Now write the post ordinal positions into the original table.
            for (int i = 0; i < dataRowsInPostOrder.Count; i++)
            {
                dataRowsInPostOrder[i].BeginEdit();
                dataRowsInPostOrder[i]["Order"] = i;
                dataRowsInPostOrder[i].EndEdit();
            }
        }
		#endregion
		#region CreateLevelObject
		/// <summary>
		/// Creates a new MDXLevel object with some basic information, and fills in the parent hierarchy.
		/// </summary>
		/// <param name="hierarchy">The parent hierarchy of the new level.</param>
		/// <param name="levelNumber">The level number.</param>
		/// <param name="levelName">The level name.</param>
		/// <returns>A new level object.</returns>
		private MDXLevel CreateLevelObject(MDXHierarchy hierarchy, int levelNumber, string levelName)
		{
			if (hierarchy == null)
				throw new ArgumentNullException("hierarchy", "The hierarchy cannot be null.");

			// Build the level unique name and name.
			if (levelNumber != -1)
			{
				// The generated name is one-based with two digits, so level number 0 becomes
				// "Level 01". This is the exact inverse of GetLevelNumberFromLevelName.
				levelName = "Level " + (levelNumber + 1).ToString("00");
			}
			else
				levelNumber = GetLevelNumberFromLevelName(levelName);

			
			// Build the strongly typed level.
			// Make sure if you shift these to other methods that all the methods use the CaptionSource member and use the captions.
			MDXLevel level = new MDXLevel();
			// The level uniquename joins the hierarchy uniquename and the level name with the
			// current separator. The separator is "!" for essbase data sources and "." otherwise.
			level.UniqueName = hierarchy.UniqueName + UniquenameSeparator + levelName;
			level.ParentHierarchy = hierarchy;
			level.LevelNumber = levelNumber;
			level.Name = levelName;
			level.Caption = levelName;

			return level;
		}
		#endregion
		#region GetMemberCollection
		/// <summary>
		/// Gets a list of members from a query that produces a Dimension.Name.UniqueName.Parent set of columns.
		/// </summary>
		/// <remarks>This is a tweaked version of MDXEQLRequesterBase.GetMemberCollection(string sqlQuery, IOLAPServerConnectionInfo connectionInfo),
		/// which is optimized for speed and is short on error checking.</remarks>
		/// <param name="sqlQuery">The query to execute.</param>
		/// <returns>The query results.</returns>
		private MDXMemberCollection GetMemberCollection(string sqlQuery)
		{
			DataTable queryData = GetDataset(sqlQuery, _viewName).Tables[0];
			MDXMemberCollection members = new MDXMemberCollection(queryData.Rows.Count);

			foreach (DataRow row in queryData.Rows)
			{
				string uniquename = row["UniqueName"].ToString();
				string dimension = row["Dimension"].ToString();
				string hierarchy = row["Hierarchy"].ToString();
				// If the dimension or hierarchy root shows up, we don't want it included.
				if (uniquename != dimension && uniquename != hierarchy)
				{
					MDXMember member = null;
					FillMDXMemberFromDecisionRow(row, ref member); // redundant parent/parent level load...
					members.Add(member);
				}
			}

			return members;
		}
        #endregion
        #region GetMemberObject
        /// <summary>
        /// Checks to see if the uniqueName already has a member object and returns that member if it exists.
        /// </summary>
        /// <remarks>If the uniquename already exists, but the member is lightweight, then a filled member object is returned instead.</remarks>
        /// <param name="uniqueName"></param>
        /// <param name="member">The resulting member.</param>
        /// <returns>True if the member is a full member, otherwise false.</returns>
        private bool GetMemberObject(string uniqueName, out MDXMember member)
        {
            MDXElement element;
            // One member object is kept per uniquename for the life of the requester. Repeated
            // lookups return the same instance, which is why reference comparisons on members and
            // levels elsewhere work.
            if (_uniqueNamesToObjectMap.TryGetValue(uniqueName, out element))
            {
                member = element as MDXMember;
                if (member == null)
                    throw new ArgumentException("The unique name: " + uniqueName + " is not a member unique name");

                // Determine if this member object is filled.  Since the member is cached once, we don't re-check
                // this condition again if the standard member caching path is taken.
                if (!MemberNeedsFilling(member))
                    return true;
            }
            else
            {
                // Create an empty member object to fill in.
                member = new MDXMember();
                member.UniqueName = uniqueName;
                // The new member is cached before it is filled. A failed fill leaves an incomplete
                // entry, which the next lookup detects through MemberNeedsFilling.
                _uniqueNamesToObjectMap.Add(uniqueName, member);
            }

            return false;
        }
        #endregion

        #endregion
    }
}
