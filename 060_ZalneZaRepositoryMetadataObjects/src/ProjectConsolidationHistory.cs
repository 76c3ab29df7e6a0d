/*
 * Exposes one recorded state of a ProjectConsolidation as read-only properties, each read from
 * RawData with the ProjectConsolidation descriptor. Every getter calls OnAccess before it reads,
 * and the type has no setters, so history values can be read but not changed here. Property names
 * follow the descriptor's stored names, so the shared-string and XML definition IDs appear as
 * IDProjectNameSharedString and IDXMLObjectDefinition.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectConsolidationHistory : HistoryBase
    {

        #region Constructors

        /// -------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// -------------------------------------------------------------------
        internal ProjectConsolidationHistory(DataObjectBase parent) : base(parent) { }

        #endregion

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProject
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProject
        {
            get
            {
                // OnAccess runs before the RawData read in every getter here; keep that order in
                // any getter you add.
                OnAccess();
                // The read passes no user argument, unlike the RawData reads in
                // ProjectConsolidation's parent handling.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.IDProject);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property Name
        /// </summary>
        /// -------------------------------------------------------------------
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.Name);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property Description
        /// </summary>
        /// -------------------------------------------------------------------
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.Description);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProjectNameSharedString
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProjectNameSharedString
        {
            get
            {
                OnAccess();
                // Same stored value that ProjectConsolidation exposes as
                // ProjectNameSharedStringID. Only the ID is returned; no shared-string object is
                // resolved.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.IDProjectNameSharedString);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDXMLObjectDefinition
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDXMLObjectDefinition
        {
            get
            {
                OnAccess();
                // Returns the raw definition ID only. Unlike XMLObjectDefinition on the live
                // object, no XMLTypes lookup takes place.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.IDXMLObjectDefinition);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDApplicationBookingStore
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDApplicationBookingStore
        {
            get
            {
                OnAccess();
                // Parent ID as recorded in this entry. It is a plain read and runs none of the
                // parent handling that the live object's setter triggers.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.IDApplicationBookingStore);
            }
        }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Property XML
        /// </summary>
        /// -------------------------------------------------------------------
        public string XML
        {
            get
            {
                OnAccess();
                // Returns the XML text recorded in this entry, read the same way as every other
                // getter here.
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation.Properties.XML);
            }
        }

    }
}
