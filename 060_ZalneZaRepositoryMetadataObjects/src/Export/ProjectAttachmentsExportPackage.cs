using System.IO.Compression;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Metadata.Objects.Serialization;

namespace ZalneZa.Repository.Metadata.Objects.Export
{
}
