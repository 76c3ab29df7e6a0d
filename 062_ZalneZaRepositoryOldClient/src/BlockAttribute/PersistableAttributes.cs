using System;

namespace ZalneZa.Repository.OldClient.BlockAttribute
{
    /// <summary>
    /// Marks a class whose state is persisted, with the fixed id of its persisted type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PersistableTypeAttribute : Attribute
    {
        public PersistableTypeAttribute(string id)
        {
            Id = new Guid(id);
        }

        public Guid Id { get; private set; }
    }

    /// <summary>
    /// Marks a persisted property, with its number within the persisted type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class PersistablePropertyAttribute : Attribute
    {
        public PersistablePropertyAttribute(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
