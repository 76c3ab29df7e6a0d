using System;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	/// <summary>
	/// An extended property of a repository object, keyed by its normalised name (see CreateID).
	/// </summary>
	sealed class Property : IProperty
	{
		private DataObjectBase parent;
		private AlnoLix.Tree.Property property;

		public event EventHandler<PropertyEventArgs> ValueChanged;

		public Property(DataObjectBase dwParent, AlnoLix.Tree.Property dwProperty)
		{
			this.parent = dwParent;
			this.property = dwProperty;
		}

		/// <summary>
		/// The key form of a property name: the repository compares property names without case.
		/// </summary>
		internal static string CreateID(string name)
		{
			return name.ToUpperInvariant();
		}

		public string ID
		{
			get { return CreateID(property.PropertyName); }
		}

		public string Name
		{
			get { return property.PropertyName; }
		}

		/// <summary>
		/// The repository's property rows carry no description.
		/// </summary>
		public string Description
		{
			get { return string.Empty; }
		}

		public string Value
		{
			get { return property.Value; }
			set
			{
				property.Value = value;
				if (this.ValueChanged != null)
					this.ValueChanged(this, new PropertyEventArgs(this));
			}
		}
	}
}
