/*
 * Exposes one past revision of an authorization setting value as read-only properties: the setting
 * id, the authorization object id and the string value. Each getter calls OnAccess first and then
 * reads from RawData using the AuthorizationSettingValue descriptor's property keys. As a result,
 * the history shares the live object's property layout.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Contains historical data of a single AuthorizationSettingValue.	
	/// </summary>
    public class AuthorizationSettingValueHistory : HistoryBase
    {
        internal AuthorizationSettingValueHistory(DataObjectBase parent) : base(parent) { }



        #region Construction




        #endregion




        #region Checkin/out




        #endregion




        #region Loading





        #endregion




        #region Accept Changes




        #endregion


        #region Methods









        #endregion


        /// <summary>
        /// Gets the SettingID of AuthorizationSettingValue.
        /// </summary>
        public ZalneZa.Common.ObjectId IDSetting
        {
            get
            {
                // OnAccess is called ahead of the read in every getter here; a new getter should
                // keep the same order.
                OnAccess();
                return RawData.GetValue<ObjectId>(Common.Metadata.ObjectDescriptors.AuthorizationSettingValue.Properties.IDSetting);
            }
        }

        /// <summary>
        /// Gets the AuthorizationObjectID of AuthorizationSettingValue.
        /// </summary>
        public ZalneZa.Common.ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(Common.Metadata.ObjectDescriptors.AuthorizationSettingValue.Properties.IDAuthorizationObject);
            }
        }

        /// <summary>
        /// Gets the Value of AuthorizationSettingValue.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.AuthorizationSettingValue.Properties.Value);
            }
        }



    }
}
