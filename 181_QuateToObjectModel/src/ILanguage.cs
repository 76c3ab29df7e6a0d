/*
 * A named, checkable repository language with an editable value and culture, plus a read-only LCID
 * and string ID.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
   public interface ILanguage : INamedRepositoryObject, ICheckable
   {
      string Value { get; set; }

      string Culture { get; set; }

      int LCID { get; }

      StringID StringID { get; }
   }
}
