/*
 * Common identity of cubes, dimensions, hierarchies, levels and other objects: kind, unique name,
 * caption, description.
 */
using System;

namespace EltaNor.DatabaseObjectModel.Olap
{
    public interface IOlapObject
    {
        OlapObjectType Type
        {
            get;
        }
        string UniqueName
        {
            get;
        }
        string Caption
        {
            get;
        }
        string Description
        {
            get;
        }
    }
}
