namespace EltaNor.Common
{
    // This interface represents a reference to any object
    // available in the engine
    public interface IContextObjects
    {
        /// <summary>
        /// The overloads with a context resolve relative to that object instead of globally.
        /// </summary>
        IContextObject Find(ContextObjectID id);
        IContextObject Find(ContextObjectType type, string name);
        IContextObject Find(ContextObjectID id, IContextObject context);
        IContextObject Find(ContextObjectType type, string name, IContextObject context);
    }
}
