using System;

namespace EltaNor.Common
{
    /// <summary>
    /// The key of a context object: its type and its Guid. Two IDs are equal when both match.
    /// The text form ("Type:Guid", see ToString) is read back by the string constructor.
    /// </summary>
    [Serializable]
    public class ContextObjectID : IEquatable<ContextObjectID>
    {
        public static readonly ContextObjectID Empty = new ContextObjectID(ContextObjectType.None, Guid.Empty);

        public ContextObjectID(ContextObjectType type, Guid id)
        {
            Type = type;
            ID = id;
        }

        public ContextObjectID(string value)
        {
            int separator = value.IndexOf(':');
            Type = (ContextObjectType)Enum.Parse(typeof(ContextObjectType), value.Substring(0, separator));
            ID = new Guid(value.Substring(separator + 1));
        }

        /// <summary>
        /// Reads an ID in its written form ("Type:guid") at the start of the text; length is the
        /// number of characters it takes. Throws ArgumentException when the text starts with none.
        /// </summary>
        public static ContextObjectID Parse(string text, out int length)
        {
            int separator = text.IndexOf(':');
            if (separator <= 0 || text.Length < separator + 37)
                throw new ArgumentException("No context object ID at the start of the text.", "text");
            ContextObjectType type = (ContextObjectType)Enum.Parse(typeof(ContextObjectType), text.Substring(0, separator));
            Guid id;
            if (!Guid.TryParseExact(text.Substring(separator + 1, 36), "D", out id))
                throw new ArgumentException("No context object ID at the start of the text.", "text");
            length = separator + 37;
            return new ContextObjectID(type, id);
        }

        public ContextObjectType Type { get; private set; }

        public Guid ID { get; private set; }

        /// <summary>
        /// Whether the object is a project's (global) variable rather than a report's.
        /// </summary>
        public bool IsGlobal
        {
            get { return Type == ContextObjectType.Variable; }
        }

        /// <summary>
        /// The object this ID names, asked of each subsystem of the project (within the given
        /// context when there is one); null when none holds it.
        /// </summary>
        public IContextObject FindContextObject(AlnoLix.ObjectModel.IProject project, IContextObject context = null)
        {
            foreach (AlnoLix.ObjectModel.ISubSystem subSystem in project.SubSystems)
            {
                IContextObjects objects = subSystem.ContextObjects;
                IContextObject found = objects == null ? null : context == null ? objects.Find(this) : objects.Find(this, context);
                if (found != null)
                    return found;
            }
            return null;
        }

        public bool Equals(ContextObjectID other)
        {
            return !ReferenceEquals(other, null) && Type == other.Type && ID == other.ID;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ContextObjectID);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode() ^ (int)Type;
        }

        public static bool operator ==(ContextObjectID a, ContextObjectID b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ContextObjectID a, ContextObjectID b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", Type, ID);
        }
    }
}
