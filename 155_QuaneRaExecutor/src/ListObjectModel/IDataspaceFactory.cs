/*
 * Factory for new Dataspace and Dimension instances, one method each.
 */
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    public interface IDataspaceFactory
    {
        Dataspace CreateNewDataspace();

        Dimension CreateNewDimension();
    }
}
