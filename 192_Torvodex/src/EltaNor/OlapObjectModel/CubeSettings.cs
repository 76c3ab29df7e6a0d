/*
 * Exposes the cube settings stored for one database alias, held in the inherited project cube
 * attribute, through the ICubeSettings interfaces, mapping each interface property onto a
 * base-class field. Every property setter first calls CheckOut, which hands the object to
 * DWCoreObjectUpdater, and only then writes the base field. Update, Delete, CheckIn and
 * UndoCheckOut also delegate to DWCoreObjectUpdater and return true. The owning alias is taken
 * from the parent collection at construction, and Cube uses it to find the matching cube by name.
 */
using System;

using AlnoLix.ObjectModel;
using QuaneRa.Executor;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using Torvodex.Olap.ObjectModel;

// Do not localize any of the constant strings in this file
//LocalizableStrings.cs revision: 1.0.3

namespace EltaNor.OlapObjectModel
{
  // ********************************************************************
  // CubeSettings - cube settings per database alais

  internal class CubeSettings : AlnoLix.Tree.ProjectCubeAttribute, ICubeSettings, IPureCubeSettings
  {
    private DatabaseAlias _parent;

    public CubeSettings(AlnoLix.Tree.DataCollectionBase parent)
      : base(parent, false)
    {
      // The parent must be a CubeSettingsCollection, or this cast throws; its alias supplies the
      // cube list that Cube searches.
      _parent = ((CubeSettingsCollection)parent).Alias;
    }

    public ICube Cube
    {
      get
      {
        // The comparison ignores case, so a setting for "Sales" matches a cube named "SALES". The
        // first match wins, and null comes back when no cube matches.
        foreach (ICube cube in _parent.Cubes)
        {
          if (String.Compare(cube.UniqueName, CubeName, true) == 0)
            return cube;
        }

        return null;
      }
    }

    public bool Virtual
    {
      get
      {
        return false;
      }
    }

    public bool Accessible
    {
      get
      {
        // Any positive display level reads as accessible. The setter writes only 1 or 0, so a
        // stored level of 3 reads true and becomes 1 once it is assigned again.
        return DisplayLevel > 0;
      }
      set
      {
        CheckOut();
        DisplayLevel = value ? 1 : 0;
      }
    }

    public bool UseValueCache
    {
      get
      {
        return IsListResultCache;
      }
      set
      {
        CheckOut();
        IsListResultCache = value;
      }
    }

    public bool UseAttributeCache
    {
      get
      {
        return IsAttributeCache;
      }
      set
      {
        CheckOut();
        IsAttributeCache = value;
      }
    }

    public CacheMode DimensionCacheMode
    {
      get
      {
        // Every project cache type other than User, Group or All, including Unknown, reads back as
        // None.
        switch(ProjectCacheTypeEnum)
        {
          case AlnoLix.Tree.EProjectCacheType.User:
            return CacheMode.User;
          case AlnoLix.Tree.EProjectCacheType.Group:
            return CacheMode.Group;
          case AlnoLix.Tree.EProjectCacheType.All:
            return CacheMode.All;
          default:
            return CacheMode.None;
        }
      }
      set
      {
        CheckOut();
        switch (value)
        {
          case CacheMode.User:
            ProjectCacheTypeEnum = AlnoLix.Tree.EProjectCacheType.User;
          break;
          case CacheMode.Group:
            ProjectCacheTypeEnum = AlnoLix.Tree.EProjectCacheType.Group;
          break;
          case CacheMode.All:
            ProjectCacheTypeEnum = AlnoLix.Tree.EProjectCacheType.All;
          break;
          // None and any unmapped mode are stored as Unknown, which the getter reports as None
          // again.
          default:
            ProjectCacheTypeEnum = AlnoLix.Tree.EProjectCacheType.Unknown;
          break;
        }
      }
    }

    public string RefreshMode
    {
      get
      {
        return RefreshDefinition;
      }
      set
      {
        CheckOut();
        RefreshDefinition = value;
      }
    }

    public System.Xml.XmlDocument DefaultView
    {
      get
      {
        // A null or empty string gives null rather than an empty document. Each read parses a new
        // document, so edits to the returned document persist only when it is assigned back;
        // malformed text makes LoadXml throw.
        if (String.IsNullOrEmpty(XMLDefaultView))
          return null;

        System.Xml.XmlDocument result = new System.Xml.XmlDocument();
        result.LoadXml(XMLDefaultView);
        return result;
      }
      set
      {
        CheckOut();
        // Only the document's InnerXml is stored; assigning null clears the stored view.
        XMLDefaultView = value != null ? value.InnerXml : null;
      }
    }

    public bool Refresh()
    {
      // This calls the base Refresh overload with true.
      Refresh(true);
      return true;
    }

    public bool Update ()
    {
      CheckOut();
      DWCoreObjectUpdater.Update(this);
      return true;
    }

    public bool Delete ()
    {
      // Unlike Update, Delete does not check the object out first; it passes the object together
      // with its ObjectName().
      DWCoreObjectUpdater.Delete(this, ObjectName());
      return true;
    }

    public bool CheckOut ()
    {
      DWCoreObjectUpdater.CheckOut(this);
      return true;
    }

    public bool CheckIn ()
    {
      DWCoreObjectUpdater.CheckIn(this);
      return true;
    }

    public bool UndoCheckOut ()
    {
      DWCoreObjectUpdater.UndoCheckOut(this);
      return true;
    }

    /// <summary>
    /// The explicit interface member returns the base CubeName, so ICubeSettings callers get the
    /// same name that Cube matches on.
    /// </summary>
    string ICubeSettings.CubeName
    {
      get
      {
        return CubeName;
      }
    }
  }

}
