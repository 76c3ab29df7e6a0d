/*
 * Exposes one archived version of a model script parameter as read-only values. Each getter calls
 * OnAccess and then reads RawData through a private descriptor; positions 1 to 4, names and flags
 * repeat those of ModelScriptParameter's public descriptors.
 */
#region

using ZalneZa.Common;
using ZalneZa.Repository.Common;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelScriptParameterHistory : HistoryBase
    {
        #region Members
        /// <summary>
        /// These duplicate ModelScriptParameter's descriptors rather than referencing them, so a
        /// position changed in one class is not picked up by the other.
        /// </summary>
        private static readonly PropertyDescriptor IDModelScriptPropertyDescriptor = new PropertyDescriptor("IDModelScript", 1, false, 0);
        private static readonly PropertyDescriptor NamePropertyDescriptor = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor DescriptionPropertyDescriptor = new PropertyDescriptor("Description", 3, true, 200);
        private static readonly PropertyDescriptor ValuePropertyDescriptor = new PropertyDescriptor("Value", 4, true, 255);
        #endregion

        #region Constructors
        internal ModelScriptParameterHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        public ObjectId IDModelScript
        {
            get
            {
                // OnAccess precedes each read, as in every getter of this class.
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ModelScriptParameterHistory.IDModelScriptPropertyDescriptor);
            }
        }

        public string Name
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptParameterHistory.NamePropertyDescriptor);
            }
        }

        public string Description
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptParameterHistory.DescriptionPropertyDescriptor);
            }
        }

        public string Value
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ModelScriptParameterHistory.ValuePropertyDescriptor);
            }
        }
        #endregion
    }
}
