/*
 * Read-only history snapshot of an SsoCustomGroupPropertyValue. It exposes the property definition
 * id, the parent id, and the string, XML and binary values as they stood in one revision. Each
 * getter calls OnAccess and then reads its field from RawData with the SsoCustomGroupPropertyValue
 * descriptors. There are no setters, so the snapshot cannot be changed through this type.
 */
using System;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using OR = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// SSOロール(SSO)プロパティ値履歴
    /// </summary>
    public class SsoCustomGroupPropertyValueHistory : HistoryBase
    {
        /// <summary>
        /// Only this assembly constructs a snapshot. The parent is the data object whose history is
        /// read.
        /// </summary>
        internal SsoCustomGroupPropertyValueHistory(DataObjectBase parent):base(parent) { }
        
        /// <summary>
        /// SSOプロパティ定義ID
        /// </summary>
        public ZalneZa.Common.ObjectId IDSsoPropertyDefinition
        {
            get
            {
                // OnAccess comes before every read in this class, so the base class can prepare
                // RawData before any field is taken from it.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupPropertyValue.Properties.IDSsoPropertyDefinition);
            }
        }

        /// <summary>
        /// SSOロール(SSO)ID
        /// </summary>
        public ZalneZa.Common.ObjectId IDCombAuthObj
        {
            get
            {
                OnAccess();
                // This is the same field that the live object's IsMyParent compares against, here
                // read from the snapshot's revision.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupPropertyValue.Properties.IDCombAuthObj);
            }
        }

        /// <summary>
        /// 文字列値
        /// </summary>
        public string StringValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.String>(OR.SsoCustomGroupPropertyValue.Properties.StringValue);
            }
        }

        /// <summary>
        /// XML値
        /// </summary>
        public string XmlValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.String>(OR.SsoCustomGroupPropertyValue.Properties.XmlValue);
            }
        }

        /// <summary>
        /// BINARY値
        /// </summary>
        public byte[] BinaryValue
        {
            get
            {
                OnAccess();
                // Binary values are returned as the array held in RawData, and no copy is made
                // here.
                return RawData.GetValue<System.Byte[]>(OR.SsoCustomGroupPropertyValue.Properties.BinaryValue);
            }
        }

    }
}
