using EltaNor.DatabaseObjectModel;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Returns the unique name of an element.
   /// </summary>
   public delegate string GetUniqueName<T>(T element);

   public interface IHierarchyBase : IOlapObject, IRefreshable
   {
      ILists Lists
      {
         get;
      }

      IMemberDataReader Members
      {
         get;
      }

      string GetMemberCaption(string uniqueName);

      List<string> GetMemberCaptions(List<string> uniqueNames);

      void GetMemberCaptions<T>(IEnumerable<T> elements, GetUniqueName<T> getUniqueName, SetCaption<T> setCaption);

      IAscendants GetAscendants(string[] members);
   }
}
