using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// The context of a local list that belongs to no parent context: no type, no ID, no name.
    /// </summary>
    internal sealed class DummyContextObject : IContextObject
    {
        public ContextObjectType Type { get { return ContextObjectType.None; } }
        public IContextObject Parent { get { return null; } }
        public ContextObjectID ID { get { return ContextObjectID.Empty; } }
        public string UniqueName { get { return string.Empty; } }
        public string ContextName { get { return string.Empty; } }
        public object InnerObject { get { return this; } }
        public IContextObjectProperties Properties { get { return null; } }
    }
}
