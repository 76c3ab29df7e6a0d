using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// Encapsulates a group of features. Features are grouped by installation tools.
	/// </summary>
	[DebuggerDisplay("{_name,nq}")]
	public class FeatureGroup
	{
		#region Fields

		private readonly string _name;
		private readonly int _hashCode;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FeatureGroup"/> class.
		/// </summary>
		/// <param name="name">Name of the group</param>
		public FeatureGroup(string name)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("name", name);
			_name = name;
			// The hash is computed from the lower-cased name so that it matches the
			// case-insensitive Equals; "Custom" and "CUSTOM" hash the same.
			_hashCode = _name.ToLower().GetHashCode();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the name of the group.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		private IEnumerable<IFeature> KnownMembers
		{
			get
			{
				return KnownFeatures.All.Where(f => object.Equals(this, f.Group));
			}
		}

		#endregion

		#region System.Object Overrides

		/// <summary>
		/// Determines whether this <see cref="FeatureGroup"/> instance is equal to the specified <see cref="Object"/>.
		/// </summary>
		/// <returns>
		/// <c>true</c> if both objects are the same instance, or if obj is value-wise equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="obj">The object to compare with this instance.</param>
		public override bool Equals(object obj)
		{
			var instance = obj as FeatureGroup;
			if (instance == null) { return false; }
			// Names are compared invariantly and ignoring case, so groups that differ only in case
			// are equal.
			bool result = string.Equals(_name, instance._name, StringComparison.InvariantCultureIgnoreCase);
			return result;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// Hash code for this instance of the object.
		/// </returns>
		public override int GetHashCode()
		{
			return _hashCode;
		}

		#endregion
	}
}
