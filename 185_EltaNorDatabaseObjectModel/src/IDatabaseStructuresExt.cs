using System.Collections.Generic;


namespace EltaNor.DatabaseObjectModel
{
    /// <summary>
    /// Metadata member structure.
    /// </summary>
    public interface IOlapMetaDataMember : IMember
    {
        /// <summary>
        /// Gets parent element.
        /// </summary>
        IOlapMetaDataMember OlapMetaDataParent { get; }

        /// <summary>
        /// Gets list of children elements.
        /// </summary>
        List<IOlapMetaDataMember> Children { get; }

        /// <summary>
        /// Gets element name in specified name space.
        /// </summary>
        string Name { get;  }

        /// <summary>
        /// Finds element of specified unique name.
        /// </summary>
        IOlapMetaDataMember FindMember(string uniqueName);

        /// <summary>
        /// Descendants of this element, optionally including the element itself.
        /// </summary>
        List<IOlapMetaDataMember> GetDescendants(bool includingSelf);
    }

    /// <summary>
    /// Metadata member provider.
    /// </summary>
    public interface IOlapMetaDataMemberProvider
    {
        /// <summary>
        /// Gets olap metadata member.
        /// </summary>
        IOlapMetaDataMember OlapMetaDataMember { get; }
    }
}
