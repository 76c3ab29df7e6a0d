/*
 * Holds two lists of component names that decide whether a component is selected: exact full names
 * and name prefixes. IsMatch checks a name against both lists without regard to case. Equals and
 * GetHashCode compare the lists element by element, in order and with case, so lookups with the
 * same names in another order or casing are unequal. Adding never removes duplicates. The file
 * also declares serializable exceptions for log filter errors, each passing a LogId and a message
 * template to LogException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Log.Administration
{
	[DataContract]
	public class ComponentLookup
	{
		/// <summary>
		/// Full component names; IsMatch compares each one to the whole input, ignoring case.
		/// </summary>
		[DataMember]
		private readonly List<string> _components;

		/// <summary>
		/// Name prefixes; IsMatch tests each one followed by a dot against the start of the input.
		/// </summary>
		[DataMember]
		private readonly List<string> _nameParts;

		public ComponentLookup()
		{
			_nameParts = new List<string>();
			_components = new List<string>();
		}

		public ComponentLookup(IEnumerable<string> nameParts, IEnumerable<string> components) : this()
		{
			if (!AddNameParts(nameParts))
			{
				throw new ArgumentException("One of name parts does not meet the naming convention.");
			}

			AddComponents(components);
		}

		public ComponentLookup(ComponentLookup lookup) : this()
		{
			// Copies the list contents, so later adds to either lookup do not affect the other.
			_nameParts.AddRange(lookup._nameParts.EmptyIfNull());
			_components.AddRange(lookup._components.EmptyIfNull());
		}

		public IEnumerable<string> NameParts => _nameParts;
		public IEnumerable<string> Components => _components;

		public bool IsEmpty => _components.Count == 0 && _nameParts.Count == 0;

		public void AddComponent(string fullComponentName)
		{
			ArgumentValidator.IsNotNullOrEmpty("fullComponentName", fullComponentName);

			_components.Add(fullComponentName);
		}

		public void AddComponents(IEnumerable<string> fullComponentNames)
		{
			ArgumentValidator.IsNotNull("fullComponentName", fullComponentNames);

			_components.AddRange(fullComponentNames);
		}

		public bool AddNamePart(string partialComponentName)
		{
			ArgumentValidator.IsNotNullOrEmpty("partialComponentName", partialComponentName);

			_nameParts.Add(partialComponentName);
			return true;
		}

		public bool AddNameParts(IEnumerable<string> partialComponentNames)
		{
			ArgumentValidator.IsNotNull("partialComponentName", partialComponentNames);

			_nameParts.AddRange(partialComponentNames);
			return true;
		}

		public void Clear()
		{
			_nameParts.Clear();
			_components.Clear();
		}

		public bool IsMatch(string component)
		{
			ArgumentValidator.IsNotNullOrEmpty("component", component);

			// An exact full-name hit is enough, and the prefix check is skipped.
			if (_components.Any(c => string.Compare(c, component, StringComparison.InvariantCultureIgnoreCase) == 0))
			{
				return true;
			}

			// A dot is appended to each part, so part "Log.Admin" matches "log.admin.Filters" but
			// not "Log.Administration" or "Log.Admin" itself.
			return
				_nameParts.Any(
					p => component.StartsWith(p + ".", StringComparison.InvariantCultureIgnoreCase));
		}

		public override bool Equals(object obj)
		{
			var c = obj as ComponentLookup;
			if (c == null)
			{
				return false;
			}

			if (ReferenceEquals(this, c))
			{
				return true;
			}

			// SequenceEqual uses default string equality, which is ordinal and case-sensitive,
			// unlike the matching in IsMatch.
			return _nameParts.SequenceEqual(c._nameParts) &&
			       _components.SequenceEqual(c._components);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each list is folded from seed 17 as h * 397 XOR item hash, and a null item
				// counts as 0. The two results are then combined the same way, with overflow
				// wrapping inside the unchecked block.
				return _nameParts.Aggregate(17, (h, s) => h * 397 ^ (s?.GetHashCode() ?? 0)) * 397 ^
				       _components.Aggregate(17, (h, s) => h * 397 ^ (s?.GetHashCode() ?? 0));
			}
		}

		public static bool operator ==(ComponentLookup left, ComponentLookup right)
		{
			// The static object.Equals returns true for two nulls and false for one null;
			// otherwise it calls the override above.
			return Equals(left, right);
		}

		public static bool operator !=(ComponentLookup left, ComponentLookup right)
		{
			return !Equals(left, right);
		}
	}

	[Serializable]
	public class FilterAlreadyExistException : LogException
	{
		public FilterAlreadyExistException(Type type, string filterName)
			: base(type, LogId.FilterAlreadyExist, "Filter named {0} already exist.", filterName)

		{
		}

		protected FilterAlreadyExistException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LogEntryFilterMatchingTooManyEntriesException : LogException
	{
		public LogEntryFilterMatchingTooManyEntriesException(Type type, int maxEntries)
			: base(type, LogId.FilterTooManyEntries,
				"Log Filter is matching too many entries. You need to simplify it. Maximum number of entries is set to '{0}'.",
				maxEntries)

		{
			MaxEntries = maxEntries;
		}

		protected LogEntryFilterMatchingTooManyEntriesException(SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
			// Reads back the value that GetObjectData stores under the same "MaxEntries" key, so
			// both keys must stay identical.
			MaxEntries = info.GetInt32("MaxEntries");
		}

		public int MaxEntries { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("MaxEntries", MaxEntries);

			base.GetObjectData(info, context);
		}
	}

	[Serializable]
	public class LogEntryFilterTooComplexException : LogException
	{
		public LogEntryFilterTooComplexException(Type type)
			: base(type, LogId.FilterTooComplex, "Log Entry Filter is too complex to process. Simplify it.")
		{
		}

		protected LogEntryFilterTooComplexException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LogFilterReadOnlyException : LogException
	{
		public LogFilterReadOnlyException(Type type, string name)
			: base(type, LogId.FilterReadOnly,
				"Filter '{0}' is read-only.", name)
		{
		}

		protected LogFilterReadOnlyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
