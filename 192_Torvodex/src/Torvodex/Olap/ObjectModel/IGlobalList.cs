/*
 * Declares a global list that is checkable, content-packaged and reports whether it is accessible.
 */
using System.Collections.Generic;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   public interface IGlobalList : IList, ICheckable, IContentPackageObject
   {
      bool IsAccessible
      {  get;  }
   }
}
