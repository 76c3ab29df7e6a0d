/*
 * Exposes one archived version of a model script as read-only values. Each getter calls OnAccess
 * first and then reads its value from RawData through one of five private descriptors, at
 * positions 1 to 5. The internal constructor only passes the parent data object on to HistoryBase,
 * so instances are built inside this assembly.
 */
#region

using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;

using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelScriptHistory : HistoryBase
    {
        #region Members
        /// <summary>
        /// Getters pick their value only by the descriptor they pass to RawData.GetValue, so
        /// changing a name or position here changes what that getter returns. The fourth argument
        /// is 0 for the id and the flag and a positive size for the three strings.
        /// </summary>
        private static readonly PropertyDescriptor IDModelPropertyDescriptor = new PropertyDescriptor("IDModel", 1, false, 0);
        private static readonly PropertyDescriptor NamePropertyDescriptor = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor DescriptionPropertyDescriptor = new PropertyDescriptor("Description", 3, true, 200);
        private static readonly PropertyDescriptor IsSubMainPropertyDescriptor = new PropertyDescriptor("IsSubMain", 4, false, 0);
        private static readonly PropertyDescriptor ScriptPropertyDescriptor = new PropertyDescriptor("Script", 5, true, 1073741823);
        #endregion

        #region Constructors
        internal ModelScriptHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        public ObjectId IDModel
        {
            get
            {
                // OnAccess runs before every read in this class, so no value is taken from RawData
                // without it.
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ModelScriptHistory.IDModelPropertyDescriptor);
            }
        }

        public string Name
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptHistory.NamePropertyDescriptor);
            }
        }

        public string Description
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptHistory.DescriptionPropertyDescriptor);
            }
        }

        public bool IsSubMain
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(ModelScriptHistory.IsSubMainPropertyDescriptor);
            }
        }

        public string Script
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptHistory.ScriptPropertyDescriptor);
            }
        }
        #endregion
    }
}
