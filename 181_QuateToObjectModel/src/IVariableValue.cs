/*
 * A variable value owned by a security entity, flagged when it is the default.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;
namespace QuateTo.ObjectModel
{
	public interface IVariableValue : IRepositoryObject
	{
		ISecurityEntity Owner{ get; }
		string Value{get;set;}
      bool IsDefault{ get;}
	}
}
