/*
 * A data reader that can also return an index object.
 */
namespace EltaNor.DatabaseInterfaces
{
    public interface IDataLinkDataReader : IDataReader
    {
        object GetIndex();
    }
}
