using System;
using System.Data.Common;
using QuateTo;
using AlnoLix.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Determines cube types.
   /// </summary>
   public enum CubeType
   {
      /// <summary>
      /// Values 3 to 6 name Alea-specific access kinds.
      /// </summary>
      Unknown = 0,
      Virtual = 1,
      Data = 2,
      AleaCubeAccess = 3,
      AleaDimensionAccess = 4,
      AleaMultiDimensionAccess = 5,
      AleaSystem = 6,
   }

   /// <summary>
   /// Summary description for ICube.
   /// </summary>
   public interface ICube : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent alias
      /// </summary>
      IDatabaseAlias Parent
      {
         get;
      }

      /// <summary>
      /// Gets cube type
      /// </summary>
      CubeType Type
      {
         get;
      }

      /// <summary>
      /// Gets date timestamp of last schema update
      /// </summary>
      DateTime LastSchemaUpdate
      {
         get;
      }

      /// <summary>
      /// Gets date timestamp of last data update
      /// </summary>
      DateTime LastDataUpdate
      {
         get;
      }

      /// <summary>
      /// Gets cube object permission (Inherit/RestrictAccess/AllowExecute)
      /// </summary>
      ObjectPermissionAccess Permission
      {
         get;
      }

      /// <summary>
      /// Gets settings
      /// </summary>
      ICubeSettings Settings
      {
         get;
      }

      /// <summary>
      /// Gets dimensions linked to the cube
      /// </summary>
      IDimensions Dimensions
      {
         get;
      }

      /// <summary>
      /// Gets measures
      /// </summary>
      IDimensions Measures
      {
         get;
      }

      /// <summary>
      /// Gets Kpi collection.
      /// </summary>
      IKpis Kpis
      {
         get;
      }

      /// <summary>
      /// Gets Kpi root folder.
      /// </summary>
      IKpiFolder RootKpiFolder
      {
         get;
      }

      bool ValidateMember(string member);
      bool ValidateMember(string member, string dim, string hier, IOlapMemberInfo info);
      bool IsMemberUniqueName(string memberUniqueName);
      /// <summary>
      /// Both out values are the unique names found for the caption; they hold meaningful values
      /// only when the method returns true.
      /// </summary>
      bool GetMemberUNamefromCaption(string memberCaption, out string memberUName, out string hierarchyUName);
    }
}
