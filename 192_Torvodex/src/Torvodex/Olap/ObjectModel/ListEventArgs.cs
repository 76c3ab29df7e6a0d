using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
}
