/*
 * Keeps one factory per object family, starting with a default that callers may swap for their own
 * once, and sends creation of the Alea, role, permission and setting types through the current
 * factory of each type's family. Each family has three fields that work together: the factory in
 * use, a flag that stays true while the default is still installed, and a count of objects that
 * family's create methods have produced. A replacement is accepted only while that flag is true
 * and that count is zero, so a custom factory must be installed before the first object of its
 * family is built. The single-item create methods first look the object up by ID in the root's
 * cache and build it only on a miss, then attach the root, the ID and a cache entry. Collections
 * get a fresh ID on every call. History objects are only bound to the root passed in.
 */
using System;
using AlnoLix.DataAccess;
using AlnoLix.Framework;
using AlnoLix.DWCoreMeta;

namespace AlnoLix.Tree
{
  public sealed partial class ClassFactoryManager
  {
    /// <summary>
    /// Owning root whose cache every single-item and collection create method reads or writes, and
    /// which those objects are attached to; set by the constructor and not reassigned in this
    /// class.
    /// </summary>
    private Root m_Root;

    /// <summary>
    /// Internal, so only code in this assembly can build a manager; the root is stored as given,
    /// and a null root would only fail later, when a create method reaches for its cache.
    /// </summary>
    internal ClassFactoryManager(Root root)
    {
      m_Root = root;
    }
    #region Aleas classFactory custom fields
    /// <summary>
    /// Number of objects built through the Aleas-family factory; once it is above zero,
    /// SetClassFactory refuses to replace the default.
    /// </summary>
    private long m_ObjectCount = 0;
    /// <summary>
    /// Factory in use for this family; it starts as a default instance so creation works without
    /// any setup call.
    /// </summary>
    private ClassFactory m_Factory = new ClassFactory();
    /// <summary>
    /// True while the default factory is still in place; the first accepted replacement clears it,
    /// and nothing in this class sets it back.
    /// </summary>
    private bool m_Original = true;

    /// <summary>
    /// Installs a custom factory for this family at most once. Example: with the default in place
    /// and zero objects made, passing F installs it; passing F again later is accepted and changes
    /// nothing, while passing another instance G throws ClassFactoryAlreadySetException. If instead
    /// one object had been made before any call, passing F throws ClassFactoryAlreadyUsedException
    /// carrying the default factory.
    /// </summary>
    public void SetClassFactory(ClassFactory cf)
    {
      // A null argument is ignored rather than rejected, leaving both the factory and the flag as
      // they were.
      if(cf == null)
        return;
      
      // Only the first replacement takes this branch; afterwards the flag is false and the else
      // branch compares the argument with the installed instance.
      if(m_Original)
      {
        // Swapping after objects exist would leave one family holding objects from two factories,
        // so a nonzero count makes the call throw instead.
        if(m_ObjectCount == 0)
        {
          // Factory and flag change together; clearing the flag is what sends later calls to the
          // comparison branch.
          m_Factory = cf;
          m_Original = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_Factory);
      }
      else
        if(cf != m_Factory)
          throw new ClassFactoryAlreadySetException(m_Factory);
    }

    /// <summary>
    /// True only after a custom factory has been accepted; a manager still on the default reports
    /// false even when objects have been made.
    /// </summary>
    public bool IsClassFactorySet()
    {
      return !m_Original;
    }

    /// <summary>
    /// Tells whether a call with a new, non-null factory would succeed: false once a replacement
    /// was accepted or once any object of this family exists.
    /// </summary>
    public bool CanClassFactoryBeSet()
    {
      return m_Original && m_ObjectCount == 0;
    }
    #endregion
    
    #region Reporting classFactory custom fields
    /// <summary>
    /// Reporting-family state with its own counter and flag, so objects made in other families do
    /// not lock this one.
    /// </summary>
    private long m_ObjectCountReporting = 0;
    private ClassFactoryReporting m_FactoryReporting = new ClassFactoryReporting();
    private bool m_OriginalReporting = true;

    /// <summary>
    /// Same once-only rule as SetClassFactory, checked against the Reporting counter and flag; any
    /// exception carries the Reporting factory currently installed.
    /// </summary>
    public void SetClassFactoryReporting(ClassFactoryReporting cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalReporting)
      {
        if(m_ObjectCountReporting == 0)
        {
          m_FactoryReporting = cf;
          m_OriginalReporting = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryReporting);
      }
      else
        if(cf != m_FactoryReporting)
          throw new ClassFactoryAlreadySetException(m_FactoryReporting);
    }

    public bool IsClassFactoryReportingSet()
    {
      return !m_OriginalReporting;
    }

    public bool CanClassFactoryReportingBeSet()
    {
      return m_OriginalReporting && m_ObjectCountReporting == 0;
    }
    #endregion
    
    #region StringHierarchy classFactory custom fields
    /// <summary>
    /// StringHierarchy-family state; while its counter stays zero a replacement is still allowed,
    /// however many objects other families have produced.
    /// </summary>
    private long m_ObjectCountStringHierarchy = 0;
    private ClassFactoryStringHierarchy m_FactoryStringHierarchy = new ClassFactoryStringHierarchy();
    private bool m_OriginalStringHierarchy = true;

    /// <summary>
    /// Replaces the StringHierarchy factory only while it is still the default and unused; passing
    /// the installed instance again returns without change.
    /// </summary>
    public void SetClassFactoryStringHierarchy(ClassFactoryStringHierarchy cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalStringHierarchy)
      {
        if(m_ObjectCountStringHierarchy == 0)
        {
          m_FactoryStringHierarchy = cf;
          m_OriginalStringHierarchy = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryStringHierarchy);
      }
      else
        if(cf != m_FactoryStringHierarchy)
          throw new ClassFactoryAlreadySetException(m_FactoryStringHierarchy);
    }

    public bool IsClassFactoryStringHierarchySet()
    {
      return !m_OriginalStringHierarchy;
    }

    public bool CanClassFactoryStringHierarchyBeSet()
    {
      return m_OriginalStringHierarchy && m_ObjectCountStringHierarchy == 0;
    }
    #endregion
    
    #region Project classFactory custom fields
    /// <summary>
    /// Project-family state; the preferred role, role, authorization object, permission, setting
    /// and user permission methods below all raise this counter.
    /// </summary>
    private long m_ObjectCountProject = 0;
    private ClassFactoryProject m_FactoryProject = new ClassFactoryProject();
    private bool m_OriginalProject = true;

    /// <summary>
    /// Must run before the first Project object is built: a single role or role collection created
    /// beforehand raises the counter to one, and this call then throws
    /// ClassFactoryAlreadyUsedException.
    /// </summary>
    public void SetClassFactoryProject(ClassFactoryProject cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalProject)
      {
        if(m_ObjectCountProject == 0)
        {
          m_FactoryProject = cf;
          m_OriginalProject = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryProject);
      }
      else
        if(cf != m_FactoryProject)
          throw new ClassFactoryAlreadySetException(m_FactoryProject);
    }

    public bool IsClassFactoryProjectSet()
    {
      return !m_OriginalProject;
    }

    /// <summary>
    /// Turns false as soon as any Project create method below has returned a non-null object, or
    /// once a replacement was accepted.
    /// </summary>
    public bool CanClassFactoryProjectBeSet()
    {
      return m_OriginalProject && m_ObjectCountProject == 0;
    }
    #endregion
    
    #region SharedMedia classFactory custom fields
    /// <summary>
    /// SharedMedia-family state, following the same factory, flag and counter pattern as the other
    /// families.
    /// </summary>
    private long m_ObjectCountSharedMedia = 0;
    private ClassFactorySharedMedia m_FactorySharedMedia = new ClassFactorySharedMedia();
    private bool m_OriginalSharedMedia = true;

    /// <summary>
    /// Once-only replacement for the SharedMedia factory; null is ignored and a second, different
    /// instance throws.
    /// </summary>
    public void SetClassFactorySharedMedia(ClassFactorySharedMedia cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalSharedMedia)
      {
        if(m_ObjectCountSharedMedia == 0)
        {
          m_FactorySharedMedia = cf;
          m_OriginalSharedMedia = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactorySharedMedia);
      }
      else
        if(cf != m_FactorySharedMedia)
          throw new ClassFactoryAlreadySetException(m_FactorySharedMedia);
    }

    public bool IsClassFactorySharedMediaSet()
    {
      return !m_OriginalSharedMedia;
    }

    public bool CanClassFactorySharedMediaBeSet()
    {
      return m_OriginalSharedMedia && m_ObjectCountSharedMedia == 0;
    }
    #endregion
    
    #region Internal classFactory custom fields
    /// <summary>
    /// Internal-family state; the default instance stays in use unless SetClassFactoryInternal is
    /// called before the counter leaves zero.
    /// </summary>
    private long m_ObjectCountInternal = 0;
    private ClassFactoryInternal m_FactoryInternal = new ClassFactoryInternal();
    private bool m_OriginalInternal = true;

    /// <summary>
    /// Accepts a replacement Internal factory only while the default is installed and no object has
    /// been counted for this family.
    /// </summary>
    public void SetClassFactoryInternal(ClassFactoryInternal cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalInternal)
      {
        if(m_ObjectCountInternal == 0)
        {
          m_FactoryInternal = cf;
          m_OriginalInternal = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryInternal);
      }
      else
        if(cf != m_FactoryInternal)
          throw new ClassFactoryAlreadySetException(m_FactoryInternal);
    }

    public bool IsClassFactoryInternalSet()
    {
      return !m_OriginalInternal;
    }

    public bool CanClassFactoryInternalBeSet()
    {
      return m_OriginalInternal && m_ObjectCountInternal == 0;
    }
    #endregion
    
    #region Modelling classFactory custom fields
    /// <summary>
    /// Modelling-family state, kept apart from every other family's counter and flag.
    /// </summary>
    private long m_ObjectCountModelling = 0;
    private ClassFactoryModelling m_FactoryModelling = new ClassFactoryModelling();
    private bool m_OriginalModelling = true;

    /// <summary>
    /// Installs a Modelling factory once; afterwards only the same instance is accepted, and any
    /// other instance throws ClassFactoryAlreadySetException.
    /// </summary>
    public void SetClassFactoryModelling(ClassFactoryModelling cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalModelling)
      {
        if(m_ObjectCountModelling == 0)
        {
          m_FactoryModelling = cf;
          m_OriginalModelling = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryModelling);
      }
      else
        if(cf != m_FactoryModelling)
          throw new ClassFactoryAlreadySetException(m_FactoryModelling);
    }

    public bool IsClassFactoryModellingSet()
    {
      return !m_OriginalModelling;
    }

    public bool CanClassFactoryModellingBeSet()
    {
      return m_OriginalModelling && m_ObjectCountModelling == 0;
    }
    #endregion
    
    #region ALEA classFactory custom fields
    /// <summary>
    /// ALEA-family state; all four Alea create methods below raise this counter, including the
    /// history ones that do not use the cache.
    /// </summary>
    private long m_ObjectCountALEA = 0;
    private ClassFactoryALEA m_FactoryALEA = new ClassFactoryALEA();
    private bool m_OriginalALEA = true;

    /// <summary>
    /// Once any Alea, Aleas, AleaHistory or AleaHistories has been built through the default
    /// factory, this call can no longer install a replacement and throws
    /// ClassFactoryAlreadyUsedException.
    /// </summary>
    public void SetClassFactoryALEA(ClassFactoryALEA cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalALEA)
      {
        if(m_ObjectCountALEA == 0)
        {
          m_FactoryALEA = cf;
          m_OriginalALEA = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryALEA);
      }
      else
        if(cf != m_FactoryALEA)
          throw new ClassFactoryAlreadySetException(m_FactoryALEA);
    }

    public bool IsClassFactoryALEASet()
    {
      return !m_OriginalALEA;
    }

    public bool CanClassFactoryALEABeSet()
    {
      return m_OriginalALEA && m_ObjectCountALEA == 0;
    }
    #endregion
    
    #region DashboardFramework classFactory custom fields
    /// <summary>
    /// DashboardFramework-family state, checked only by the set and query methods of this family.
    /// </summary>
    private long m_ObjectCountDashboardFramework = 0;
    private ClassFactoryDashboardFramework m_FactoryDashboardFramework = new ClassFactoryDashboardFramework();
    private bool m_OriginalDashboardFramework = true;

    /// <summary>
    /// Replaces the DashboardFramework factory under the same rule: default still installed and
    /// counter at zero.
    /// </summary>
    public void SetClassFactoryDashboardFramework(ClassFactoryDashboardFramework cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalDashboardFramework)
      {
        if(m_ObjectCountDashboardFramework == 0)
        {
          m_FactoryDashboardFramework = cf;
          m_OriginalDashboardFramework = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryDashboardFramework);
      }
      else
        if(cf != m_FactoryDashboardFramework)
          throw new ClassFactoryAlreadySetException(m_FactoryDashboardFramework);
    }

    public bool IsClassFactoryDashboardFrameworkSet()
    {
      return !m_OriginalDashboardFramework;
    }

    public bool CanClassFactoryDashboardFrameworkBeSet()
    {
      return m_OriginalDashboardFramework && m_ObjectCountDashboardFramework == 0;
    }
    #endregion
    
    #region Variable classFactory custom fields
    /// <summary>
    /// Variable-family state; its default factory is used until a replacement is accepted.
    /// </summary>
    private long m_ObjectCountVariable = 0;
    private ClassFactoryVariable m_FactoryVariable = new ClassFactoryVariable();
    private bool m_OriginalVariable = true;

    /// <summary>
    /// Once-only replacement for the Variable factory; passing the installed instance again is
    /// accepted without effect.
    /// </summary>
    public void SetClassFactoryVariable(ClassFactoryVariable cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalVariable)
      {
        if(m_ObjectCountVariable == 0)
        {
          m_FactoryVariable = cf;
          m_OriginalVariable = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryVariable);
      }
      else
        if(cf != m_FactoryVariable)
          throw new ClassFactoryAlreadySetException(m_FactoryVariable);
    }

    public bool IsClassFactoryVariableSet()
    {
      return !m_OriginalVariable;
    }

    public bool CanClassFactoryVariableBeSet()
    {
      return m_OriginalVariable && m_ObjectCountVariable == 0;
    }
    #endregion
    
    #region VisualFramework classFactory custom fields
    /// <summary>
    /// VisualFramework-family state, independent of the other families.
    /// </summary>
    private long m_ObjectCountVisualFramework = 0;
    private ClassFactoryVisualFramework m_FactoryVisualFramework = new ClassFactoryVisualFramework();
    private bool m_OriginalVisualFramework = true;

    /// <summary>
    /// Accepts a VisualFramework factory only before any object of this family is counted and only
    /// once.
    /// </summary>
    public void SetClassFactoryVisualFramework(ClassFactoryVisualFramework cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalVisualFramework)
      {
        if(m_ObjectCountVisualFramework == 0)
        {
          m_FactoryVisualFramework = cf;
          m_OriginalVisualFramework = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryVisualFramework);
      }
      else
        if(cf != m_FactoryVisualFramework)
          throw new ClassFactoryAlreadySetException(m_FactoryVisualFramework);
    }

    public bool IsClassFactoryVisualFrameworkSet()
    {
      return !m_OriginalVisualFramework;
    }

    public bool CanClassFactoryVisualFrameworkBeSet()
    {
      return m_OriginalVisualFramework && m_ObjectCountVisualFramework == 0;
    }
    #endregion
    
    #region SSO classFactory custom fields
    /// <summary>
    /// SSO-family state with its own counter and flag.
    /// </summary>
    private long m_ObjectCountSSO = 0;
    private ClassFactorySSO m_FactorySSO = new ClassFactorySSO();
    private bool m_OriginalSSO = true;

    /// <summary>
    /// Replaces the SSO factory once; a null argument leaves the default in place.
    /// </summary>
    public void SetClassFactorySSO(ClassFactorySSO cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalSSO)
      {
        if(m_ObjectCountSSO == 0)
        {
          m_FactorySSO = cf;
          m_OriginalSSO = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactorySSO);
      }
      else
        if(cf != m_FactorySSO)
          throw new ClassFactoryAlreadySetException(m_FactorySSO);
    }

    public bool IsClassFactorySSOSet()
    {
      return !m_OriginalSSO;
    }

    public bool CanClassFactorySSOBeSet()
    {
      return m_OriginalSSO && m_ObjectCountSSO == 0;
    }
    #endregion
    
    #region DatabaseSource classFactory custom fields
    /// <summary>
    /// DatabaseSource-family state; the flag records whether the default has been replaced.
    /// </summary>
    private long m_ObjectCountDatabaseSource = 0;
    private ClassFactoryDatabaseSource m_FactoryDatabaseSource = new ClassFactoryDatabaseSource();
    private bool m_OriginalDatabaseSource = true;

    /// <summary>
    /// Installs a DatabaseSource factory under the once-only, before-first-use rule.
    /// </summary>
    public void SetClassFactoryDatabaseSource(ClassFactoryDatabaseSource cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalDatabaseSource)
      {
        if(m_ObjectCountDatabaseSource == 0)
        {
          m_FactoryDatabaseSource = cf;
          m_OriginalDatabaseSource = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryDatabaseSource);
      }
      else
        if(cf != m_FactoryDatabaseSource)
          throw new ClassFactoryAlreadySetException(m_FactoryDatabaseSource);
    }

    public bool IsClassFactoryDatabaseSourceSet()
    {
      return !m_OriginalDatabaseSource;
    }

    public bool CanClassFactoryDatabaseSourceBeSet()
    {
      return m_OriginalDatabaseSource && m_ObjectCountDatabaseSource == 0;
    }
    #endregion
    
    #region Security classFactory custom fields
    /// <summary>
    /// Security-family state; the AleaRegisterredRolePermission create methods below raise this
    /// counter.
    /// </summary>
    private long m_ObjectCountSecurity = 0;
    private ClassFactorySecurity m_FactorySecurity = new ClassFactorySecurity();
    private bool m_OriginalSecurity = true;

    /// <summary>
    /// Must be called before the first registered-role permission or its collection is created, or
    /// it throws ClassFactoryAlreadyUsedException.
    /// </summary>
    public void SetClassFactorySecurity(ClassFactorySecurity cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalSecurity)
      {
        if(m_ObjectCountSecurity == 0)
        {
          m_FactorySecurity = cf;
          m_OriginalSecurity = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactorySecurity);
      }
      else
        if(cf != m_FactorySecurity)
          throw new ClassFactoryAlreadySetException(m_FactorySecurity);
    }

    public bool IsClassFactorySecuritySet()
    {
      return !m_OriginalSecurity;
    }

    public bool CanClassFactorySecurityBeSet()
    {
      return m_OriginalSecurity && m_ObjectCountSecurity == 0;
    }
    #endregion
    
    #region Planning classFactory custom fields
    /// <summary>
    /// Planning-family state, following the same three-field pattern.
    /// </summary>
    private long m_ObjectCountPlanning = 0;
    private ClassFactoryPlanning m_FactoryPlanning = new ClassFactoryPlanning();
    private bool m_OriginalPlanning = true;

    /// <summary>
    /// Once-only replacement of the Planning factory; any exception carries the Planning factory
    /// currently in use.
    /// </summary>
    public void SetClassFactoryPlanning(ClassFactoryPlanning cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalPlanning)
      {
        if(m_ObjectCountPlanning == 0)
        {
          m_FactoryPlanning = cf;
          m_OriginalPlanning = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryPlanning);
      }
      else
        if(cf != m_FactoryPlanning)
          throw new ClassFactoryAlreadySetException(m_FactoryPlanning);
    }

    public bool IsClassFactoryPlanningSet()
    {
      return !m_OriginalPlanning;
    }

    public bool CanClassFactoryPlanningBeSet()
    {
      return m_OriginalPlanning && m_ObjectCountPlanning == 0;
    }
    #endregion
    
    #region ReportingBook classFactory custom fields
    /// <summary>
    /// ReportingBook-family state, separate from the Reporting family above.
    /// </summary>
    private long m_ObjectCountReportingBook = 0;
    private ClassFactoryReportingBook m_FactoryReportingBook = new ClassFactoryReportingBook();
    private bool m_OriginalReportingBook = true;

    /// <summary>
    /// Replaces the ReportingBook factory only while the default is installed and unused.
    /// </summary>
    public void SetClassFactoryReportingBook(ClassFactoryReportingBook cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalReportingBook)
      {
        if(m_ObjectCountReportingBook == 0)
        {
          m_FactoryReportingBook = cf;
          m_OriginalReportingBook = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryReportingBook);
      }
      else
        if(cf != m_FactoryReportingBook)
          throw new ClassFactoryAlreadySetException(m_FactoryReportingBook);
    }

    public bool IsClassFactoryReportingBookSet()
    {
      return !m_OriginalReportingBook;
    }

    public bool CanClassFactoryReportingBookBeSet()
    {
      return m_OriginalReportingBook && m_ObjectCountReportingBook == 0;
    }
    #endregion
    
    #region ApplicationData classFactory custom fields
    /// <summary>
    /// ApplicationData-family state with its own counter and flag.
    /// </summary>
    private long m_ObjectCountApplicationData = 0;
    private ClassFactoryApplicationData m_FactoryApplicationData = new ClassFactoryApplicationData();
    private bool m_OriginalApplicationData = true;

    /// <summary>
    /// Installs an ApplicationData factory once; afterwards only the same instance passes.
    /// </summary>
    public void SetClassFactoryApplicationData(ClassFactoryApplicationData cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalApplicationData)
      {
        if(m_ObjectCountApplicationData == 0)
        {
          m_FactoryApplicationData = cf;
          m_OriginalApplicationData = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryApplicationData);
      }
      else
        if(cf != m_FactoryApplicationData)
          throw new ClassFactoryAlreadySetException(m_FactoryApplicationData);
    }

    public bool IsClassFactoryApplicationDataSet()
    {
      return !m_OriginalApplicationData;
    }

    public bool CanClassFactoryApplicationDataBeSet()
    {
      return m_OriginalApplicationData && m_ObjectCountApplicationData == 0;
    }
    #endregion
    
    #region SharedString classFactory custom fields
    /// <summary>
    /// SharedString-family state; its counter gates replacement of this family's factory only.
    /// </summary>
    private long m_ObjectCountSharedString = 0;
    private ClassFactorySharedString m_FactorySharedString = new ClassFactorySharedString();
    private bool m_OriginalSharedString = true;

    /// <summary>
    /// Once-only replacement for the SharedString factory, with null ignored.
    /// </summary>
    public void SetClassFactorySharedString(ClassFactorySharedString cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalSharedString)
      {
        if(m_ObjectCountSharedString == 0)
        {
          m_FactorySharedString = cf;
          m_OriginalSharedString = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactorySharedString);
      }
      else
        if(cf != m_FactorySharedString)
          throw new ClassFactoryAlreadySetException(m_FactorySharedString);
    }

    public bool IsClassFactorySharedStringSet()
    {
      return !m_OriginalSharedString;
    }

    public bool CanClassFactorySharedStringBeSet()
    {
      return m_OriginalSharedString && m_ObjectCountSharedString == 0;
    }
    #endregion
    
    #region List classFactory custom fields
    /// <summary>
    /// List-family state, the last of the per-family blocks.
    /// </summary>
    private long m_ObjectCountList = 0;
    private ClassFactoryList m_FactoryList = new ClassFactoryList();
    private bool m_OriginalList = true;

    /// <summary>
    /// Replaces the List factory only while it is still the default and no List object has been
    /// counted.
    /// </summary>
    public void SetClassFactoryList(ClassFactoryList cf)
    {
      if(cf == null)
        return;
      
      if(m_OriginalList)
      {
        if(m_ObjectCountList == 0)
        {
          m_FactoryList = cf;
          m_OriginalList = false;
        }
        else
          throw new ClassFactoryAlreadyUsedException(m_FactoryList);
      }
      else
        if(cf != m_FactoryList)
          throw new ClassFactoryAlreadySetException(m_FactoryList);
    }

    public bool IsClassFactoryListSet()
    {
      return !m_OriginalList;
    }

    public bool CanClassFactoryListBeSet()
    {
      return m_OriginalList && m_ObjectCountList == 0;
    }
    #endregion
    
    #region ALEA CREATE/GET methods
    /// <summary>
    /// Returns the Alea with this ID and builds it only when the root's cache has no entry.
    /// Example: a first call with ID X misses, the ALEA factory builds the object, the counter goes
    /// from 0 to 1 and X is cached; a second call with X returns that same object and leaves the
    /// counter at 1.
    /// </summary>
    internal Alea CreateAlea(Guid ID, DataCollectionBase<Alea> Parent, bool ReadOnly)
    {
      // The explicit cast lets a null miss through but throws InvalidCastException if the cache
      // holds an object of another type under this ID.
      Alea alea = (Alea)m_Root.Cache.GetObject(ID);
      
      if(alea == null)
      {
        // Parent and read-only flag are handed to the factory unchanged.
        alea = m_FactoryALEA.CreateAlea(Parent, ReadOnly);
        // A factory may return null; then nothing is counted or cached and the caller receives
        // null.
        if(alea != null)
        {
          // Counted before the object is attached and cached, so the family is locked against
          // factory replacement as soon as one object exists.
          m_ObjectCountALEA++;
          // AddObject receives only the object, so the root and the requested ID are assigned
          // before it is cached.
          alea.Root(m_Root);
          alea.Identification(ID);
          m_Root.Cache.AddObject(alea);
        }
      }
      
      return alea;
    }

    /// <summary>
    /// Builds a new Aleas collection on every call: unlike the single-item method it does no cache
    /// lookup, so each call yields a separate collection.
    /// </summary>
    internal Aleas CreateAleas(DataObjectBase Parent, bool ReadOnly)
    {
      Aleas aleas = m_FactoryALEA.CreateAleas(Parent, ReadOnly);
      if(aleas != null)
      {
        m_ObjectCountALEA++;
        aleas.Root(m_Root);
        // A new Guid per collection keeps its cache entry apart from those of other collections
        // and items.
        aleas.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(aleas);
      }
      
      return aleas;
    }

    /// <summary>
    /// Builds an Alea history bound to the root passed in rather than to m_Root; it gets no ID and
    /// no cache entry here, but still counts toward the ALEA family.
    /// </summary>
    internal AleaHistory CreateAleaHistory(Root root, DataObjectBase Parent)
    {
      AleaHistory aleahistory = m_FactoryALEA.CreateAleaHistory(Parent);

      if(aleahistory != null)
      {
        // Histories are bound with SetRoot, not with the Root call used for cached objects.
        aleahistory.SetRoot(root);
        m_ObjectCountALEA++;
      }

      return aleahistory;
    }

    /// <summary>
    /// The factory builds the collection without arguments; Init then supplies both root and
    /// parent.
    /// </summary>
    internal AleaHistories CreateAleaHistories(Root root, DataObjectBase Parent)
    {
      AleaHistories aleahistories = m_FactoryALEA.CreateAleaHistories();
      if(aleahistories != null)
      {
        // Init runs before the count; if it throws, the counter is left unchanged and the
        // exception reaches the caller.
        aleahistories.Init(root, Parent);
        m_ObjectCountALEA++;
      }

      return aleahistories;
    }
    #endregion
    
    #region Project CREATE/GET methods
    /// <summary>
    /// Same cache-first pattern as CreateAlea, but the object comes from the Project factory and
    /// counts against the Project family.
    /// </summary>
    internal AleaPreferredRole CreateAleaPreferredRole(Guid ID, DataCollectionBase<AleaPreferredRole> Parent, bool ReadOnly)
    {
      AleaPreferredRole aleapreferredrole = (AleaPreferredRole)m_Root.Cache.GetObject(ID);
      
      if(aleapreferredrole == null)
      {
        aleapreferredrole = m_FactoryProject.CreateAleaPreferredRole(Parent, ReadOnly);
        if(aleapreferredrole != null)
        {
          m_ObjectCountProject++;
          aleapreferredrole.Root(m_Root);
          aleapreferredrole.Identification(ID);
          m_Root.Cache.AddObject(aleapreferredrole);
        }
      }
      
      return aleapreferredrole;
    }

    /// <summary>
    /// Fresh collection per call with its own random ID, counted against the Project family.
    /// </summary>
    internal AleaPreferredRoles CreateAleaPreferredRoles(DataObjectBase Parent, bool ReadOnly)
    {
      AleaPreferredRoles aleapreferredroles = m_FactoryProject.CreateAleaPreferredRoles(Parent, ReadOnly);
      if(aleapreferredroles != null)
      {
        m_ObjectCountProject++;
        aleapreferredroles.Root(m_Root);
        aleapreferredroles.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(aleapreferredroles);
      }
      
      return aleapreferredroles;
    }

    /// <summary>
    /// History object bound to the given root, with no ID or cache entry assigned here.
    /// </summary>
    internal AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(Root root, DataObjectBase Parent)
    {
      AleaPreferredRoleHistory aleapreferredrolehistory = m_FactoryProject.CreateAleaPreferredRoleHistory(Parent);

      if(aleapreferredrolehistory != null)
      {
        aleapreferredrolehistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleapreferredrolehistory;
    }

    /// <summary>
    /// Collection built empty by the Project factory, then given root and parent through Init.
    /// </summary>
    internal AleaPreferredRoleHistories CreateAleaPreferredRoleHistories(Root root, DataObjectBase Parent)
    {
      AleaPreferredRoleHistories aleapreferredrolehistories = m_FactoryProject.CreateAleaPreferredRoleHistories();
      if(aleapreferredrolehistories != null)
      {
        aleapreferredrolehistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleapreferredrolehistories;
    }
    #endregion
    
    #region Security CREATE/GET methods
    /// <summary>
    /// Registered-role permissions belong to the Security family: the Security factory builds them
    /// and the Security counter records them.
    /// </summary>
    internal AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(Guid ID, DataCollectionBase<AleaRegisterredRolePermission> Parent, bool ReadOnly)
    {
      AleaRegisterredRolePermission alearegisterredrolepermission = (AleaRegisterredRolePermission)m_Root.Cache.GetObject(ID);
      
      if(alearegisterredrolepermission == null)
      {
        alearegisterredrolepermission = m_FactorySecurity.CreateAleaRegisterredRolePermission(Parent, ReadOnly);
        if(alearegisterredrolepermission != null)
        {
          m_ObjectCountSecurity++;
          alearegisterredrolepermission.Root(m_Root);
          alearegisterredrolepermission.Identification(ID);
          m_Root.Cache.AddObject(alearegisterredrolepermission);
        }
      }
      
      return alearegisterredrolepermission;
    }

    /// <summary>
    /// New collection per call from the Security factory, cached under a fresh Guid.
    /// </summary>
    internal AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
    {
      AleaRegisterredRolePermissions alearegisterredrolepermissions = m_FactorySecurity.CreateAleaRegisterredRolePermissions(Parent, ReadOnly);
      if(alearegisterredrolepermissions != null)
      {
        m_ObjectCountSecurity++;
        alearegisterredrolepermissions.Root(m_Root);
        alearegisterredrolepermissions.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(alearegisterredrolepermissions);
      }
      
      return alearegisterredrolepermissions;
    }

    /// <summary>
    /// Security-family history, bound to the passed root and not cached here.
    /// </summary>
    internal AleaRegisterredRolePermissionHistory CreateAleaRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
    {
      AleaRegisterredRolePermissionHistory alearegisterredrolepermissionhistory = m_FactorySecurity.CreateAleaRegisterredRolePermissionHistory(Parent);

      if(alearegisterredrolepermissionhistory != null)
      {
        alearegisterredrolepermissionhistory.SetRoot(root);
        m_ObjectCountSecurity++;
      }

      return alearegisterredrolepermissionhistory;
    }

    /// <summary>
    /// Init must follow creation because the factory call takes no root or parent.
    /// </summary>
    internal AleaRegisterredRolePermissionHistories CreateAleaRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
    {
      AleaRegisterredRolePermissionHistories alearegisterredrolepermissionhistories = m_FactorySecurity.CreateAleaRegisterredRolePermissionHistories();
      if(alearegisterredrolepermissionhistories != null)
      {
        alearegisterredrolepermissionhistories.Init(root, Parent);
        m_ObjectCountSecurity++;
      }

      return alearegisterredrolepermissionhistories;
    }
    #endregion
    
    #region Project CREATE/GET methods
    /// <summary>
    /// Cached-first lookup of a role by ID; on a miss the Project factory builds it and the Project
    /// counter rises by one.
    /// </summary>
    internal AleaRole CreateAleaRole(Guid ID, DataCollectionBase<AleaRole> Parent, bool ReadOnly)
    {
      AleaRole alearole = (AleaRole)m_Root.Cache.GetObject(ID);
      
      if(alearole == null)
      {
        alearole = m_FactoryProject.CreateAleaRole(Parent, ReadOnly);
        if(alearole != null)
        {
          m_ObjectCountProject++;
          alearole.Root(m_Root);
          alearole.Identification(ID);
          m_Root.Cache.AddObject(alearole);
        }
      }
      
      return alearole;
    }

    /// <summary>
    /// Each call creates and caches a separate role collection under a new Guid.
    /// </summary>
    internal AleaRoles CreateAleaRoles(DataObjectBase Parent, bool ReadOnly)
    {
      AleaRoles alearoles = m_FactoryProject.CreateAleaRoles(Parent, ReadOnly);
      if(alearoles != null)
      {
        m_ObjectCountProject++;
        alearoles.Root(m_Root);
        alearoles.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(alearoles);
      }
      
      return alearoles;
    }

    /// <summary>
    /// Role history bound to the caller's root; counted only when the factory returned one.
    /// </summary>
    internal AleaRoleHistory CreateAleaRoleHistory(Root root, DataObjectBase Parent)
    {
      AleaRoleHistory aleaRoleHistory = m_FactoryProject.CreateAleaRoleHistory(Parent);

      if(aleaRoleHistory != null)
      {
        aleaRoleHistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleaRoleHistory;
    }

    /// <summary>
    /// Role histories collection, initialised with root and parent before being counted.
    /// </summary>
    internal AleaRoleHistories CreateAleaRoleHistories(Root root, DataObjectBase Parent)
    {
      AleaRoleHistories aleaRoleHistories = m_FactoryProject.CreateAleaRoleHistories();
      if(aleaRoleHistories != null)
      {
        aleaRoleHistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleaRoleHistories;
    }

    /// <summary>
    /// Authorization object for a role, looked up in the cache by ID before the Project factory is
    /// asked.
    /// </summary>
    internal AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(Guid ID, DataCollectionBase<AleaRoleAuthorizationObject> Parent, bool ReadOnly)
    {
      AleaRoleAuthorizationObject alearoleauthorizationobject = (AleaRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
      
      if(alearoleauthorizationobject == null)
      {
        alearoleauthorizationobject = m_FactoryProject.CreateAleaRoleAuthorizationObject(Parent, ReadOnly);
        if(alearoleauthorizationobject != null)
        {
          m_ObjectCountProject++;
          alearoleauthorizationobject.Root(m_Root);
          alearoleauthorizationobject.Identification(ID);
          m_Root.Cache.AddObject(alearoleauthorizationobject);
        }
      }
      
      return alearoleauthorizationobject;
    }

    /// <summary>
    /// Fresh authorization-object collection per call, counted against the Project family.
    /// </summary>
    internal AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
    {
      AleaRoleAuthorizationObjects alearoleauthorizationobjects = m_FactoryProject.CreateAleaRoleAuthorizationObjects(Parent, ReadOnly);
      if(alearoleauthorizationobjects != null)
      {
        m_ObjectCountProject++;
        alearoleauthorizationobjects.Root(m_Root);
        alearoleauthorizationobjects.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(alearoleauthorizationobjects);
      }
      
      return alearoleauthorizationobjects;
    }

    /// <summary>
    /// History of an authorization object; like the other histories it is not cached here.
    /// </summary>
    internal AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
    {
      AleaRoleAuthorizationObjectHistory aleaRoleAuthorizationObjectHistory = m_FactoryProject.CreateAleaRoleAuthorizationObjectHistory(Parent);

      if(aleaRoleAuthorizationObjectHistory != null)
      {
        aleaRoleAuthorizationObjectHistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleaRoleAuthorizationObjectHistory;
    }

    /// <summary>
    /// Collection of authorization-object histories, set up through Init after the factory returns
    /// it.
    /// </summary>
    internal AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
    {
      AleaRoleAuthorizationObjectHistories aleaRoleAuthorizationObjectHistories = m_FactoryProject.CreateAleaRoleAuthorizationObjectHistories();
      if(aleaRoleAuthorizationObjectHistories != null)
      {
        aleaRoleAuthorizationObjectHistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleaRoleAuthorizationObjectHistories;
    }

    /// <summary>
    /// Role permission, reused from the cache when one exists under this ID, otherwise built and
    /// cached.
    /// </summary>
    internal AleaRolePermission CreateAleaRolePermission(Guid ID, DataCollectionBase<AleaRolePermission> Parent, bool ReadOnly)
    {
      AleaRolePermission alearolepermission = (AleaRolePermission)m_Root.Cache.GetObject(ID);
      
      if(alearolepermission == null)
      {
        alearolepermission = m_FactoryProject.CreateAleaRolePermission(Parent, ReadOnly);
        if(alearolepermission != null)
        {
          m_ObjectCountProject++;
          alearolepermission.Root(m_Root);
          alearolepermission.Identification(ID);
          m_Root.Cache.AddObject(alearolepermission);
        }
      }
      
      return alearolepermission;
    }

    /// <summary>
    /// New role-permission collection per call with its own Guid.
    /// </summary>
    internal AleaRolePermissions CreateAleaRolePermissions(DataObjectBase Parent, bool ReadOnly)
    {
      AleaRolePermissions alearolepermissions = m_FactoryProject.CreateAleaRolePermissions(Parent, ReadOnly);
      if(alearolepermissions != null)
      {
        m_ObjectCountProject++;
        alearolepermissions.Root(m_Root);
        alearolepermissions.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(alearolepermissions);
      }
      
      return alearolepermissions;
    }

    /// <summary>
    /// Role-permission history bound to the passed root.
    /// </summary>
    internal AleaRolePermissionHistory CreateAleaRolePermissionHistory(Root root, DataObjectBase Parent)
    {
      AleaRolePermissionHistory aleaRolePermissionHistory = m_FactoryProject.CreateAleaRolePermissionHistory(Parent);

      if(aleaRolePermissionHistory != null)
      {
        aleaRolePermissionHistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleaRolePermissionHistory;
    }

    /// <summary>
    /// Role-permission histories collection; Init supplies root and parent.
    /// </summary>
    internal AleaRolePermissionHistories CreateAleaRolePermissionHistories(Root root, DataObjectBase Parent)
    {
      AleaRolePermissionHistories aleaRolePermissionHistories = m_FactoryProject.CreateAleaRolePermissionHistories();
      if(aleaRolePermissionHistories != null)
      {
        aleaRolePermissionHistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleaRolePermissionHistories;
    }

    /// <summary>
    /// Role setting, found by ID in the cache or built by the Project factory on a miss.
    /// </summary>
    internal AleaRoleSetting CreateAleaRoleSetting(Guid ID, DataCollectionBase<AleaRoleSetting> Parent, bool ReadOnly)
    {
      AleaRoleSetting aleaRoleSetting = (AleaRoleSetting)m_Root.Cache.GetObject(ID);
      
      if(aleaRoleSetting == null)
      {
        aleaRoleSetting = m_FactoryProject.CreateAleaRoleSetting(Parent, ReadOnly);
        if(aleaRoleSetting != null)
        {
          m_ObjectCountProject++;
          aleaRoleSetting.Root(m_Root);
          aleaRoleSetting.Identification(ID);
          m_Root.Cache.AddObject(aleaRoleSetting);
        }
      }
      
      return aleaRoleSetting;
    }

    internal AleaRoleSettings CreateAleaRoleSettings(DataObjectBase Parent, bool ReadOnly)
    {
      // The local shares its type's name; the member calls below bind to this variable, so they
      // act on the new collection.
      AleaRoleSettings AleaRoleSettings = m_FactoryProject.CreateAleaRoleSettings(Parent, ReadOnly);
      if(AleaRoleSettings != null)
      {
        m_ObjectCountProject++;
        AleaRoleSettings.Root(m_Root);
        AleaRoleSettings.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(AleaRoleSettings);
      }
      
      return AleaRoleSettings;
    }

    /// <summary>
    /// Role-setting history, counted against the Project family but not cached.
    /// </summary>
    internal AleaRoleSettingHistory CreateAleaRoleSettingHistory(Root root, DataObjectBase Parent)
    {
      AleaRoleSettingHistory aleaRoleSettingHistory = m_FactoryProject.CreateAleaRoleSettingHistory(Parent);

      if(aleaRoleSettingHistory != null)
      {
        aleaRoleSettingHistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleaRoleSettingHistory;
    }

    /// <summary>
    /// Role-setting histories collection, initialised before the Project counter rises.
    /// </summary>
    internal AleaRoleSettingHistories CreateAleaRoleSettingHistories(Root root, DataObjectBase Parent)
    {
      AleaRoleSettingHistories aleaRoleSettingHistories = m_FactoryProject.CreateAleaRoleSettingHistories();
      if(aleaRoleSettingHistories != null)
      {
        aleaRoleSettingHistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleaRoleSettingHistories;
    }

    /// <summary>
    /// User permission, reused from the cache by ID or built by the Project factory and then
    /// cached.
    /// </summary>
    internal AleaUserPermission CreateAleaUserPermission(Guid ID, DataCollectionBase<AleaUserPermission> Parent, bool ReadOnly)
    {
      AleaUserPermission aleaUserPermission = (AleaUserPermission)m_Root.Cache.GetObject(ID);
      
      if(aleaUserPermission == null)
      {
        aleaUserPermission = m_FactoryProject.CreateAleaUserPermission(Parent, ReadOnly);
        if(aleaUserPermission != null)
        {
          m_ObjectCountProject++;
          aleaUserPermission.Root(m_Root);
          aleaUserPermission.Identification(ID);
          m_Root.Cache.AddObject(aleaUserPermission);
        }
      }
      
      return aleaUserPermission;
    }

    /// <summary>
    /// New user-permission collection per call, cached under a fresh Guid.
    /// </summary>
    internal AleaUserPermissions CreateAleaUserPermissions(DataObjectBase Parent, bool ReadOnly)
    {
      AleaUserPermissions aleaUserPermissions = m_FactoryProject.CreateAleaUserPermissions(Parent, ReadOnly);
      if(aleaUserPermissions != null)
      {
        m_ObjectCountProject++;
        aleaUserPermissions.Root(m_Root);
        aleaUserPermissions.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(aleaUserPermissions);
      }
      
      return aleaUserPermissions;
    }

    /// <summary>
    /// User-permission history bound to the caller's root, without ID or cache entry.
    /// </summary>
    internal AleaUserPermissionHistory CreateAleaUserPermissionHistory(Root root, DataObjectBase Parent)
    {
      AleaUserPermissionHistory aleaUserPermissionHistory = m_FactoryProject.CreateAleaUserPermissionHistory(Parent);

      if(aleaUserPermissionHistory != null)
      {
        aleaUserPermissionHistory.SetRoot(root);
        m_ObjectCountProject++;
      }

      return aleaUserPermissionHistory;
    }

    /// <summary>
    /// Last Project-family builder; like the other history collections it is initialised with root
    /// and parent, and the Project counter rises only for a non-null result.
    /// </summary>
    internal AleaUserPermissionHistories CreateAleaUserPermissionHistories(Root root, DataObjectBase Parent)
    {
      AleaUserPermissionHistories aleaUserPermissionHistories = m_FactoryProject.CreateAleaUserPermissionHistories();
      if(aleaUserPermissionHistories != null)
      {
        aleaUserPermissionHistories.Init(root, Parent);
        m_ObjectCountProject++;
      }

      return aleaUserPermissionHistories;
    }
    #endregion
    
  }
}
