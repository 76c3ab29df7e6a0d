using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project variable role value data collection
    /// ProjectVariableRoleValueBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableRoleValueBulk : BulkCollection
    {
        /// <summary>
        /// ProjectVariableRoleValueBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableRoleValueBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project variable role value data adder
        /// </summary>
        /// <returns>The new project variable role value data added</returns>
        public ProjectVariableRoleValueBulkData AddData()
        {
            // The new role value inherits the parent slot index given to this collection, which is
            // 1 when created by ProjectVariableBulkData.
            var newData = new ProjectVariableRoleValueBulkData(ParentIndex, ParentGetter);
            // Appending happens before the caller sets fields, so each added record is sent even
            // if it is left unset.
            Append(newData);
            return newData;
        }
    }
}
