/*
 * A property with a read-only ID, name and description, a settable value and a ValueChanged event.
 */
using System;

namespace QuateTo.ObjectModel
{
   public interface IProperty
   {
      String ID
      {
         get;
      }

      String Name
      {
         get;
      }

      String Description
      {
         get;
      }

      String Value
      {
         get;
         set;
      }

      event EventHandler<PropertyEventArgs> ValueChanged;
   }
}
