/*
 * A named repository variable with a default and a current value, system and persistence flags,
 * its context object and its per-owner values. The clear methods cover all, user or role values,
 * and ClearCachedValues covers cached ones. Copy and Overwrite move the variable through an XML
 * builder and loader.
 */
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
   public interface IVariableBase : INamedRepositoryObject
   {
      string DefaultValue
      {
         get;
         set;
      }

      string Value
      {
         get;
         set;
      }      

      bool IsSystemVariable
      {
         get;
      }

      bool IsSystemUserVariable
      {
         get;
      }

      bool IsPersistent
      {
         get;
         set;
      }

      IContextObject ContextObject
      {
         get;
      }


      IVariableValues Values
      {
         get;
      }

      bool ClearAllValues();

      bool ClearUserValues();

      bool ClearRoleValues();

      void Copy(XmlBuilder xmlBuilder);

      void Overwrite(XmlLoader xmlLoader);

      void ClearCachedValues();
   }

}
