/*
 * History support for SsoGlobalPropertyValue: the collection type creates each entry through the
 * repository factory, and each entry exposes read-only values recorded for the object. Each getter
 * calls OnAccess before reading RawData. The keys come from the live SsoGlobalPropertyValue
 * descriptor, so history fields line up with the live object's properties.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Security;

using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


using MSize = System.Drawing.Size;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of history objects for SsoGlobalPropertyValue object
	/// </summary>
	public class SsoGlobalPropertyValueHistories : HistoryCollectionBase<SsoGlobalPropertyValueHistory>
	{
		/// <summary>
		/// CreateHistory method.
		/// </summary>
		/// <returns> New history instance of SsoGlobalPropertyValue.</returns>
		protected override SsoGlobalPropertyValueHistory CreateHistory()
		{
			// Creation goes through the repository factory with this collection's Parent, so each
			// entry belongs to the same repository and object as the collection.
			return Repository.Factory.CreateSsoGlobalPropertyValueHistory(Repository, this.Parent);
		}
	}

	/// <summary>
	/// SsoGlobalPropertyValueHistory collection member
	/// </summary>
	public class SsoGlobalPropertyValueHistory : HistoryBase
	{
		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoGlobalPropertyValueHistory" /> class.
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		internal SsoGlobalPropertyValueHistory(DataObjectBase parent) : base(parent)
		{ }
		#endregion

        /// <summary>
        /// Unlike the live object, only the raw definition id is exposed here; no
        /// SsoPropertyDefinition lookup is made, and there is no setter.
        /// </summary>
        public ObjectId IDSsoPropertyDefinition { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoGlobalPropertyValue.Properties.IDSsoPropertyDefinition); } }
        public string StringValue { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.SsoGlobalPropertyValue.Properties.StringValue); } }
        public string XmlValue { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.SsoGlobalPropertyValue.Properties.XmlValue); } }
        /// <summary>
        /// Read with the same property descriptor as the live BinaryValue, so both return the same
        /// field.
        /// </summary>
        public byte[] BinaryValue { get { OnAccess(); return RawData.GetValue<byte[]>(ObjectDescriptors.SsoGlobalPropertyValue.Properties.BinaryValue); } }
    }
}
