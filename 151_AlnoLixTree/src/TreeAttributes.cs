using System;

namespace AlnoLix.Tree
{
	/// <summary>Marks a property of a tree object that replication does not copy (true) or does copy (false).</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class NotReplicationAttribute : Attribute
	{
		public NotReplicationAttribute(bool notReplication)
		{
			NotReplication = notReplication;
		}

		public bool NotReplication { get; private set; }
	}

	/// <summary>Marks a property of a tree object that the properties browser shows; the number is the permission
	/// it needs (0: none).</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class DWPropertiesBrowsableAttribute : Attribute
	{
		public DWPropertiesBrowsableAttribute()
		{
		}

		public DWPropertiesBrowsableAttribute(int permission)
		{
			Permission = permission;
		}

		public int Permission { get; private set; }
	}

	/// <summary>Names the tree class of the data model that a property refers to.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class DataModelAttribute : Attribute
	{
		public DataModelAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}
}
