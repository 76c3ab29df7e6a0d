/*
 * Represents an OLAP cube dimension whose metadata is set at construction, while hierarchies and
 * named sets are read on demand from the cube's metadata cache. The default hierarchy is resolved
 * once, and only for Summary providers compatible with Version4. The default member's unique name
 * or caption is fetched by an MDX query against that hierarchy on every access. A single dimension
 * property is read through a DIMENSION_PROPERTIES schema request.
 */
using System;
using System.Text;
using EltaNor.DatabaseObjectModel.Olap.MetadataCache;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common.Extenders;

namespace EltaNor.DatabaseObjectModel.Olap
{
	internal class Dimension: OlapObject, IDimension
	{
		protected enum DefaultMemberProperty
		{
			UniqueName,
			Caption,
		}

		protected DimensionType type;

		protected Cube cube;
		protected long m_iCardinality;
		protected long m_iOrdinal;
		protected Guid m_guid;
		protected string m_annotations;
		protected string m_sDefaultHierarchy;
		protected string m_sDefaultHierarchyCaption;

		/// <summary>
		/// Set after the first check whatever the provider, so resolution runs at most once per
		/// instance; for other providers the constructor's hierarchy is returned unchanged and the
		/// caption stays null.
		/// </summary>
		private bool hierarchyChecked = false;

		public Dimension(Cube cubeIn, string _uniqueName, string _caption, string _description, DimensionType typeIn, long cardinality, long ordinal, string sDefaultHier, Guid guid, string annotations, bool isVirtual)
			: base(_uniqueName, _caption, _description)
		{
			this.type = typeIn;
			this.cube = cubeIn;
			this.m_iCardinality = cardinality;
			this.m_iOrdinal = ordinal;
			this.m_sDefaultHierarchy = sDefaultHier;
			this.m_guid = guid;
			this.m_annotations = annotations;
			this.IsVirtual = isVirtual;
		}

		public override OlapObjectType Type
		{
			get { return OlapObjectType.Dimension; }
		}

		public IHierarchies Hierarchies
		{
			get
			{
				IMetadataCache iHierarchies = Cube.MetadataCache;
				return iHierarchies.GetHierarchies(Cube.UniqueName, this.UniqueName);
			}
		}

		public DimensionType DimensionType
		{
			get { return this.type; }
		}

		public string DefaultMemberUniqueName
		{
			get { return GetDefaultMemberProperties(DefaultMemberProperty.UniqueName); }
		}

		public string DefaultMemberCaption
		{
			get { return GetDefaultMemberProperties(DefaultMemberProperty.Caption); }
		}

		public long DimensionOrdinal
		{
			get { return this.m_iOrdinal; }
		}

		public long DimensionCardinality
		{
			get { return this.m_iCardinality; }
		}

		private void CheckDefaultHierarchy()
		{
			if (hierarchyChecked)
			{
				return;
			}
			// Keeps the constructor's default hierarchy if a hierarchy has that unique name, falls
			// back to the first hierarchy otherwise, and uses null when there are none. Example:
			// default "[Time].[Fiscal]" with hierarchies [Time].[Calendar] and [Time].[Week]
			// becomes [Time].[Calendar] with its caption.
			if (Cube.Database.Descriptor.Provider == ProviderType.Summary && Cube.Database.Descriptor.IsCompatible(ServerVersion.Version4))
			{
				try
				{
					IHierarchy firstHierarchy = null;
					IHierarchy defaultHierarchy = null;

					foreach (Hierarchy hierarchy in Hierarchies)
					{
						if (firstHierarchy == null) { firstHierarchy = hierarchy; }
						if (hierarchy.UniqueName == this.m_sDefaultHierarchy)
						{
							defaultHierarchy = hierarchy;
						}
					}
					if (defaultHierarchy == null)
					{
						defaultHierarchy = firstHierarchy;
					}
					if (defaultHierarchy != null)
					{
						this.m_sDefaultHierarchy = defaultHierarchy.UniqueName;
						this.m_sDefaultHierarchyCaption = defaultHierarchy.Caption;
					}
					else
					{
						this.m_sDefaultHierarchy = null;
						this.m_sDefaultHierarchyCaption = null;
					}
				}
				catch (Exception ex)
				{
					// On error both fields become null, and the flag below still marks the check
					// done, so it is not retried.
					this.Cube.Root.MessageStack.Add("Error searching for default hierarchy: {0}.", ex.Message);
					this.m_sDefaultHierarchy = null;
					this.m_sDefaultHierarchyCaption = null;
				}
			}
			hierarchyChecked = true;
		}

		public string DefaultHierarchyUniqueName
		{
			get
			{
				CheckDefaultHierarchy();
				return this.m_sDefaultHierarchy;
			}
		}

		public string DefaultHierarchyCaption
		{
			get
			{
				CheckDefaultHierarchy();
				return this.m_sDefaultHierarchyCaption;
			}
		}

		public Guid DimensionGuid
		{
			get { return this.m_guid; }
		}

		public string Annotations
		{
			get { return this.m_annotations; }
		}

		public bool IsVirtual
		{
			get;
			private set;
		}

		public INamedSets NamedSets
		{
			get { return GetNamedSets(); }
		}

		public Cube Cube
		{
			get { return cube; }
		}

		public IObjectModelRoot Root
		{
			get { return cube.Root; }
		}

		protected string GetDefaultMemberProperties(DefaultMemberProperty wantedProperty)
		{
			// For hierarchy [Time].[Calendar] and cube Sales this builds "SELECT
			// {[Time].[Calendar].DefaultMember} on columns, {} on rows FROM [Sales]". Only the
			// cube name is escaped; the hierarchy name is inserted as it is.
			StringBuilder query = new StringBuilder();
			query.Append("SELECT {");
			query.Append(DefaultHierarchyUniqueName);
			query.Append(".DefaultMember} on columns, {} on rows FROM [");
			query.Append(EscapeMdxName(cube.UniqueName));
			query.Append("]");

			string property = "";
			IMemberDataReader memReader = null;
			try
			{
				// Runs a new query on every property read; nothing is cached.
				memReader = cube.Database.ExecuteQuery(query.ToString());
				memReader.Read();
				if (wantedProperty == DefaultMemberProperty.Caption)
				{
					property = memReader.MEMBER_CAPTION;
				}
				else if (wantedProperty == DefaultMemberProperty.UniqueName)
				{
					property = memReader.MEMBER_UNIQUE_NAME;
				}
				return property;
			}
			catch (Exception)
			{
				// Any failure yields an empty string, not null.
				return "";
			}
			finally
			{
				// The reader is closed on success and on failure.
				if (memReader != null) { memReader.Close(); }
			}
		}

		private static string EscapeMdxName(string name)
		{
			// Doubles each closing bracket so the name stays inside its brackets; "A]B" becomes
			// "A]]B".
			return name == null ? null : name.Replace("]", "]]");
		}

		protected INamedSets GetNamedSets()
		{
			return this.Cube.MetadataCache.GetNamedSets(this.Cube.UniqueName, this.UniqueName);
		}

		public string GetDimensionProperty(string propertyName)
		{
			string[] PropertyNames = new string[] { propertyName };
			Restriction CatalogName = new Restriction(RestrictionColumnName.CatalogName, cube.Database.CatalogName);
			Restriction CubeName = new Restriction(RestrictionColumnName.CubeName, cube.UniqueName);
			Restriction DimensionUniqueName = new Restriction(RestrictionColumnName.DimensionUniqueName, this.UniqueName);
			Restriction[] restrictions = new Restriction[] { CatalogName, CubeName, DimensionUniqueName };

			ISchemaRows response;
			// Restricts by catalog, cube and dimension and uses only the first row's first column;
			// returns null if the request fails or returns no rows.
			if (cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.DIMENSION_PROPERTIES, PropertyNames, restrictions, out response) && response.Count > 0)
			{
				string property = response[0][0];
				Root.ApplicationLog.Debug(LogId.OlapDriver, "IDimension.GetDimensionProperty : property '{0}' obtained, value: '{1}'", propertyName, property);
				return property;
			}
			return null;
		}
	}
}
