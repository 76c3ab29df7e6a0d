/*
 * Declares renaming, and overwriting named content given as a stream or a byte array.
 */
namespace ZalneZa.Repository.Metadata.Storage
{
    interface IStoredItemService
    {
        void Rename(string name);

        void Overwrite(string name, System.IO.Stream stream);

        void Overwrite(string name, byte[] stream);
    }
}
