using ZalneZa.Common.Application;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Serialization;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
}
