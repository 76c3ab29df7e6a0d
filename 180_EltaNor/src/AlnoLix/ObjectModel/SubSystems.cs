/*
 * Builds a project's set of subsystems at construction by loading three assemblies through
 * reflection and storing each created subsystem under its ID. Lookups go through three read-only
 * indexers (by ID, by position, by subsystem type), and all of them return null instead of
 * throwing. The type lookup also reaches the security subsystem, which is held outside this
 * dictionary. SetSubSystemCallback uses that type lookup and then reflects into a non-public
 * SetCallback method on the subsystem it finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EltaNor.Common;

namespace AlnoLix.ObjectModel
{
    internal sealed class SubSystems : Dictionary<Guid, ISubSystem>, ISubSystems
    {
        /// <summary>
        /// The owning project, which is also the only constructor argument handed to each subsystem
        /// and the starting point for reaching the root.
        /// </summary>
        private ProjectEx project;

        #region Constructors

        public SubSystems(ProjectEx _project)
        {
            project = _project;
            // Three Parent steps up from the project reach the object model root, which supplies
            // the log, the application version and the message stack.
            IObjectModelRoot root = project.Parent.Parent.Parent;
            root.ApplicationLog.Debug(LogId.DWCoreModel, "Installing subsystems for project {0}.", _project.Name);
            Object[] parameters = new Object[] { project };
            try
            {
                // load common subsystem
                Assembly assembly = Assembly.Load("EltaNor.CommonObjectModel, Culture=neutral, PublicKeyToken=b7f40b7c5f6de4a1, Version=" + root.ApplicationInfo.LongVersion);
                ISubSystem subSystem = assembly.CreateInstance("QuateTo.ObjectModel.CommonSubSystem", false, BindingFlags.CreateInstance, null, parameters, null, null) as ISubSystem;
                // A null or non-ISubSystem result makes the as-cast give null, so reading ID
                // throws. A second subsystem with an ID already present makes Add throw. Both
                // cases land in the catch.
                this.Add(subSystem.ID, subSystem);

                // load OLAP subsystem
                assembly = Assembly.Load("EltaNor.OlapObjectModel, Culture=neutral, PublicKeyToken=b7f40b7c5f6de4a1, Version=" + root.ApplicationInfo.LongVersion);
                subSystem = assembly.CreateInstance("Torvodex.Olap.ObjectModel.OlapSubSystem", false, BindingFlags.CreateInstance, null, parameters, null, null) as ISubSystem;
                this.Add(subSystem.ID, subSystem);

                // load reporting subsystem
                assembly = Assembly.Load("EltaNor.ObjectModel, Culture=neutral, PublicKeyToken=b7f40b7c5f6de4a1, Version=" + root.ApplicationInfo.LongVersion);
                subSystem = assembly.CreateInstance("EltaNor.ObjectModel.ReportingSubSystem", false, BindingFlags.CreateInstance, null, parameters, null, null) as ISubSystem;
                this.Add(subSystem.ID, subSystem);
            }
            catch (Exception e)
            {
                root.MessageStack.Add(e);
                root.MessageStack.Add("Cannot install subsystems.");
                // Clearing after a partial failure leaves the collection empty rather than holding
                // only the subsystems loaded before the error, so it holds all three or none.
                this.Clear();
            }
        }

        #endregion

        #region Public Properties

        public IProject Parent
        {
            get
            {
                return project;
            }
        }

        /// <summary>
        /// Hides the dictionary indexer so that an unknown ID returns null instead of throwing
        /// KeyNotFoundException. Being read-only, it leaves the inherited Add as the way entries
        /// get in.
        /// </summary>
        public new ISubSystem this[Guid id]
        {
            get
            {
                if (this.ContainsKey(id))
                {
                    return base[id];
                }
                return null;
            }
        }

        /// <summary>
        /// Walks the values in dictionary enumeration order until the counter reaches index, so
        /// each call can cost a full pass. With three entries, index 2 returns the third value,
        /// while 3 or -1 returns null.
        /// </summary>
        public ISubSystem this[int index]
        {
            get
            {
                int i = 0;
                foreach (ISubSystem subSystem  in this.Values)
                {
                    if (i == index)
                    {
                        return subSystem;
                    }
                    i++;
                }
                return null;
            }
        }

        public ISubSystem this[SubSystemType type]
        {
            get
            {
                // Security never comes from this dictionary; it is taken from the project's
                // parent.
                if (type == SubSystemType.Security)
                {
                    return Parent.Parent.SecuritySubSystem;
                }
                // The first value whose Type matches is returned, or null when none matches.
                foreach (ISubSystem subSystem in this.Values)
                {
                    if (subSystem.Type == type)
                    {
                        return subSystem;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Hides the dictionary's enumerator, so foreach over a SubSystems variable yields
        /// ISubSystem values instead of key/value pairs.
        /// </summary>
        public new IEnumerator<ISubSystem> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        /// <summary>
        /// Returns false without logging for a null callback. Returns false with an error log when
        /// the subsystem or its method is missing. Otherwise returns whatever SetCallback itself
        /// returns.
        /// </summary>
        public bool SetSubSystemCallback(SubSystemType type, ISubSystemCallback callback)
        {
            if (callback == null)
            {
                return false;
            }
            ISubSystem subsystem = this[type];
            if (subsystem == null)
            {
                project.Parent.Parent.Parent.ApplicationLog.Error(LogId.DWCoreModel, "Callback cannot be set because subsystem '{0}' was not found.", type);
                return false;
            }
            // The method is searched on the runtime type among non-public instance methods only,
            // so a public SetCallback would not be found.
            MethodInfo mi = subsystem.GetType().GetMethod("SetCallback", BindingFlags.Instance | BindingFlags.NonPublic);
            if (mi == null)
            {
                project.Parent.Parent.Parent.ApplicationLog.Error(LogId.DWCoreModel, "Callback cannot be set because subsystem '{0}' does not implement required method.", type);
                return false;
            }
            // invoke non-public method (you do not want it to be public)
            return (Boolean)mi.Invoke(subsystem, new object[] { callback }); // set the callback
        }

        #endregion
    }
}
