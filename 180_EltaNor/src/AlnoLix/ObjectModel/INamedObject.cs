namespace AlnoLix.ObjectModel
{
    // This interface represents any object that can have
    // an unique name and a description, which is usually
    // editable
    public interface INamedObject
    {
        /// <summary>
        /// UniqueName must stay unique among its siblings. Changes are validated only on Update.
        /// </summary>
        string UniqueName { get; set; }
        string Description { get; set; }
    }
}
