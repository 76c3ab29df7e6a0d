using System.Collections.Generic;

using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using QuateTo.ObjectModel;

using EltaNor.Common;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Report variable (POV) that is based on a list</summary>
    public interface IPointOfView : ILocalizableRepositoryObject, ICheckable
    {
        /// <summary>Returns the position of the POV within its collection</summary>
        int Position { get; }

        /// <summary>
        /// Change history of the POV.
        /// </summary>
        IHistoryCollection History { get; }

        /// <summary>
        /// Context object the POV stands for.
        /// </summary>
        IContextObject ContextObject { get; }

        /// <summary>
        /// Whether the POV takes its settings from another level rather than its own values.
        /// </summary>
        bool InheritSettings { get; set; }

        IGlobalList List { get; set; }
        MemberFormat Format { get; set; }
        /// <summary>
        /// SelectionMode controls how the Selection string is read.
        /// </summary>
        POVSelectionMode SelectionMode { get; set; }
        string Selection { get; set; }

        /// <summary>
        /// Whether the POV is shown.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>Moves the POV to the given position</summary>
        bool Move(int newPosition);
    }

    /// <summary>POV "lists" is a sorted collection of POVs</summary>
    public interface IPointOfViews : INamedRepositoryObjects<IPointOfView, PointOfViewEventArgs>, IEnumerable<IPointOfView>
    {
        /// <summary>Returns an enumerable collection of the POVs sorted ascending by position </summary>
        /// <remarks>This property may become obsolete in future product versions</remarks>
        IEnumerable<IPointOfView> SortedByPosition { get; }

        /// <summary>Adds a new report variable (POV) based on the given list </summary>
        /// <param name="uniqueName">Unique name in terms of uCN</param>
        /// <param name="list">A list (or a related object) that potentially defines a variable </param>
        IPointOfView Add(string uniqueName, IGlobalList list);

        /// <summary>Adds a new report variable (POV) based on the given list </summary>
        /// <param name="uniqueName">Unique name in terms of uCN</param>
        /// <param name="name">The localizable display name of the POV </param>
        /// <param name="list">A list (or a related object) that potentially defines a variable </param>
        IPointOfView Add(string uniqueName, string name, IGlobalList list);

        /// <summary>Swaps the indices of the given POVs </summary>
        /// <param name="a">The first POV</param>
        /// <param name="b">The second POV</param>
        /// <returns>Whether the swapping was sucessful or not </returns>
        /// <remarks> The POV positions are recalculated, see also <see cref="IPointOfView.Position"/></remarks>
        bool Swap(IPointOfView a, IPointOfView b);
    }
}
