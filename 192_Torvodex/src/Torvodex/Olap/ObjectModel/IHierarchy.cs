using System;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.DatabaseObjectModel;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Determines the Hierarchy types of the members
   /// </summary>
   public enum HierarchyOrigin
   {
      User              = 0,
      ParentChild       = 1,
      Attribute         = 2,
      // The origins the client's panes (193) name.
      FactTableFullyKnownColumn, FactTableMeasure, HierarchyMember
   }

   /// <summary>
   /// Hierarchy types for BIS Accessor
   /// </summary>
   public enum HierarchyType
   {
      FullBalanced,
      RaggedBalanced,
      Unbalanced,
      Network,
      Unknown,
      // A time hierarchy, which the local cube wizard (186) lists without levels.
      Time,
   }

   /// <summary>
   /// Summary description for IHierarchy.
   /// </summary>
   public interface IHierarchy : IHierarchyBase, IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent dimension
      /// </summary>
      IDimension Parent
      {
         get;
      }

      /// <summary>
      /// Gets default member name
      /// </summary>
      string DefaultMemberName
      {
         get;
      }

      /// <summary>
      /// Gets default member unique name
      /// </summary>
      string DefaultMemberUniqueName
      {
         get;
      }

      /// <summary>
      /// Gets hierarchy level cardinality
      /// </summary>
      long Cardinality
      {
         get;
      }

      HierarchyOrigin Origin
      {
         get;
      }

      /// <summary>
      /// Gets the hierarchy type of the Hierarchy if the 
      /// hierarchy is a AS accessed Hierarchy
      /// </summary>
      HierarchyType HierarchyType
      {
         get;
      }

      /// <summary>
      /// Gets the Hierarchy root HierarchyFolder.
      /// </summary>
      IHierarchyFolder DisplayFolder
      {
         get;
      }

      /// <summary>
      /// Gets set collection
      /// </summary>
      ISets Sets
      {
         get;
      }
      
      /// <summary>
      /// Gets levels
      /// </summary>
      ILevels Levels
      {
         get;
      }

      /// <summary>
      /// Gets calculations collection
      /// </summary>
      ICalculations Calculations
      {
         get;
      }

      /// <summary>
      /// Gets calculations timestamp.
      /// </summary>
      long GetCalculationsTimeStamp();

      /// <summary>
      /// Modifies calculations timestamp
      /// </summary>
      void ModifyCalculationsTimeStamp();

      #region SchemaReader helpers

      bool IsMemberOfHierarchy(string memberUniqueName);
      IMemberDataReader GetMembersFromParent(string parentUniqueName, bool rootMembersOnly, bool addCalculated);
      IMemberDataReader GetMembersFromParent(string parentUniqueName, bool rootMembersOnly, bool addCalculated, bool supressEmptyElements);
      IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes);
      IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes, bool supressEmptyElements);
      IMemberDataReader GetMembers(string mdx);
      IMemberDataReader GetMembers(List<string> memberNames);
      IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf);
      List<string> GetDescendantsOfExpandedMember(string expandedMember);
      /// <summary>
      /// Name as declared, with "Get" doubled.
      /// </summary>
      string GetGetParentOfParentOfMember(string member);
      IMemberDataReader GetSiblings(string memberName, bool addCalculated);
      IMemberDataReader GetSiblings(string memberName, bool addCalculated, bool supressEmptyElements);
      string GetMemberLevel(string uniqueName, bool bCaption);
      string GetMemberPropertyCaption(string uniqueName);
      string GetMemberPropertyUniqueName(string caption);
      string GetMemberUniqueName(string sName, bool bCaption);
      /// <summary>
      /// Returns whether a cardinality was obtained; result holds it only on true.
      /// </summary>
      bool GetMemberCardinality(string uniqueName, out int result);
      #endregion
   }
}
