namespace AlnoLix.Tree
{
    #region Using Directives

    using System;

    #endregion Using Directives

	/// <summary>
	/// Interne Verwaltungsklasse für ClassFactoryManager.
	/// </summary>
	public sealed partial class ClassFactoryManager
    {
        #region Properties

        /// <summary>
        /// Each category pairs a factory field with an "original" flag and a creation counter. A
        /// factory can be replaced only while its flag is still true and its counter is still zero.
        /// </summary>
        private ClassFactory m_Factory = new ClassFactory();
        /// <summary>
        /// This flag stays true until SetClassFactory installs a non-null replacement. It never
        /// returns to true in the shown code.
        /// </summary>
        private bool m_Original = true;

        private ClassFactoryReporting m_FactoryReporting = new ClassFactoryReporting();
        private bool m_OriginalReporting = true;

        private ClassFactoryStringHierarchy m_FactoryStringHierarchy = new ClassFactoryStringHierarchy();
        private bool m_OriginalStringHierarchy = true;

        private ClassFactoryProject m_FactoryProject = new ClassFactoryProject();
        private bool m_OriginalProject = true;

        private ClassFactorySharedMedia m_FactorySharedMedia = new ClassFactorySharedMedia();
        private bool m_OriginalSharedMedia = true;

        private ClassFactoryInternal m_FactoryInternal = new ClassFactoryInternal();
        private bool m_OriginalInternal = true;

        private ClassFactoryModelling m_FactoryModelling = new ClassFactoryModelling();
        private bool m_OriginalModelling = true;

        private ClassFactoryALEA m_FactoryALEA = new ClassFactoryALEA();
        private bool m_OriginalALEA = true;

        private ClassFactoryVariable m_FactoryVariable = new ClassFactoryVariable();
        private bool m_OriginalVariable = true;

        private ClassFactoryVisualFramework m_FactoryVisualFramework = new ClassFactoryVisualFramework();
        private bool m_OriginalVisualFramework = true;

        private ClassFactorySSO m_FactorySSO = new ClassFactorySSO();
        private bool m_OriginalSSO = true;

        private ClassFactoryDatabaseSource m_FactoryDatabaseSource = new ClassFactoryDatabaseSource();
        private bool m_OriginalDatabaseSource = true;

        private ClassFactorySecurity m_FactorySecurity = new ClassFactorySecurity();
        private bool m_OriginalSecurity = true;

        private ClassFactoryPlanning m_FactoryPlanning = new ClassFactoryPlanning();
        private bool m_OriginalPlanning = true;

        private ClassFactoryReportingBook m_FactoryReportingBook = new ClassFactoryReportingBook();
        private bool m_OriginalReportingBook = true;

        private ClassFactoryApplicationData m_FactoryApplicationData = new ClassFactoryApplicationData();
        private bool m_OriginalApplicationData = true;

        private ClassFactorySharedString m_FactorySharedString = new ClassFactorySharedString();
        private bool m_OriginalSharedString = true;

        private ClassFactoryList m_FactoryList = new ClassFactoryList();
        private bool m_OriginalList = true;

        /// <summary>
        /// This root is the one stamped on cached objects and holds the cache used for lookups by
        /// ID. History objects instead receive the root passed to their create method.
        /// </summary>
        private Root m_Root;

        /// <summary>
        /// The manager is bound to a single root for its lifetime. m_Root is assigned only here.
        /// </summary>
        internal ClassFactoryManager(Root root)
        {
            m_Root = root;
        }

        /// <summary>
        /// The counters only ever grow. Their sole role in the shown code is the zero test that
        /// allows a factory to be replaced. A long cannot realistically overflow from object
        /// creation.
        /// </summary>
        private long m_ObjectCount;
        private long m_ObjectCountReporting;
        private long m_ObjectCountStringHierarchy;
        private long m_ObjectCountProject;
        private long m_ObjectCountSharedMedia;
        private long m_ObjectCountInternal;
        private long m_ObjectCountModelling;
        private long m_ObjectCountALEA;
        private long m_ObjectCountVariable;
        private long m_ObjectCountVisualFramework;
        private long m_ObjectCountSSO;
        private long m_ObjectCountDatabaseSource;
        private long m_ObjectCountSecurity;
        private long m_ObjectCountPlanning;
        private long m_ObjectCountReportingBook;
        private long m_ObjectCountApplicationData;
        private long m_ObjectCountSharedString;
        private long m_ObjectCountList;
        #endregion Properties

        #region Methods

        /// <summary>
        /// A null argument is silently ignored and leaves the current factory in place. Replacing
        /// the default works only before anything has been counted. Once replaced, passing the same
        /// instance again is a no-op, and any other instance throws.
        /// </summary>
        public void SetClassFactory(ClassFactory cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_Original)
                {
                    // After at least one creation, the default factory is locked in. Swapping it
                    // then would leave existing objects built by a different factory than later
                    // ones.
                    if (m_ObjectCount == 0)
                    {
                        m_Factory = cf;
                        m_Original = false;                        
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_Factory);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_Factory) == false)
                        throw new ClassFactoryAlreadySetException(m_Factory);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactorySet()
        {
            // This is true once a replacement was accepted. It says nothing about whether objects
            // have been created since.
            return !m_Original;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryBeSet()
        {
            // Both conditions are required. A replaced factory cannot be set again, even to
            // itself, by this test's answer, although SetClassFactory tolerates the same instance.
            return m_Original && m_ObjectCount == 0;
        }

        /// <summary>
        /// The rules match SetClassFactory: null is ignored, the default can be replaced only while
        /// the Reporting counter is zero, and after replacement only the same instance is accepted.
        /// </summary>
        public void SetClassFactoryReporting(ClassFactoryReporting cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalReporting)
                {
                    // A Reporting object already created means the default factory is locked in.
                    if (m_ObjectCountReporting == 0)
                    {
                        m_FactoryReporting = cf;
                        m_OriginalReporting = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryReporting);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryReporting) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryReporting);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryReportingSet()
        {
            return !m_OriginalReporting;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryReportingBeSet()
        {
            // This is false as soon as a replacement exists or any Reporting object was counted.
            return m_OriginalReporting && m_ObjectCountReporting == 0;
        }

        public void SetClassFactoryStringHierarchy(ClassFactoryStringHierarchy cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalStringHierarchy)
                {
                    if (m_ObjectCountStringHierarchy == 0)
                    {
                        m_FactoryStringHierarchy = cf;
                        m_OriginalStringHierarchy = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryStringHierarchy);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryStringHierarchy) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryStringHierarchy);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryStringHierarchySet()
        {
            return !m_OriginalStringHierarchy;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryStringHierarchyBeSet()
        {
            return m_OriginalStringHierarchy && m_ObjectCountStringHierarchy == 0;
        }

        /// <summary>
        /// Project objects form the largest group created here, namely roles, preferred roles,
        /// authorization objects, permissions and settings, together with their collections and
        /// histories. Any one of them locks this factory.
        /// </summary>
        public void SetClassFactoryProject(ClassFactoryProject cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalProject)
                {
                    // Any Project-family creation, including history objects that are never
                    // cached, raises this counter above zero.
                    if (m_ObjectCountProject == 0)
                    {
                        m_FactoryProject = cf;
                        m_OriginalProject = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryProject);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryProject) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryProject);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryProjectSet()
        {
            return !m_OriginalProject;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryProjectBeSet()
        {
            // The test covers creations of every Project object type, not only projects.
            return m_OriginalProject && m_ObjectCountProject == 0;
        }

        public void SetClassFactorySharedMedia(ClassFactorySharedMedia cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalSharedMedia)
                {
                    if (m_ObjectCountSharedMedia == 0)
                    {
                        m_FactorySharedMedia = cf;
                        m_OriginalSharedMedia = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactorySharedMedia);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactorySharedMedia) == false)
                        throw new ClassFactoryAlreadySetException(m_FactorySharedMedia);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactorySharedMediaSet()
        {
            return !m_OriginalSharedMedia;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactorySharedMediaBeSet()
        {
            return m_OriginalSharedMedia && m_ObjectCountSharedMedia == 0;
        }

        public void SetClassFactoryInternal(ClassFactoryInternal cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalInternal)
                {
                    if (m_ObjectCountInternal == 0)
                    {
                        m_FactoryInternal = cf;
                        m_OriginalInternal = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryInternal);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryInternal) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryInternal);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryInternalSet()
        {
            return !m_OriginalInternal;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryInternalBeSet()
        {
            return m_OriginalInternal && m_ObjectCountInternal == 0;
        }

        public void SetClassFactoryModelling(ClassFactoryModelling cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalModelling)
                {
                    if (m_ObjectCountModelling == 0)
                    {
                        m_FactoryModelling = cf;
                        m_OriginalModelling = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryModelling);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryModelling) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryModelling);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryModellingSet()
        {
            return !m_OriginalModelling;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryModellingBeSet()
        {
            return m_OriginalModelling && m_ObjectCountModelling == 0;
        }

        /// <summary>
        /// The rules match the other setters: null is ignored, replacement is allowed only before
        /// the first ALEA object, and afterwards only the same instance is accepted.
        /// </summary>
        public void SetClassFactoryALEA(ClassFactoryALEA cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalALEA)
                {
                    // Alea, Aleas and the ALEA history objects all raise this counter.
                    if (m_ObjectCountALEA == 0)
                    {
                        m_FactoryALEA = cf;
                        m_OriginalALEA = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryALEA);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryALEA) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryALEA);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryALEASet()
        {
            return !m_OriginalALEA;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryALEABeSet()
        {
            // This becomes false after the first Alea, collection or history is created.
            return m_OriginalALEA && m_ObjectCountALEA == 0;
        }

        public void SetClassFactoryVariable(ClassFactoryVariable cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalVariable)
                {
                    if (m_ObjectCountVariable == 0)
                    {
                        m_FactoryVariable = cf;
                        m_OriginalVariable = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryVariable);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryVariable) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryVariable);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryVariableSet()
        {
            return !m_OriginalVariable;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryVariableBeSet()
        {
            return m_OriginalVariable && m_ObjectCountVariable == 0;
        }

        public void SetClassFactoryVisualFramework(ClassFactoryVisualFramework cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalVisualFramework)
                {
                    if (m_ObjectCountVisualFramework == 0)
                    {
                        m_FactoryVisualFramework = cf;
                        m_OriginalVisualFramework = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryVisualFramework);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryVisualFramework) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryVisualFramework);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryVisualFrameworkSet()
        {
            return !m_OriginalVisualFramework;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryVisualFrameworkBeSet()
        {
            return m_OriginalVisualFramework && m_ObjectCountVisualFramework == 0;
        }

        public void SetClassFactorySSO(ClassFactorySSO cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalSSO)
                {
                    if (m_ObjectCountSSO == 0)
                    {
                        m_FactorySSO = cf;
                        m_OriginalSSO = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactorySSO);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactorySSO) == false)
                        throw new ClassFactoryAlreadySetException(m_FactorySSO);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactorySSOSet()
        {
            return !m_OriginalSSO;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactorySSOBeSet()
        {
            return m_OriginalSSO && m_ObjectCountSSO == 0;
        }

        public void SetClassFactoryDatabaseSource(ClassFactoryDatabaseSource cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalDatabaseSource)
                {
                    if (m_ObjectCountDatabaseSource == 0)
                    {
                        m_FactoryDatabaseSource = cf;
                        m_OriginalDatabaseSource = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryDatabaseSource);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryDatabaseSource) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryDatabaseSource);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryDatabaseSourceSet()
        {
            return !m_OriginalDatabaseSource;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryDatabaseSourceBeSet()
        {
            return m_OriginalDatabaseSource && m_ObjectCountDatabaseSource == 0;
        }

        /// <summary>
        /// Registered role permissions and their collections and histories raise the Security
        /// counter that this setter checks.
        /// </summary>
        public void SetClassFactorySecurity(ClassFactorySecurity cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalSecurity)
                {
                    // Once any registered role permission object exists, replacing the factory
                    // throws.
                    if (m_ObjectCountSecurity == 0)
                    {
                        m_FactorySecurity = cf;
                        m_OriginalSecurity = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactorySecurity);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactorySecurity) == false)
                        throw new ClassFactoryAlreadySetException(m_FactorySecurity);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactorySecuritySet()
        {
            return !m_OriginalSecurity;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactorySecurityBeSet()
        {
            // This returns false after the first Security creation, even when that object came
            // from the default factory.
            return m_OriginalSecurity && m_ObjectCountSecurity == 0;
        }

        public void SetClassFactoryPlanning(ClassFactoryPlanning cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalPlanning)
                {
                    if (m_ObjectCountPlanning == 0)
                    {
                        m_FactoryPlanning = cf;
                        m_OriginalPlanning = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryPlanning);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryPlanning) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryPlanning);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryPlanningSet()
        {
            return !m_OriginalPlanning;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryPlanningBeSet()
        {
            return m_OriginalPlanning && m_ObjectCountPlanning == 0;
        }

        public void SetClassFactoryReportingBook(ClassFactoryReportingBook cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalReportingBook)
                {
                    if (m_ObjectCountReportingBook == 0)
                    {
                        m_FactoryReportingBook = cf;
                        m_OriginalReportingBook = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryReportingBook);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryReportingBook) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryReportingBook);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryReportingBookSet()
        {
            return !m_OriginalReportingBook;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryReportingBookBeSet()
        {
            return m_OriginalReportingBook && m_ObjectCountReportingBook == 0;
        }

        public void SetClassFactoryApplicationData(ClassFactoryApplicationData cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalApplicationData)
                {
                    if (m_ObjectCountApplicationData == 0)
                    {
                        m_FactoryApplicationData = cf;
                        m_OriginalApplicationData = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryApplicationData);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryApplicationData) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryApplicationData);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryApplicationDataSet()
        {
            return !m_OriginalApplicationData;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryApplicationDataBeSet()
        {
            return m_OriginalApplicationData && m_ObjectCountApplicationData == 0;
        }

        public void SetClassFactorySharedString(ClassFactorySharedString cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalSharedString)
                {
                    if (m_ObjectCountSharedString == 0)
                    {
                        m_FactorySharedString = cf;
                        m_OriginalSharedString = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactorySharedString);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactorySharedString) == false)
                        throw new ClassFactoryAlreadySetException(m_FactorySharedString);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactorySharedStringSet()
        {
            return !m_OriginalSharedString;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactorySharedStringBeSet()
        {
            return m_OriginalSharedString && m_ObjectCountSharedString == 0;
        }

        public void SetClassFactoryList(ClassFactoryList cf)
        {
            if (cf != null)
            {
                // Eine andere Factory als die Standard Factory wurde definiert
                if (m_OriginalList)
                {
                    if (m_ObjectCountList == 0)
                    {
                        m_FactoryList = cf;
                        m_OriginalList = false;
                    }
                    else
                        throw new ClassFactoryAlreadyUsedException(m_FactoryList);
                }
                else
                {
                    // Eine Factory die nicht die Ursprungliche ist, kann nur
                    // einmal benutzt werden
                    if (Object.ReferenceEquals(cf, m_FactoryList) == false)
                        throw new ClassFactoryAlreadySetException(m_FactoryList);
                }
            }
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory nicht die Default-Klasse ist
        /// </summary>
        /// <returns>True wenn nicht Default-ClassFactory benutzt wird</returns>
        public bool IsClassFactoryListSet()
        {
            return !m_OriginalList;
        }

        /// <summary>
        /// Gibt TRUE zurück, wenn der ClassFatory gesetzt werden kann
        /// </summary>
        /// <returns>True wenn der ClassFactory gesetzt werden kann</returns>
        public bool CanClassFactoryListBeSet()
        {
            return m_OriginalList && m_ObjectCountList == 0;
        }


        internal Alea CreateAlea(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
			// A cache hit returns the existing instance unchanged. In that case the factory is not
			// called, the counter is not raised, and the Parent and ReadOnly arguments are
			// ignored. Callers that pass a known ID therefore get whatever was first built for it,
			// with the parent and read-only flag it was given then.
			Alea ret = (Alea)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
                // ALEA single objects come from the ALEA factory and raise the ALEA counter. Once
                // this succeeds, SetClassFactoryALEA can no longer swap in a replacement factory.
                ret = m_FactoryALEA.CreateAlea(Parent, ReadOnly);
				// A factory may return null. In that case nothing is counted, tagged or cached,
				// and the null goes back to the caller. A later call with the same ID will ask the
				// factory again.
				if (ret != null)
				{
					// The counter is raised before Root, Identification and AddObject run. If any
					// of those throws, the ALEA factory still counts as used and can no longer be
					// replaced.
					m_ObjectCountALEA++;
					// The object is tagged with its root and ID before it is added to the cache.
					// The cache entry is presumably keyed by the identification set here, so this
					// order must be kept.
					ret.Root(m_Root);
					ret.Identification(ID);
					// Only cached objects are found again by ID. Later calls with this ID return
					// this same instance.
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
        }

        internal Aleas CreateAleas(DataObjectBase Parent, bool ReadOnly)
        {
            // Collections are never looked up in the cache first. Every call builds a new instance
            // from the factory.
            Aleas ret = m_FactoryALEA.CreateAleas(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountALEA++;
                ret.Root(m_Root);
                // A collection gets a fresh random Guid on every call, so two calls for the same
                // parent yield two distinct cached collections with different IDs.
                ret.Identification(System.Guid.NewGuid());
                // Each collection created here stays in the root cache under its generated ID.
                // Repeated calls therefore add one cache entry per call.
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// History objects use the root passed in rather than m_Root, and they are set through
        /// SetRoot instead of Root. They receive no identification and are not added to the cache,
        /// so each call returns a new, unshared instance.
        /// </summary>
        internal AleaHistory CreateAleaHistory(Root root, DataObjectBase Parent)
        {
            AleaHistory ret = m_FactoryALEA.CreateAleaHistory(Parent);
            if (ret != null)
            {
                // The root is set before the counter is raised. If SetRoot throws, the ALEA
                // factory is not marked as used.
                ret.SetRoot(root);
                m_ObjectCountALEA++;
            }
            return ret;
        }

        /// <summary>
        /// The history collection is built without its parent. Init then supplies both the root and
        /// the parent after creation.
        /// </summary>
        internal AleaHistories CreateAleaHistories(Root root, DataObjectBase Parent)
        {
            AleaHistories ret = m_FactoryALEA.CreateAleaHistories();
            if (ret != null)
            {
                // Init runs before the counter is raised. A throwing Init leaves the ALEA factory
                // replaceable.
                ret.Init(root, Parent);
                m_ObjectCountALEA++;
            }
            return ret;
        }

        /// <summary>
        /// Role, preferred role, authorization, permission and setting objects, for both roles and
        /// users, come from the Project factory. They raise the Project counter, not ALEA or
        /// Security.
        /// </summary>
        internal AleaPreferredRole CreateAleaPreferredRole(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaPreferredRole ret = (AleaPreferredRole)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				// The Project factory builds this object. Success blocks any later
				// SetClassFactoryProject with a different factory.
				ret = m_FactoryProject.CreateAleaPreferredRole(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each call builds a new collection with a new random ID; the cache is not consulted
		/// first.
		/// </summary>
		internal AleaPreferredRoles CreateAleaPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			AleaPreferredRoles ret = m_FactoryProject.CreateAleaPreferredRoles(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        /// <summary>
        /// As with the other history objects, there is no ID and no cache entry, and the root comes
        /// from the argument.
        /// </summary>
        internal AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            AleaPreferredRoleHistory ret = m_FactoryProject.CreateAleaPreferredRoleHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// The parent is passed through Init after creation, not to the factory.
        /// </summary>
        internal AleaPreferredRoleHistories CreateAleaPreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            AleaPreferredRoleHistories ret = m_FactoryProject.CreateAleaPreferredRoleHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// Registered role permissions are the only object family here built by the Security
        /// factory. They raise the Security counter and lock that factory against replacement.
        /// </summary>
        internal AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaRegisterredRolePermission ret = (AleaRegisterredRolePermission)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactorySecurity.CreateAleaRegisterredRolePermission(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountSecurity++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each call builds a fresh collection under a new Guid and adds it to the cache.
		/// </summary>
		internal AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			AleaRegisterredRolePermissions ret = m_FactorySecurity.CreateAleaRegisterredRolePermissions(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountSecurity++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        /// <summary>
        /// Security history objects are counted but neither identified nor cached.
        /// </summary>
        internal AleaRegisterredRolePermissionHistory CreateAleaRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            AleaRegisterredRolePermissionHistory ret = m_FactorySecurity.CreateAleaRegisterredRolePermissionHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountSecurity++;
            }
            return ret;
        }

        /// <summary>
        /// Init supplies both root and parent. The counter is raised only after Init returns.
        /// </summary>
        internal AleaRegisterredRolePermissionHistories CreateAleaRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            AleaRegisterredRolePermissionHistories ret = m_FactorySecurity.CreateAleaRegisterredRolePermissionHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountSecurity++;
            }
            return ret;
        }

        /// <summary>
        /// A cached object with this ID is returned as is. Otherwise the Project factory builds a
        /// new one, which is then tagged and cached.
        /// </summary>
        internal AleaRole CreateAleaRole(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The cast assumes any cached object under this ID is an AleaRole. If a different type
			// is cached under the same Guid, the cast throws InvalidCastException.
			AleaRole ret = (AleaRole)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaRole(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each call builds a new collection under a fresh Guid; the cache is not consulted first.
		/// </summary>
		internal AleaRoles CreateAleaRoles(DataObjectBase Parent, bool ReadOnly)
		{
			AleaRoles ret = m_FactoryProject.CreateAleaRoles(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        /// <summary>
        /// The result is not cached. Each call returns a new history instance bound to the supplied
        /// root.
        /// </summary>
        internal AleaRoleHistory CreateAleaRoleHistory(Root root, DataObjectBase Parent)
        {
            AleaRoleHistory ret = m_FactoryProject.CreateAleaRoleHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// The result is not cached. It is initialised with the supplied root and parent.
        /// </summary>
        internal AleaRoleHistories CreateAleaRoleHistories(Root root, DataObjectBase Parent)
        {
            AleaRoleHistories ret = m_FactoryProject.CreateAleaRoleHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// Authorization objects share the Project factory and counter with roles and permissions.
        /// </summary>
        internal AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaRoleAuthorizationObject ret = (AleaRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaRoleAuthorizationObject(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each call builds a new, separately identified collection.
		/// </summary>
		internal AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			AleaRoleAuthorizationObjects ret = m_FactoryProject.CreateAleaRoleAuthorizationObjects(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        internal AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            AleaRoleAuthorizationObjectHistory ret = m_FactoryProject.CreateAleaRoleAuthorizationObjectHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        internal AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            AleaRoleAuthorizationObjectHistories ret = m_FactoryProject.CreateAleaRoleAuthorizationObjectHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// A cache hit skips the factory and the counter. Only a miss that yields a non-null object
        /// is counted.
        /// </summary>
        internal AleaRolePermission CreateAleaRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaRolePermission ret = (AleaRolePermission)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaRolePermission(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		internal AleaRolePermissions CreateAleaRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			AleaRolePermissions ret = m_FactoryProject.CreateAleaRolePermissions(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        internal AleaRolePermissionHistory CreateAleaRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            AleaRolePermissionHistory ret = m_FactoryProject.CreateAleaRolePermissionHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        internal AleaRolePermissionHistories CreateAleaRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            AleaRolePermissionHistories ret = m_FactoryProject.CreateAleaRolePermissionHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// Role settings follow the same cache-then-create pattern under the Project factory.
        /// </summary>
        internal AleaRoleSetting CreateAleaRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaRoleSetting ret = (AleaRoleSetting)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaRoleSetting(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		internal AleaRoleSettings CreateAleaRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			AleaRoleSettings ret = m_FactoryProject.CreateAleaRoleSettings(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        internal AleaRoleSettingHistory CreateAleaRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            AleaRoleSettingHistory ret = m_FactoryProject.CreateAleaRoleSettingHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        internal AleaRoleSettingHistories CreateAleaRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            AleaRoleSettingHistories ret = m_FactoryProject.CreateAleaRoleSettingHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// User permissions are built by the Project factory, not the Security factory.
        /// </summary>
        internal AleaUserPermission CreateAleaUserPermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaUserPermission ret = (AleaUserPermission)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaUserPermission(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		internal AleaUserPermissions CreateAleaUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			AleaUserPermissions ret = m_FactoryProject.CreateAleaUserPermissions(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        internal AleaUserPermissionHistory CreateAleaUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            AleaUserPermissionHistory ret = m_FactoryProject.CreateAleaUserPermissionHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        internal AleaUserPermissionHistories CreateAleaUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            AleaUserPermissionHistories ret = m_FactoryProject.CreateAleaUserPermissionHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }

        /// <summary>
        /// User settings follow the same cache-then-create pattern under the Project factory.
        /// </summary>
        internal AleaUserSetting CreateAleaUserSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AleaUserSetting ret = (AleaUserSetting)m_Root.Cache.GetObject(ID);
			if (ret == null)
			{
				ret = m_FactoryProject.CreateAleaUserSetting(Parent, ReadOnly);
				if (ret != null)
				{
					m_ObjectCountProject++;
					ret.Root(m_Root);
					ret.Identification(ID);
					m_Root.Cache.AddObject(ret);
				}
			}
			return ret;
		}

		internal AleaUserSettings CreateAleaUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			AleaUserSettings ret = m_FactoryProject.CreateAleaUserSettings(Parent, ReadOnly);
			if (ret != null)
			{
				m_ObjectCountProject++;
				ret.Root(m_Root);
				ret.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(ret);
			}
			return ret;
		}

        internal AleaUserSettingHistory CreateAleaUserSettingHistory(Root root, DataObjectBase Parent)
        {
            AleaUserSettingHistory ret = m_FactoryProject.CreateAleaUserSettingHistory(Parent);
            if (ret != null)
            {
                ret.SetRoot(root);
                m_ObjectCountProject++;
            }
            return ret;
        }

        internal AleaUserSettingHistories CreateAleaUserSettingHistories(Root root, DataObjectBase Parent)
        {
            AleaUserSettingHistories ret = m_FactoryProject.CreateAleaUserSettingHistories();
            if (ret != null)
            {
                ret.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return ret;
        }


        #endregion Methods
    }
}
