using System;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents one row in history of <see cref="ProjectVariableValue"/> object.
    /// </summary>
    [DesignScript]
    public class ProjectVariableValueHistory : HistoryBase
    {

        #region Constructors


        /// <summary>
        /// Creates new instance of object
        /// </summary>
        /// <param name="parent">Parent object (the owner of object)</param>
        internal ProjectVariableValueHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion


        #region Properties getters and setters


        #region IDUser
        /// <summary>
        /// IDUser value for row in current state of history
        /// </summary>
        public ObjectId IDUser
        {
            // Every getter calls OnAccess before reading the raw data. The values are read through
            // the ProjectVariableValue property descriptors, because a history row keeps the
            // columns of that object type.
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariableValue.Properties.IDUser);
            }
        }
        #endregion


        #region IDProjectVariable
        /// <summary>
        /// IDProjectVariable value for row in current state of history
        /// </summary>
        public ObjectId IDProjectVariable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariableValue.Properties.IDProjectVariable);
            }
        }
        #endregion


        #region Content
        /// <summary>
        /// String value for row in current state of history
        /// </summary>
        public string Content
        {
            get
            {
                OnAccess();
                // This is the Content the value held in this row's state, which may differ from
                // the current value.
                return RawData.GetValue<string>(ObjectDescriptors.ProjectVariableValue.Properties.Content);
            }
        }
        #endregion


        #endregion
    }
}
