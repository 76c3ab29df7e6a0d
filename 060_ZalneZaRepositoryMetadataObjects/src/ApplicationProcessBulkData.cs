namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using System;
    using System.Collections.Generic;
    
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A class representing the ApplicationProcess object.
    /// </summary>
    public sealed class ApplicationProcessBulkData :  BulkDataBase
    {
        /// <summary>
        /// Construct of ApplicationProcessBulkData
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationProcessBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(18, parentIndex, parentGetter)
        {
        }
                
        
        /// <summary>
        /// Gets or sets
        /// Id of the Project
        /// </summary>
        public ObjectId IDProject
        {
            get 
            { 
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDProject.OrdinalIndex]); 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDProject.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Name of the Project Process.
        /// </summary>
        public String Name
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Name.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Name.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Additional category that can be associated with the project process
        /// </summary>
        public String Category
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Category.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Category.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Shared string ID for the ProjectProcess.Name column.
        /// </summary>
        public ObjectId NameProjectSharedStringID
        {
            get 
            { 
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDNameProjectSharedString.OrdinalIndex]); 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDNameProjectSharedString.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Shared string ID for the ProjectProcess.Description column.
        /// </summary>
        public ObjectId DescProjectSharedStringID
        {
            get 
            { 
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDDescProjectSharedString.OrdinalIndex]); 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDDescProjectSharedString.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// String that indicates the version of a library against which source code was compiled. Value is like '[Version]-[Edition]'.
        /// </summary>
        public String EngineVersion
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.EngineVersion.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.EngineVersion.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Starting .Net supports side-by-side execution of multiple different versions of the common language runtime (CLR). SourceCodeLanguage content may depend on language version. This field is intended to store a runtime identifier such as , ,... Library itself can be forward referenced to some assembly that only a defined library version knows which can cause missing assemblies in production environment. runtime-version points to the runtime version to run compiled source code.
        /// </summary>
        public String RuntimeVersion
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.RuntimeVersion.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.RuntimeVersion.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Version of the project process. Important to test when updating processes (permanent and/or temporary).
        /// </summary>
        public Int32 Version
        {
            get 
            { 
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Version.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Version.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Type that can be inserted when formulating Descriptor and Definition objects
        /// </summary>
        public Int32 DescriptorType
        {
            get 
            { 
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.DescriptorType.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.DescriptorType.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Type of library to which belongs the process.
        /// </summary>
        public Int32 DefinitionType
        {
            get 
            { 
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.DefinitionType.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.DefinitionType.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Indicates whether the record is the new changed process. Only one new after that it is marked as process. Next time full process is saved.
        /// </summary>
        public Nullable<Boolean> IsNewProcess
        {
            get 
            { 
                // A cast to Nullable<Boolean> gives null for an unset slot, so this column needs
                // no default.
                return (Nullable<Boolean>)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IsNewProcess.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IsNewProcess.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Reference to project content ID
        /// </summary>
        public ObjectId ProjectContentID
        {
            get 
            { 
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDProjectContent.OrdinalIndex]); 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IDProjectContent.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// State of the content item
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get 
            { 
                // The slot is stored as a boxed Int32 and unboxed as Int32 before the enum cast;
                // unboxing straight to the enum could throw if the boxed type is Int32.
                return (ProjectContentState)(Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.ProjectContentState.OrdinalIndex]; 
            }
                    
            set
            {
                // Stored as Int32, not as the enum, so the getter's (Int32) unboxing matches.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.ProjectContentState.OrdinalIndex] = (Int32)value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Protection of the project content item data
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get 
            { 
                return (Boolean)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IsProjectContentProtected.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Link to primary key of the process in XML store
        /// </summary>
        public ObjectId ProcessKey
        {
            get 
            { 
                // Unlike the other ObjectId properties this one casts directly instead of using
                // DataConversion.ToObjectId, so the slot has to hold a boxed ObjectId when read.
                return (ObjectId)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.ProcessKey.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.ProcessKey.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Serialized object of Descriptor object that is part of the compiled process.
        /// </summary>
        public String Descriptor
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Descriptor.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Descriptor.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Serialized object of Definition object that is part of the compiled process.
        /// </summary>
        public String Definition
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Definition.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess.Properties.Definition.OrdinalIndex] = value;
            }
        }
        
        internal override ObjectDescriptor ObjectType 
        { 
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationProcess; } 
        } 
        
        
        
        
        /// <summary>
        /// Raw slot numbers must match the descriptor ordinals. Empty strings fill four string
        /// columns, Int32 zero fills the Version and type columns, and false fills the protection
        /// flag, so getters that unbox don't meet null.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            
            this.Data[2] = string.Empty;
            this.Data[3] = string.Empty;
            this.Data[6] = string.Empty;
            this.Data[7] = string.Empty;
            this.Data[8] = 0;
            this.Data[9] = 0;
            this.Data[10] = 0;
            // A boxed Int32 0 here is what the ProjectContentState getter needs if that column is
            // ordinal 13; 0 reads back as the enum member with value 0.
            this.Data[13] = 0;
            this.Data[14] = false;
        }

        /// <summary>
        /// Left empty: this type adds no child rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
