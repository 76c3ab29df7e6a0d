using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// A named repository object whose name and description are project shared strings, shown in
    /// the session's language.
    /// </summary>
    public interface ILocalizableRepositoryObject : INamedRepositoryObject
    {
        IString Name { get; }

        string LocalizedName { get; set; }

        IString LocalizedDescription { get; }
    }
}
