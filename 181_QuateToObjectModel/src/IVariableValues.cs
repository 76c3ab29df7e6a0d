/*
 * The values of a variable per security entity: the indexer looks up an owner's value, and Add
 * stores one.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;
namespace QuateTo.ObjectModel
{
   public interface IVariableValues : IRepositoryObjects<IVariableValue>
   {
      IVariableValue this[ISecurityEntity owner] { get; }
      IVariableValue Add(ISecurityEntity entity, string value);
   }
}
