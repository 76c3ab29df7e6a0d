#region Using Directives

using System;

using ZalneZa.Common;

using ZalneZa.Repository.Common.Metadata;

#endregion

// Resharper disable ConvertToAutoProperty
// Resharper disable ConvertToConstant
// Resharper disable ConvertToLambdaExpression
// Resharper disable ConvertClosureToMethodGroup
// Resharper disable RedundantStringFormatCall
// Resharper disable DoNotCallOverridableMethodsInConstructor
// Resharper disable DelegateSubtraction
// Resharper disable UnusedMember.Global
// Resharper disable RedundantArgumentDefaultValue
// Resharper disable RedundantToStringCall
// Resharper disable PartialTypeWithSinglePart
// Resharper disable NotResolvedInText

namespace ZalneZa.Repository.Metadata.Objects
{
    #region SsoManualUserPropertyValueHistory

    /// <summary>
    /// Manual SSO user property value history object.
    /// </summary>
    public class SsoManualUserPropertyValueHistory : HistoryBase
    {
        #region Constructor

        /// <summary>
        /// Holds a past state of the parent's data; only getters are exposed, so history entries
        /// cannot be changed.
        /// </summary>
        internal SsoManualUserPropertyValueHistory(DataObjectBase parent) : base(parent)
        {
            // does nothing
        }

        #endregion // Constructor

        #region Properties

        #region IDSsoPropertyDefinition
        /// <summary>
        /// The identifier of the SSO property definition this instance references.
        /// </summary>
        public ObjectId IDSsoPropertyDefinition
        {
            get
            {
                // OnAccess runs before every read so the entry's data is in place before RawData
                // is queried.
                OnAccess();
                // Values are read with the live object's property descriptors, so history and
                // current object share one column layout.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDSsoPropertyDefinition);
            }
        }
        #endregion // IDSsoPropertyDefinition
        #region IDCombAuthObj
        /// <summary>
        /// The identifier of the combined authorization object this instance references.
        /// </summary>
        public ObjectId IDCombAuthObj
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDCombAuthObj);
            }
        }
        #endregion // IDCombAuthObj
        #region StringValue
        /// <summary>
        /// Gets the string value.
        /// </summary>
        public string StringValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoManualUserPropertyValue.Properties.StringValue);
            }
        }
        #endregion // StringValue
        #region XmlValue
        /// <summary>
        /// Gets the XML value.
        /// </summary>
        public string XmlValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoManualUserPropertyValue.Properties.XmlValue);
            }
        }
        #endregion // XmlValue
        #region BinaryValue
        /// <summary>
        /// Gets the binary value.
        /// </summary>
        public byte[] BinaryValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Byte[]>(ObjectDescriptors.SsoManualUserPropertyValue.Properties.BinaryValue);
            }
        }
        #endregion // BinaryValue

        #endregion // Properties

    }
    #endregion // SsoManualUserPropertyValueHistory

}
