using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// Encapsulates feature status.
	/// </summary>
	public sealed class FeatureStatus
	{
		#region Fields

		private readonly FeatureStatusType _type;
		private readonly Exception _cause;
		private List<KeyValuePair<string, string>> _extendedStatus;
		/// <summary>
		/// A shared empty array is returned until the first AddExtendedInfo call, so statuses
		/// without entries allocate no list.
		/// </summary>
		private static readonly IEnumerable<KeyValuePair<string, string>> EmptyExtendedStatus = new KeyValuePair<string, string>[0];

		#endregion

		#region Constructors

		public FeatureStatus(FeatureStatusType type)
		{
			_type = type;
		}

		public FeatureStatus(FeatureStatusType type, Exception cause)
		{
			_type = type;
			_cause = cause;
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Gets the feature status type.
		/// </summary>
		public FeatureStatusType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the extended status information.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> ExtendedStatus
		{
			get { return _extendedStatus ?? EmptyExtendedStatus; }
		}

		/// <summary>
		/// Gets the exception occured during feature status determination if any.
		/// </summary>
		public Exception Exception
		{
			get { return _cause; }
		}

		internal void AddExtendedInfo(string name, string value)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("name", name);

			if (_extendedStatus == null)
			{
				_extendedStatus = new List<KeyValuePair<string, string>>();
			}
			// Duplicate names are allowed and kept in insertion order.
			_extendedStatus.Add(new KeyValuePair<string, string>(name, value));
		}

		#endregion
	}
}
