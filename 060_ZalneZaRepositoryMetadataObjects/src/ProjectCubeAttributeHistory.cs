/*
 * Exposes one recorded state of a ProjectCubeAttribute as read-only properties, each read from
 * RawData with the ProjectCubeAttribute descriptor. Every getter calls OnAccess first and then
 * reads the stored value, and no setters exist, so entries cannot be changed through this type.
 * Values come back raw: the cache type is only an ID, and the parent alias is only an ID, with
 * none of the conversion, lookup or parent handling the live object applies. Names follow the
 * descriptor, so the cache type appears as IDProjectCacheType rather than ProjectCacheTypeID.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectCubeAttributeHistory : HistoryBase
    {

        #region Constructors

        /// -------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// -------------------------------------------------------------------
        internal ProjectCubeAttributeHistory(DataObjectBase parent) : base(parent) { }

        #endregion

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDCube
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDCube
        {
            get
            {
                // OnAccess runs before the RawData read in each getter here; keep that order in
                // any getter you add.
                OnAccess();
                // The read passes no user argument, unlike the user-scoped reads in
                // ProjectCubeAttribute's parent handling.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.IDCube);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property CubeName
        /// </summary>
        /// -------------------------------------------------------------------
        public string CubeName
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.CubeName);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property LastAccess
        /// </summary>
        /// -------------------------------------------------------------------
        public System.DateTime LastAccess
        {
            get
            {
                OnAccess();
                // Returns the LastAccess recorded in this entry, which can differ from the value
                // on the live object.
                return RawData.GetValue<System.DateTime>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.LastAccess);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property DisplayLevel
        /// </summary>
        /// -------------------------------------------------------------------
        public int DisplayLevel
        {
            get
            {
                OnAccess();
                // Read as int, the same type the live object stores and defaults to 0.
                return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.DisplayLevel);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IsListResultCache
        /// </summary>
        /// -------------------------------------------------------------------
        public bool IsListResultCache
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.IsListResultCache);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProjectCacheType
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProjectCacheType
        {
            get
            {
                OnAccess();
                // Only the raw cache type ID is exposed. Neither the enum conversion nor the
                // ProjectCacheTypes lookup runs, so an unset type shows up as a null or empty ID
                // rather than Unknown or an exception.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectCacheType);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property RefreshDefinition
        /// </summary>
        /// -------------------------------------------------------------------
        public string RefreshDefinition
        {
            get
            {
                OnAccess();
                // Definition text as recorded, with no parsing or lookup.
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.RefreshDefinition);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProjectAlias
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProjectAlias
        {
            get
            {
                OnAccess();
                // Parent alias ID as recorded. Reading it does not resolve a ProjectAlias or call
                // any parent handling.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectAlias);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IsAttributeCache
        /// </summary>
        /// -------------------------------------------------------------------
        public bool IsAttributeCache
        {
            get
            {
                OnAccess();
                // Flag value as recorded in this entry, read as bool.
                return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.IsAttributeCache);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property XMLDefaultView
        /// </summary>
        /// -------------------------------------------------------------------
        public string XMLDefaultView
        {
            get
            {
                OnAccess();
                // Returns the stored default-view XML text as recorded.
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.XMLDefaultView);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property DefaultViewStream
        /// </summary>
        /// -------------------------------------------------------------------
        public byte[] DefaultViewStream
        {
            get
            {
                OnAccess();
                // Returns the stored byte array for this entry through the same OnAccess-then-read
                // order as the other getters.
                return RawData.GetValue<byte[]>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute.Properties.DefaultViewStream);
            }
        }

    }
}
