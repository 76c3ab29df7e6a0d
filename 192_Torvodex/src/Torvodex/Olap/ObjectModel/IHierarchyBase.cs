using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Returns the unique name of an element.
   /// </summary>
#if GETUNIQUENAME_192_COPY // a repeat: the built GetUniqueName<T> stands in 185_EltaNorDatabaseObjectModel (Olap/OlapTupleListReader.cs)
   public delegate string GetUniqueName<T>(T element);
#endif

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
