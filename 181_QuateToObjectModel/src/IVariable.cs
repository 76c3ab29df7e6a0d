/*
 * A content package variable that adds a ValueChanging event, with cancel arguments, and a
 * ValueChanged event to the variable base.
 */
using System;

using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
   public interface IVariable : IVariableBase, IContentPackageObject
   {
      event EventHandler<VariableCancelEventArgs> ValueChanging;

      event EventHandler<EventArgs> ValueChanged;
   }
}
