using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents values of all attributes (scalar properties) for Project Dimension Attribute object for bulk loading.
    /// </summary>
    public sealed class ProjectDimensionAttributeBulkData : BulkDataBase
    {
        #region Private Methods

        /// <summary>
        /// The 14 passed to the base is the row width, so it must cover every ordinal index this
        /// class reads or writes, the highest of which is 12 in InitializeDefaultValues.
        /// </summary>
        internal ProjectDimensionAttributeBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(14, parentIndex, parentGetter)
        {}

        #endregion


        #region Child Properties

        #region IDDimension

        /// <summary>
        /// Gets and sets value of property IDDimension in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property identifies a dimension in this project, for which this dimension attribute exists. (For example, a dimension attribute for dimension Account can have information: Plan Type, Financial Category etc.)
        /// 	Dimension attribute cubes are organized around dimensions within projects so a dimension needs to be selected first before this dimension attribute object can be created.
        /// 	All shared projects (projects that share dimensions with a base project) can automatically use dimension attributes created in the base project.
        /// 
        /// </summary>
        public ObjectId IDDimension
        {
            // The cast is a direct unbox, so reading this before it has been assigned fails unless
            // the base fills the slot; unlike ProjectCacheTypeID it does not go through
            // DataConversion.
            get { return (ObjectId) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDDimension.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDDimension.OrdinalIndex] = value; }
        }
        
        #endregion IDDimension


        #region CubeName

        /// <summary>
        /// Gets and sets value of property CubeName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	Specifies the name of the dimension attribute cube that is being created for this dimension attribute object.
        /// 	The Dimension Attribute Cube holds the selected Primary dimension attribute in its 1st dimension.
        /// 	The Secondary dimension attribute will be the 2nd dimension of this dimension attribute cube.
        /// 	If only the Primary dimension attribute is selected then the Dimension attribute cube is created with one dimension.
        /// 
        /// </summary>
        public string CubeName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.CubeName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.CubeName.OrdinalIndex] = value; }
        }
        
        #endregion CubeName


        #region DimensionName

        /// <summary>
        /// Gets and sets value of property DimensionName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property specifies the name of the metadata dimension that is being created for this dimension attribute object.
        /// 	One metadata dimension is created for the Primary dimension attribute. 
        /// 	Optionally another measure with the Secondary dimension attribute can be created as well.
        /// 
        /// </summary>
        public string DimensionName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.DimensionName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.DimensionName.OrdinalIndex] = value; }
        }
        
        #endregion DimensionName


        #region LastAccess

        /// <summary>
        /// Gets and sets value of property LastAccess in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	Specifies a DateTime date and time stamp when a dimension attribute cube was last queried by a user.
        /// 	This property is used in unloading Project cubes from memory if they haven't been access for a specified length of time.
        /// 
        /// </summary>
        public DateTime LastAccess
        {
            // This slot is defaulted to DateTime.Now when defaults are applied, so the cast holds
            // for a row whose LastAccess was never set.
            get { return (DateTime) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.LastAccess.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.LastAccess.OrdinalIndex] = value; }
        }
        
        #endregion LastAccess


        #region DisplayLevel

        /// <summary>
        /// Gets and sets value of property DisplayLevel in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	When using dimension attributes to create alias levels in a hierarchy this property is used.
        /// 	
        /// 	Indicates the on which level of a hierarchy that this dimension attribute cube will be used during Alias level calculation.
        /// 	For example, a dimension attribute cube with account attribute names is to be shown on level 3. This property's value would be the 3 (the level of the alias column in the hierarchy table) on which this alias cube would be used in dimension translation (0 based).
        /// 
        /// </summary>
        public int DisplayLevel
        {
            // Defaulted to 0 when defaults are applied, so an unset row reads level 0, which by
            // the description is the first level.
            get { return (int) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.DisplayLevel.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.DisplayLevel.OrdinalIndex] = value; }
        }
        
        #endregion DisplayLevel


        #region IsAttributeCache

        /// <summary>
        /// Gets and sets value of property IsAttributeCache in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	A flag that indicates whether this project dimension attribute item is controlled by the dimension attribute caching competent.
        /// 	Only the project dimension attribute items capable of caching marked as true via this flag will be potentially unloaded from memory.
        /// 	By default a dimension attribute cube participates in the dimension attribute cache. Specific binary objects might not like to be controlled in this away and thus this flag should be set to false.
        /// 	Participating dimension attribute cube is one that supports reloading from LLB database and thus can be potentially unloaded from the memory.
        /// 
        /// </summary>
        public bool IsAttributeCache
        {
            // Defaulted to false when defaults are applied, so a row opts out of the attribute
            // cache unless this is set to true.
            get { return (bool) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IsAttributeCache.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IsAttributeCache.OrdinalIndex] = value; }
        }
        
        #endregion IsAttributeCache


        #region PrimaryAttributeCubeName

        /// <summary>
        /// Gets and sets value of property PrimaryAttributeCubeName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property is used only for dimension attributes not populated from the system. On a primary attribute level this property specifies a cube name. Values for all the members will be provided by this cube.
        /// 	Cube that will be used as a source for dimension attribute information for the primary dimension attribute column. Possible values are mainly: Currencies, CurrencyTypes, Months, Scenarios, Periods, Years, Transactions, WorkDaysPerMonth and any dimension in the base project corresponding to the shared dimension (if there is a primary member property behind it).
        /// 	If this cube holds alias information about members in the IfConnect metadata dimension object (primary attribute name column is a member property on the metadata dimension object).
        /// 
        /// </summary>
        public string PrimaryAttributeCubeName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeCubeName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeCubeName.OrdinalIndex] = value; }
        }
        
        #endregion PrimaryAttributeCubeName


        #region PrimaryAttributeFieldName

        /// <summary>
        /// Gets and sets value of property PrimaryAttributeFieldName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property is used only for dimension attributes not populated from the system. On a primary attribute level this property specifies a field name contained in the PrimaryAttributeCubeName. Values for all the members will be provided by this field.
        /// 	The field within the Primary attribute cube (if defined) that will be used to describe the current dimension on the primary dimension attribute level. 
        /// 	For possible values see PrimaryAttributeCubeName property above.
        /// 
        /// </summary>
        public string PrimaryAttributeFieldName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeFieldName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeFieldName.OrdinalIndex] = value; }
        }
        
        #endregion PrimaryAttributeFieldName


        #region SecondaryAttributeCubeName

        /// <summary>
        /// Gets and sets value of property SecondaryAttributeCubeName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property is used only for dimension attributes not populated from the system. On a secondary attribute level this property specifies a cube name. Values for all the members will be provided by this cube.
        /// 	
        /// 	The source of dimension attribute information for the secondary dimension attribute column. This property determines the name of the cube.
        /// 	If this cube holds alias information about members in the IfConnect metadata dimension object (secondary attribute name column is a member property on the metadata dimension object).
        /// 
        /// </summary>
        public string SecondaryAttributeCubeName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeCubeName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeCubeName.OrdinalIndex] = value; }
        }
        
        #endregion SecondaryAttributeCubeName


        #region SecondaryAttributeFieldName

        /// <summary>
        /// Gets and sets value of property SecondaryAttributeFieldName in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property is used only for dimension attributes not populated from the system. On a secondary attribute level this property specifies a field name contained in the SecondaryAttributeCubeName. Values for all the members will be provided by this field.
        /// 	The source of dimension attribute information for the secondary dimension alias column. This value determines which column of the above mentioned cube should be used to describe the current dimension on the secondary dimension attribute level. 
        /// 
        /// </summary>
        public string SecondaryAttributeFieldName
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeFieldName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeFieldName.OrdinalIndex] = value; }
        }
        
        #endregion SecondaryAttributeFieldName


        #region ProjectCacheTypeID

        /// <summary>
        /// Provides access to value of property ProjectCacheTypeID in Project Dimension Attribute object for bulk loading.
        /// </summary>
        public ObjectId ProjectCacheTypeID
        {
            // Read through DataConversion.ToObjectId rather than a cast, so the slot may hold a
            // value that is not already an ObjectId, such as an unset one.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectCacheType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectCacheType.OrdinalIndex] = value; }
        }
        
        #endregion ProjectCacheTypeID


        #region RefreshDefinition

        /// <summary>
        /// Gets and sets value of property RefreshDefinition in Project Dimension Attribute object.
        /// 
        /// Description
        /// 	This property provides the actual mapping from the XMLA standards to the LLB Project Dimension Attribute metadata definition.
        /// 	
        /// 	The property is used only for dimension attributes with a source on a web service.
        /// 	The property specifies the string in XML form that is the metadata definition of a web service dimension attribute object.
        /// 	The metadata definition specifies all the information that is needed to provide the dimension attribute information. The String metadata definition is passed in the XMLA RefreshData tag as a "PartitionWS" partition source web service (flagged with format= "PartitionWS") in the XMLA standard.
        /// 	This string does not have to provide all the information associated with this Project Cube Database item. This is provide only the specific parsable string that would instruct the OLAP query to construct cube or update data.
        /// 	The objects of a specific type are encoded into the string in a way where the number of the occurrences is not fixed. 
        /// 	For example one WS cube can have multiple WS dimensions. The count of these dimensions depends of the dimension attribute refresh definition.
        /// 	
        /// 	(Justify) effectively would do the same as the BI Toggle setting but might be more useful where the planning toggle would be on and the BI toggle would be off.
        /// 
        /// </summary>
        public string RefreshDefinition
        {
            get { return (string) Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.RefreshDefinition.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.RefreshDefinition.OrdinalIndex] = value; }
        }
        
        #endregion RefreshDefinition


        #region IDProjectAlias

        /// <summary>
        /// Provides access to value of property IDProjectAlias in Project Dimension Attribute object for bulk loading.
        /// </summary>
        public ObjectId IDProjectAlias
        {
            // Read through DataConversion.ToObjectId like ProjectCacheTypeID, so an unset slot is
            // converted rather than cast.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectAlias.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectAlias.OrdinalIndex] = value; }
        }
        
        #endregion IDProjectAlias

        #endregion Child Properties
        
        
        #region Framework Integration

        /// <exclude/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectDimensionAttribute; }
        }

        /// <exclude/>
        protected override void InitializeDefaultValues()
        {
            // These raw indexes must agree with the ordinal indexes of the descriptor: 4 holds
            // LastAccess, 5 DisplayLevel, 6 IsAttributeCache and 12 a string property. Reordering
            // the descriptor without updating them would put defaults into the wrong slots.
            Data[4] = DateTime.Now;
            Data[5] = 0;
            Data[6] = false;
            Data[12] = string.Empty;
        }

        /// <exclude/>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {}
        
        #endregion Framework Integration
    }
}
