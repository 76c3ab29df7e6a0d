/*
 * Maps an arbitrary object-model item to the property-grid wrapper that shows it. GetProperties
 * reads the item's runtime full type name, narrows it by namespace prefix, then matches the exact
 * name to choose and build a wrapper. Many wrappers receive the static ApplicationConnection when
 * they are built, so it should be set before items are wrapped. Database aliases go through
 * GetDatabaseAliasProperties, which also adjusts the flags by connection state and picks a group
 * per data-source type. An unrecognised type produces null.
 */
using System;
using System.Collections;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.DatabaseInterfaces;
using EltaNor.ObjectProperties.Common;
using ICube = Torvodex.Olap.ObjectModel.ICube;
using IDimension = Torvodex.Olap.ObjectModel.IDimension;
using IDimensions = Torvodex.Olap.ObjectModel.IDimensions;
using IHierarchy = Torvodex.Olap.ObjectModel.IHierarchy;
using ILevel = Torvodex.Olap.ObjectModel.ILevel;

namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// All members are static; callers use the class only as a lookup point.
	/// </summary>
	public sealed class ObjectProperties
	{
		#region PUBLIC

		/// <summary>
		/// Process-wide connection read each time an ItemProperties wrapper is built below;
		/// wrappers created before it is assigned receive whatever it held then.
		/// </summary>
		public static EltaNor.Common.IApplicationConnection ApplicationConnection
        {
            get { return appConnection; }
            set { appConnection = value; }
        }
		/// <summary>
		/// Uses All, which is FullMode plus AllowUpdate but not DialogMode.
		/// </summary>
		public static IObjectProperties GetProperties(object @object)
		{
            return GetProperties(@object, ObjectPropertiesFlags.All);
		}
		/// <summary>
		/// Matching compares exact runtime type names, so a subclass or a type outside these lists
		/// returns null, even when it implements a handled interface. A null item throws on
		/// GetType. The flags affect only the database alias case.
		/// </summary>
		public static IObjectProperties GetProperties(object item, ObjectPropertiesFlags flags)
		{
            string fullTypeName = item.GetType().FullName;

            IObjectProperties result = null;

            bool referenced = false;

            // Narrowing by namespace prefix first keeps each inner switch small; for example
            // "Torvodex.Olap.ObjectModel.Level" passes this test, fails it, and is matched further
            // down.
            if (fullTypeName.StartsWith("AlnoLix.ObjectModel"))
            {
                switch (fullTypeName)
                {
                    case "AlnoLix.ObjectModel.COSConnection":
                        result = new CommonObjectStoreProperties((AlnoLix.ObjectModel.ICOSConnection)item);
                        break;
                    case "AlnoLix.ObjectModel.ProjectEx":
                        result = new ProjectProperties((AlnoLix.ObjectModel.IProject)item);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("QuateTo.ObjectModel"))
            {
                switch (fullTypeName)
                {
                    case "QuateTo.ObjectModel.ProjectVariablesEx":
                        result = new VariableCollectionProperties((QuateTo.ObjectModel.IVariables)item);
                        break;
                    case "QuateTo.ObjectModel.ProjectVariableEx":
                        result = new VariableProperties((QuateTo.ObjectModel.IVariable)item);
                        break;
                }

            }
            else if (fullTypeName.StartsWith("Torvodex.Olap.ObjectModel"))
            {
                switch (fullTypeName)
                {
                    case "Torvodex.Olap.ObjectModel.DatabaseAliases":
                        // ItemProperties wrappers get the shared connection through an object
                        // initializer at construction time.
                        result = new Common.ItemProperties<DatabasePane.DatabaseAliases>(new EltaNor.ObjectProperties.DatabasePane.DatabaseAliases((IDatabaseAliases)item) { ApplicationConnection = appConnection });

                        break;
                    case "Torvodex.Olap.ObjectModel.DatabaseAlias":
                        // This is the only branch that passes the caller's flags on.
                        result = GetDatabaseAliasProperties((Torvodex.Olap.ObjectModel.IDatabaseAlias)item, flags);
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectStringHierarchiesEx":
                        result = new StringHierarchyCollectionProperties((IStringHierarchyCollection)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.Cube":
                        result = new Common.ItemProperties<DatabasePane.Cube>(new EltaNor.ObjectProperties.DatabasePane.Cube((ICube)item) { ApplicationConnection = appConnection });
                        break;
                    case "Torvodex.Olap.ObjectModel.Dimensions":
                    // Plain, unassigned and measure dimension collections all share the same
                    // collection wrapper.
                    case "Torvodex.Olap.ObjectModel.UnassignedDimensions":
                    case "Torvodex.Olap.ObjectModel.Measures":
                        result = new DimensionCollectionProperties((IDimensions)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.Dimension":
                        result = new Common.ItemProperties<DatabasePane.Dimension>(new EltaNor.ObjectProperties.DatabasePane.Dimension((IDimension)item) { ApplicationConnection = appConnection });
                        break;
                    case "Torvodex.Olap.ObjectModel.HierarchyFolder":
                        result = new HierarchyDisplayFolderProperties((IHierarchyFolder)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.Hierarchy":
                        result = new Common.ItemProperties<DatabasePane.OlapHierarchy>(new EltaNor.ObjectProperties.DatabasePane.OlapHierarchy((IHierarchy)item) { ApplicationConnection = appConnection });
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectStringHierarchyEx":
                        result = new StringHierarchyProperties((IStringHierarchy)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.Level":
                        result = new LevelProperties((ILevel)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.MemberProperty":
                        result = new MemberPropertyProperties((Torvodex.Olap.ObjectModel.IMemberProperty)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectListsEx":
                    case "Torvodex.Olap.ObjectModel.SubLists":
                        result = new ListCollectionProperties((ILists)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectListEx":
                    // Every concrete list kind named here shares one wrapper built from its IList
                    // interface.
                    case "Torvodex.Olap.ObjectModel.ProjectLocalDataLinkList":
                    case "Torvodex.Olap.ObjectModel.ProjectLocalServerOlapList":
                    case "Torvodex.Olap.ObjectModel.ProjectLocalStringList":
                    case "Torvodex.Olap.ObjectModel.ProjectLocalClientOlapList":
                    case "Torvodex.Olap.ObjectModel.ProjectLocalRelationalList":
                    case "Torvodex.Olap.ObjectModel.ProjectLocalBISList":
                        result = new EltaNor.ObjectProperties.ListsProperties.ListObjectWrapper(item as Torvodex.Olap.ObjectModel.IList);
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectCalculationsEx":
                    case "Torvodex.Olap.ObjectModel.SubCalculations":
                        result = new CalculationCollectionProperties((ICalculations)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.ProjectCalculationEx":
                        result = new CalculationProperties((ICalculation)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.DimensionSets":
                    case "Torvodex.Olap.ObjectModel.HierarchySets":
                        result = new SetCollectionProperties((ISets)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.Set":
                        result = new SetProperties((ISet)item);
                        break;
                    case "Torvodex.Olap.ObjectModel.ExportService":
                    // Export-service objects get only the generic named-object properties.
                    case "Torvodex.Olap.ObjectModel.ExportServiceGroup":
                    case "Torvodex.Olap.ObjectModel.OutputColumn":
                    case "Torvodex.Olap.ObjectModel.ExportServiceParameter":
                        result = new EltaNor.ObjectProperties.PropertiesWrappers.NamedObjectProperties((INamedObject)item);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("EltaNor.ObjectModel"))
            {
                switch (fullTypeName)
                {
                    case "EltaNor.ObjectModel.Internal.FolderEx":
                    case "EltaNor.ObjectModel.Plain.Internal.LocalFolderEx":
                    case "EltaNor.ObjectModel.Plain.Internal.LinkedFolderEx":
                        result = new FolderProperties((EltaNor.ObjectModel.IFolder)item);
                        break;
                    case "EltaNor.ObjectModel.Internal.ReportEx":
                    case "EltaNor.ObjectModel.Plain.Internal.LinkedReportEx":
                    case "EltaNor.ObjectModel.Plain.Internal.UnboundReportEx":
                        // For reports the wrapper follows the report's Type property rather than
                        // its runtime class; a ReportType not listed leaves result null.
                        ReportType reportType = ((EltaNor.ObjectModel.IReport)item).Type;
                        switch (reportType)
                        {
                            // onVision and ExcelReport both use the plain Excel report properties.
                            case ReportType.onVision:
                            case ReportType.ExcelReport:
                                result = new ExcelReportProperties((IExcelReport)item);
                                break;
                            case ReportType.ExcelAdhocReport:
                                result = new ExcelAdhocReportProperties((IExcelAdhocReport)item);
                                break;
                            case ReportType.DataLinkAdHocReport:
                                // The DataLink and BIS ad hoc reports are also cast to
                                // IExcelAdhocReport and differ only in their wrapper class.
                                result = new DataLinkAdhocReportProperties((IExcelAdhocReport)item);
                                break;
                            case ReportType.BISAdHocReport:
                                result = new BISAdhocReportProperties((IExcelAdhocReport)item);
                                break;
                        }
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportEngineVariables":
                        result = new ReportVariablesProperties((EltaNor.ObjectModel.bridaLor.IReportVariables)item);
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportEngineVariable":
                        result = new ReportVariableProperties((EltaNor.ObjectModel.bridaLor.IReportVariable)item);
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportObjects":
                        result = new ReportObjectsProperties((EltaNor.ObjectModel.bridaLor.IReportObjects)item);
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportObject":
                        result = new ReportObjectProperties((EltaNor.ObjectModel.bridaLor.IReportObject)item);
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportCatalog":
                        result = new Common.ItemProperties<ReportCatalog.Root>(new EltaNor.ObjectProperties.ReportCatalog.Root((EltaNor.ObjectModel.bridaLor.IReportCatalog)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.Folder":
                        result = new Common.ItemProperties<ReportCatalog.Folder>(new EltaNor.ObjectProperties.ReportCatalog.Folder((EltaNor.ObjectModel.bridaLor.IFolder)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.Report":
                        result = new Common.ItemProperties<ReportCatalog.Report>(new EltaNor.ObjectProperties.ReportCatalog.Report((EltaNor.ObjectModel.bridaLor.IReport)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportLink":
                    case "EltaNor.ObjectModel.bridaLor.ReportSnapshot":
                        result = new Common.ItemProperties<ReportCatalog.ReportLink>(new EltaNor.ObjectProperties.ReportCatalog.ReportLink((EltaNor.ObjectModel.bridaLor.IReportLink)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportStyle":
                        result = new Common.ItemProperties<ReportCatalog.ReportStyle>(new EltaNor.ObjectProperties.ReportCatalog.ReportStyle((EltaNor.ObjectModel.bridaLor.IReportStyle)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ReportTemplate":
                        result = new Common.ItemProperties<ReportCatalog.ReportTemplate>(new EltaNor.ObjectProperties.ReportCatalog.ReportTemplate((EltaNor.ObjectModel.bridaLor.IReportTemplate)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.BookFolder":
                        result = new Common.ItemProperties<ReportCatalog.BookFolder>(new EltaNor.ObjectProperties.ReportCatalog.BookFolder((EltaNor.ObjectModel.bridaLor.IBookFolder)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.Book":
                        result = new Common.ItemProperties<ReportCatalog.Book>(new EltaNor.ObjectProperties.ReportCatalog.Book((EltaNor.ObjectModel.bridaLor.IBook)item) { ApplicationConnection = appConnection });
                        break;
                    case "EltaNor.ObjectModel.bridaLor.ScheduledTask":
                        result = new Common.ItemProperties<ReportCatalog.ScheduledTask>(new EltaNor.ObjectProperties.ReportCatalog.ScheduledTask((EltaNor.ObjectModel.bridaLor.IScheduledTask)item) { ApplicationConnection = appConnection });
                        break;
                }
            }
            else if (fullTypeName.StartsWith("EltaNor.ObjectProperties"))
            {
                switch (fullTypeName)
                {
                    // These are this assembly's own parameter bundles, which callers build to
                    // request a property group.
                    case "EltaNor.ObjectProperties.AxisOlapListProperties":
                        result = new AxisOlapListGroup(item as AxisOlapListProperties);
                        break;
                    case "EltaNor.ObjectProperties.AdhocPropertiesObjects":
                        result = new ViewGroup(item as AdhocPropertiesObjects);
                        break;
                    case "EltaNor.ObjectProperties.MemberProperties":
                        result = new MemberPropertiesGroup((MemberProperties)item);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("EltaNor.Panes"))
            {
                switch (fullTypeName)
                {
                    case "EltaNor.Panes.ConnectedCommonObjectStoreBundle":
                        result = new ConnectedCommonObjectStoreBundleProperties((IConnectedCommonObjectStoreBundle)item);
                        break;
                    case "EltaNor.Panes.DisconnectedCommonObjectStoreBundle":
                        result = new DisconnectedCommonObjectStoreBundleProperties((IDisconnectedCommonObjectStoreBundle)item);
                        break;
                    case "EltaNor.Panes.DatabasePane.VariableListsFolder":
                    case "EltaNor.Panes.UtilityPane.VariableListsFolder":
                        // The folder's inner collection is expected to be a list collection; the
                        // folder and its lists go to the same wrapper.
                        result = new VariableListFolderProperties(item as IObjectFolder, (ILists)(item as IObjectFolder).InnerCollection);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("EltaNor.DatabaseObjectModel"))
            {
                switch (fullTypeName)
                {
                    case "EltaNor.DatabaseObjectModel.Olap.CellDataReader":
                        result = new CellDataReaderGroup((ICellDataReader)item);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("Torvodex.Plain.ViewDesigner"))
            {
                switch (fullTypeName)
                {
                    case "Torvodex.Plain.ViewDesigner.SlicerListsPanel":
                        // View designer panels are passed with "as", so the group receives the
                        // slicer or axis panel interface.
                        result = new AdhocSlicerPanelGroup(item as ISlicerPanel);
                        break;
                    case "Torvodex.Plain.ViewDesigner.AxisListsPanel":
                        result = new AdhocAxisPanelGroup(item as IAxisPanel);
                        break;
                }
            }
            else if (fullTypeName.StartsWith("System"))
            {
                switch (fullTypeName)
                {
                    case "System.String":
                        // A bare string is shown through a read-only wrapper.
                        result = new ReadOnlyStringProperties(item as string);
                        break;
                }
            }

            // Stays null when no prefix or exact name matched, or a report had an unlisted type.
            return result;
		}
        /// <summary>
        /// Backing field for ApplicationConnection, shared by every caller in the process.
        /// </summary>
        private static EltaNor.Common.IApplicationConnection appConnection;
		#endregion

        /// <summary>
        /// Bit flags: FullMode 1, AllowUpdate 2, DialogMode 4; All is 1 | 2 = 3 and leaves
        /// DialogMode out.
        /// </summary>
        [Flags]
        public enum ObjectPropertiesFlags
        {
            None = 0x0000,
            FullMode = 0x0001,
            AllowUpdate = 0x0002,
            DialogMode = 0x0004,
            All = FullMode | AllowUpdate,
        }

		/// <summary>
		/// Flags are reduced only when they equal All exactly and the alias is connected: 3 &amp;
		/// ~1 gives 2, leaving AllowUpdate alone. A combination such as All | DialogMode (7) is
		/// passed through unchanged even for a connected alias.
		/// </summary>
		public static IObjectProperties GetDatabaseAliasProperties(IDatabaseAlias databaseAlias, ObjectPropertiesFlags flags)
		{
            if (flags == ObjectPropertiesFlags.All)
            {
                if (databaseAlias.Connected)
                {
                    flags &= ~ObjectPropertiesFlags.FullMode;
                }
            }
			IObjectProperties result = null;
			// One data-source group per alias type; any type not listed falls back to the base
			// group.
			switch (databaseAlias.Type)
			{
                case DatabaseAliasType.AS:
					result = new DatabaseAliasASDataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.Alea:
					result = new DatabaseAliasAleaDataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.Sap:
					result = new DatabaseAliasSapDataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.TM1:
                    result = new DatabaseAliasTM1DataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.MPC:
					result = new DatabaseAliasMPCDataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.BIS:
					result = new DatabaseAliasBisDataSourceGroup(databaseAlias, flags);
					break;
                case DatabaseAliasType.Relational:
                    result = new DatabaseAliasRelationalDataSourceGroup(databaseAlias, flags);
                    break;
				default:
					result = new DatabaseAliasDataSourceGroupBase(databaseAlias, flags);
					break;
			}
			return result;
		}
        /// <summary>
        /// Convenience overload that applies All, so a connected alias drops FullMode.
        /// </summary>
        public static IObjectProperties GetDatabaseAliasProperties(Torvodex.Olap.ObjectModel.IDatabaseAlias databaseAlias)
        {
            return GetDatabaseAliasProperties(databaseAlias, ObjectPropertiesFlags.All);
        }
	}
}
