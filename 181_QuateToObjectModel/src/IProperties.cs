/*
 * An ordered, enumerable set of properties reachable by position or by string ID. Add has two
 * overloads, one with and one without an initial value, and there are events for additions and
 * refreshes.
 */
using System;
using System.Collections.Generic;

namespace QuateTo.ObjectModel
{
   public interface IProperties : IEnumerable<IProperty>
   {
      int Count
      {
         get;
      }

      IProperty this[int index]
      {
         get;
      }

      IProperty this[string id]
      {
         get;
      }

      bool Refresh();

      IProperty Add(string name, string description);

      IProperty Add(string name, string description, string value);

      event EventHandler<PropertyEventArgs> Added;

      event EventHandler<EventArgs> Refreshed;
   }
}
