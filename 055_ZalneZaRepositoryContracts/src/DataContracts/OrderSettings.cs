using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Contracts.DataContracts
{
	/// <summary>
	/// Defines the ordering criteria settings.
	/// </summary>
	[DataContract]
	public class OrderSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrderSettings" /> class.
		/// </summary>
		public OrderSettings()
		{
			Settings = new List<string>();
		}

		/// <summary>
		/// Gets the settings array.
		/// </summary>
		[DataMember]
		public List<string> Settings { get; private set; }

		/// <summary>
		/// Adds a setting for a property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="direction">The order direction.</param>
		public void Add(PropertyDescriptor property, OrderDirection direction = OrderDirection.Ascending)
		{
			// Each entry has the form "Identifier ASC" or "Identifier DESC", and entries stay in
			// the order they were added.
			Settings.Add(string.Format("{0} {1}", property.Identifier, ConvertOrderDirection(direction)));
		}

		private string ConvertOrderDirection(OrderDirection direction)
		{
			// Any direction other than the two below yields an empty string, leaving an entry such
			// as "Identifier " with no direction.
			switch (direction)
			{
				case OrderDirection.Ascending:
					return "ASC";

				case OrderDirection.Descending:
					return "DESC";
			}
			// default: must not happen
			return string.Empty;
		}
	}
}
