/*
 * Builds and holds a deduplicated, sorted list of member properties read from the levels of a
 * hierarchy. ReadProperties clears the list and walks each level's member properties. It drops
 * entries that the alias capabilities or the application type exclude, and skips unique names
 * already added by using the string indexer. It sorts the result at the end, and the indexers and
 * counts then read that list.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel.Olap;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ILevels = Torvodex.Olap.ObjectModel.ILevels;

namespace QuaneRa.Designers
{
	internal class DatabaseMemberProperties
	{
		private List<DatabaseMemberProperty> _properties = new List<DatabaseMemberProperty>();

		public int Count
		{
			get { return _properties.Count; }
		}

		public int GetCount(Func<DatabaseMemberProperty, bool> predicate)
		{
			return _properties.Count(predicate);
		}

		public ReadOnlyCollection<DatabaseMemberProperty> Items
		{
			// The collection wraps the live list, so a later ReadProperties call also changes what
			// an earlier returned collection shows.
			get { return new ReadOnlyCollection<DatabaseMemberProperty>(_properties); }
		}

		public DatabaseMemberProperty this[int index]
		{
			get
			{
				if ((index < 0) || (index >= _properties.Count))
				{
					throw new IndexOutOfRangeException("Property with specified index does not exist.");
				}

				return _properties[index];
			}
		}

		public DatabaseMemberProperty this[string uniqueName]
		{
			get
			{
				if (String.IsNullOrEmpty(uniqueName))
				{
					throw new ArgumentNullException("Property unique name cannot be empty.");
				}

				foreach (var property in _properties)
				{
					// The match ignores case, so "Key" and "KEY" find the same property; with no
					// match the indexer returns null.
					if (String.Compare(property.UniqueName, uniqueName, true) == 0)
					{
						return property;
					}
				}

				return null;
			}
		}

		public void ReadProperties(ILevels levels, IDatabaseAliasCapabilities capabilities, IApplicationContext appContext)
		{
			_properties.Clear();

			// The list was cleared first, so null levels or capabilities leave it empty rather
			// than holding the previous results.
			if ((levels == null) || (capabilities == null))
			{
				return;
			}

			bool hasKeyProperty = capabilities.HasPropertyKEY;
			bool hasNameProperty = capabilities.HasPropertyNAME;
			bool hasIdProperty = capabilities.HasPropertyID;

			foreach (var level in levels)
			{
				foreach (var levelProperty in level.MemberProperties)
				{
					// Skip empty unique name
					if (String.IsNullOrEmpty(levelProperty.UniqueName)) continue;

					// These checks are case-sensitive, so only the exact upper-case names KEY,
					// NAME and ID are filtered out when the capability is missing.
					if (!hasKeyProperty && levelProperty.UniqueName.CompareTo("KEY") == 0) continue;
					if (!hasNameProperty && levelProperty.UniqueName.CompareTo("NAME") == 0) continue;
					if (!hasIdProperty && levelProperty.UniqueName.CompareTo("ID") == 0) continue;
					if (appContext.ApplicationInfo.Type == ApplicationType.Mondrian && (levelProperty.PropertyType == MemberPropertyType.Property)) continue;

					// The duplicate check goes through the case-insensitive indexer, so the first
					// level that carries a name wins and later levels with the same name are
					// dropped.
					if (this[levelProperty.UniqueName] != null) continue;

					_properties.Add(new DatabaseMemberProperty(levelProperty.UniqueName, levelProperty.DisplayName, levelProperty.DataType, levelProperty.PropertyType));
				}
			}

			// Properties of the same type sort by caption. Otherwise Caption properties come
			// first, then Extra, then Property.
			_properties.Sort((dmp1, dmp2) => (dmp1.PropertyType == dmp2.PropertyType) ? dmp1.Caption.CompareTo(dmp2.Caption) : CompareMemberPropertyTypes(dmp1, dmp2));
		}

		/// <summary>
		/// For example, Extra against Property gives -1, and Property against Caption gives 1
		/// because the second argument is a Caption. Pairs of types not ranked here compare as
		/// equal.
		/// </summary>
		private static int CompareMemberPropertyTypes(DatabaseMemberProperty first, DatabaseMemberProperty second)
		{
			if (first.PropertyType == MemberPropertyType.Caption)
			{
				return -1;
			}

			if (second.PropertyType == MemberPropertyType.Caption)
			{
				return 1;
			}

			if ((first.PropertyType == MemberPropertyType.Extra) && (second.PropertyType == MemberPropertyType.Property))
			{
				return -1;
			}

			if ((first.PropertyType == MemberPropertyType.Property) && (second.PropertyType == MemberPropertyType.Extra))
			{
				return 1;
			}

			return 0;
		}
	}
}
