/*
 * Extends SapVariable into an ISapVariable whose value comes from a linked common-subsystem
 * variable. Each database alias keeps its links in SapVariableLinks, keyed by the owning cube's
 * unique name and this variable's unique name, and each link maps to a variable ID. Variable
 * resolves that ID in the Common subsystem's variable list, and Value reads through it. The
 * Variable setter checks the alias out and then adds or removes the link. IsValid reports whether
 * a stored link still resolves. The owning cube comes from the parent collection, which must be a
 * SapVariablesEx.
 */
using System;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;

// Do not localize any of the constant strings in this file
//LocalizableStrings.cs revision: 1.0.3

namespace Torvodex.Olap.ObjectModel
{
  // ********************************************************************
  // SapVariableEx - extended SAP variable

  internal sealed class SapVariableEx : SapVariable, ISapVariable
  {
    // ------ constructor -----------------------------------------------

    public SapVariableEx(SapVariables parent)
      : base(parent)
    { 
    }

    // ------ properties ------------------------------------------------

    public new string Name { get { return Caption; } }

    /// <summary>
    /// Only the Optional entry type counts as not mandatory; every other type is mandatory.
    /// </summary>
    public bool Mandatory { get { return EntryType != SapVariableEntryType.Optional; } }

    public ISapDatabaseAlias Parent { get { return ParentCube.Parent as ISapDatabaseAlias; } }

    public ICube Cube { get { return ParentCube; } }

    public IVariable Variable
    {
      get
      {
        // The getter reaches the alias through the base ParentDatabaseAlias and returns null when
        // it is not a DatabaseAlias.
        DatabaseAlias databaseAlias = ParentDatabaseAlias as DatabaseAlias;
        if (databaseAlias == null)
          return null;

        Guid variableID = databaseAlias.SapVariableLinks.FindLink(ParentCubeUniqueName, UniqueName);
        // Guid.Empty means this cube and variable pair has no link.
        if (variableID == Guid.Empty)
          return null;

        // The alias's Parent.Parent owns the subsystems; the Common subsystem's variable list is
        // indexed by the linked ID.
        return (databaseAlias.Parent.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem).Variables[variableID];
      }
      set
      {
        DatabaseAlias databaseAlias = ParentCube.Parent as DatabaseAlias;
        SapVariableLinks links = databaseAlias.SapVariableLinks;
        // The alias is checked out before its link table is changed.
        databaseAlias.CheckOut();

        // Assigning null removes the link, so Variable and Value then return null.
        if (value == null)
        {
          links.RemoveLink(ParentCube.UniqueName, UniqueName);
          return;
        }

        links.AddLink(ParentCube.UniqueName, UniqueName, value.ID);
      }
    }

    public override string Value
    {
      get
      {
        IVariable variable = Variable;
        // Unlinked or unresolved variables have a null value.
        return (variable != null) ? variable.Value : null;
      }
    }

    // -----------------------------------------------------------------

    public override int GetHashCode()
    {
      // Both the hash code and Equals use UniqueName only, so equal variables hash alike.
      return UniqueName.GetHashCode();
    }

    // -----------------------------------------------------------------

    public override bool Equals(Object obj)
    {
      // The runtime types must match exactly; the name comparison after this is case-sensitive.
      if (obj == null || GetType() != obj.GetType())
        return false;

      ISapVariable variable = obj as ISapVariable;
      return string.Compare(UniqueName, variable.UniqueName) == 0;
    }

    // -----------------------------------------------------------------

    public override string ToString()
    {
      // Name returns Caption, so this gives the caption.
      return Name;
    }

    // -----------------------------------------------------------------

    public bool IsValid
    {
      get
      {
        DatabaseAlias databaseAlias = ParentCube.Parent as DatabaseAlias;
        SapVariableLinks links = databaseAlias.SapVariableLinks;

        Guid variableID = links.FindLink(ParentCube.UniqueName, UniqueName);
        // An unlinked variable counts as valid; a linked one is valid only while its target
        // variable still exists.
        if (variableID == Guid.Empty)
          return true;

        return (databaseAlias.Parent.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem).Variables[variableID] != null;
      }
    }

    // ------ private stuff ---------------------------------------------

    private Cube ParentCube
    {
      get
      {
        // The parent collection must be a SapVariablesEx, or this yields null and the access
        // throws.
        return (base.Parent as SapVariablesEx).Cube;
      }
    }
  }
}
