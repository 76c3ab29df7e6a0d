namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	/// Defines the object selection settings.
	/// </summary>
	[DataContract]
	public class SelectionSettings
	{
		/// <summary>
		/// Every public constructor chains here, so Type is fixed at construction and CustomFilters
		/// is never null.
		/// </summary>
		private SelectionSettings(SelectionType type)
		{
			Type = type;
			CustomFilters = new List<string>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public SelectionSettings(SelectionSettings settings) : this(settings.Type)
		{
			Id = settings.Id;
			// The Ids list is assigned by reference, so this copy and the source share one list.
			Ids = settings.Ids;
			Name = settings.Name;
			Property = settings.Property;
			// Property and Property2 are not data members, so after deserialization only
			// PropertyCondition carries them; copying it keeps the prepared condition.
			Property2 = settings.Property2;
			PropertyCondition = settings.PropertyCondition;
			SpecialSelectType = settings.SpecialSelectType;
			AuthorizationObjectId = settings.AuthorizationObjectId;
			// A new list, so filters added to the copy do not change the source.
			CustomFilters = new List<string>(settings.CustomFilters);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		public SelectionSettings() : this(SelectionType.SelectAll)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="id">The identifier.</param>
		public SelectionSettings(ObjectId id) : this(SelectionType.SelectById)
		{
			Id = id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="ids">The IDs.</param>
		public SelectionSettings(IEnumerable<ObjectId> ids) : this(SelectionType.SelectByIds)
		{
			Ids = new List<ObjectId>(ids);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public SelectionSettings(string name) : this(SelectionType.SelectByName)
		{
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="property">The property to be used for selection.</param>
		/// <param name="propertyValue">The value of the property.</param>
		public SelectionSettings(PropertyDescriptor property, string propertyValue) : this(SelectionType.SelectByProperty)
		{
			Property = new KeyValuePair<PropertyDescriptor, string>(property, propertyValue);
			// Builds the condition with short identifiers; call PreparePropertyCondition(true)
			// later to rebuild it with full identifiers.
			PreparePropertyCondition(false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="property1">The first property to be used for selection.</param>
		/// <param name="propertyValue1">The value of the first property.</param>
		/// <param name="property2">The second property to be used for selection.</param>
		/// <param name="propertyValue2">The value of the second property.</param>
		public SelectionSettings(PropertyDescriptor property1, string propertyValue1, PropertyDescriptor property2, string propertyValue2)
			: this(SelectionType.SelectByProperties)
		{
			Property = new KeyValuePair<PropertyDescriptor, string>(property1, propertyValue1);
			Property2 = new KeyValuePair<PropertyDescriptor, string>(property2, propertyValue2);
			// One condition joins both properties with AND.
			PreparePropertyCondition(false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="selectType">The special select type.</param>
		/// <param name="id">The identifier.</param>
		public SelectionSettings(SpecialSelectType selectType, ObjectId id) : this(SelectionType.SelectSpecial)
		{
			SpecialSelectType = selectType;
			Id = id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionSettings"/> class.
		/// </summary>
		/// <param name="authorizationObjectId">The authorization object identifier.</param>
		/// <param name="id">The identifier of the secured object.</param>
		public SelectionSettings(ObjectId authorizationObjectId, ObjectId id) : this(SelectionType.SelectAuthorizationObjects)
		{
			AuthorizationObjectId = authorizationObjectId;
			Id = id;
		}

		/// <summary>
		/// Gets the selection type.
		/// </summary>
		/// <remarks>
		/// The value of this property is set by constructors.
		/// </remarks>
		[DataMember]
		public SelectionType Type { get; private set; }

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		[DataMember]
		public ObjectId Id { get; private set; }

		/// <summary>
		/// Gets the IDs.
		/// </summary>
		[DataMember]
		public List<ObjectId> Ids { get; private set; }

		/// <summary>
		/// Gets the name.
		/// </summary>
		[DataMember]
		public string Name { get; private set; }

		/// <summary>
		/// Gets the first property.
		/// </summary>
		public KeyValuePair<PropertyDescriptor, string> Property { get; private set; }

		/// <summary>
		/// Gets the second property.
		/// </summary>
		public KeyValuePair<PropertyDescriptor, string> Property2 { get; private set; }

		/// <summary>
		/// Gets the prepared property condition.
		/// </summary>
		[DataMember]
		public string PropertyCondition { get; private set; }

		/// <summary>
		/// Gets the custom filters.
		/// </summary>
		[DataMember]
		public List<string> CustomFilters { get; private set; }

		/// <summary>
		/// Gets the special select type.
		/// </summary>
		[DataMember]
		public SpecialSelectType SpecialSelectType { get; private set; }

		/// <summary>
		/// Gets the authorization object identifier.
		/// </summary>
		[DataMember]
		public ObjectId AuthorizationObjectId { get; private set; }

		/// <summary>
		/// Prepares the property conditions.
		/// </summary>
		/// <param name="useFullIdentifiers">If set to <see langword="true" /> use full identifiers.</param>
		public void PreparePropertyCondition(bool useFullIdentifiers)
		{
			// Separate checks, but Type holds one value, so at most one branch runs. For other
			// selection types PropertyCondition is left as it is.
			if (Type == SelectionType.SelectByProperty)
			{
				// Example: Identifier "Name" and value "O'Brien" give Name='O''Brien'.
				PropertyCondition = string.Format("{0}='{1}'", useFullIdentifiers ? Property.Key.FullIdentifier : Property.Key.Identifier, FixString(Property.Value));
			}
			if (Type == SelectionType.SelectByProperties)
			{
				PropertyCondition = string.Format(
					"{0}='{1}' AND {2}='{3}'",
					useFullIdentifiers ? Property.Key.FullIdentifier : Property.Key.Identifier,
					FixString(Property.Value),
					useFullIdentifiers ? Property2.Key.FullIdentifier : Property2.Key.Identifier,
					FixString(Property2.Value));
			}
		}

		/// <summary>
		/// Null, empty or whitespace values are returned unchanged; string.Format renders null as
		/// empty text, giving Name=''.
		/// </summary>
		private static string FixString(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return value;
			}

			// Doubles each single quote so the value cannot end the quoted literal early.
			return value.Replace("'", "''");
		}
	}
}
