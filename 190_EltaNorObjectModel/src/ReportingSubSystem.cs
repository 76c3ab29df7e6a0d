using System;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.Resources;

namespace EltaNor.ObjectModel
{
	/// <summary>
	/// Represents the reporting subsystem.
	/// </summary>
	internal sealed class ReportingSubSystem : IReportingSubSystem, IContextObjects
	{
		/// <summary>
		/// This fixed ID makes every instance of the subsystem equal and gives them the same hash.
		/// </summary>
		private static Guid id = new Guid("5084E55E-E4B6-45EE-B698-2328D568422F");
		private Project project = null;
		private IObjectModelRoot rootOM = null;
		private IReportingSubSystemCallback callback = null; 

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportingSubSystem">ReportingSubSystem</see> class using the specified arguments.
		/// </summary>
		public ReportingSubSystem(Project _project)
		{
			this.project = _project;
			//
			// register factories of Reporting subsystem's objects from DW
			//
			ClassFactoryManager classFactoryManager = this.project.Root().Factory;
			// Factories are registered only once per factory manager, so creating a second
			// subsystem does not replace them.
			if (classFactoryManager.IsClassFactoryReportingSet() == false)
				classFactoryManager.SetClassFactoryReporting(new ClassFactoryReport());
			if (classFactoryManager.IsClassFactoryReportingBookSet() == false)
				classFactoryManager.SetClassFactoryReportingBook(new ClassFactoryBook());

			// The object model root is reached through three parent levels above the project.
			this.rootOM = (this.project as IProject).Parent.Parent.Parent;
		}

		#region IReportingSubSystem Members

		/// <summary>
		/// Code unique identifier of a subsystem.
		/// Commonly that is a random generated GUID hard coded in the source code of assembly for this type of subsystem. 
		/// Each instance of derived assembly, that resides in created project.
		/// This need special care if and when should we implement support for linking 2 instance of same project.
		/// </summary>
		public Guid ID
		{
			get { return ReportingSubSystem.id; }
		}

		/// <summary>
		/// Type of subsystem
		/// </summary>
		public SubSystemType Type
		{
			get { return SubSystemType.Reporting; }
		}

		/// <summary>
		/// OM wrapper to be able to access parent OM object of subsystem.
		/// </summary>
		/// <remarks>
		/// This accessor is used in conjunction with ISubSystems collection. There it 
		/// is necessary to find parent Project object via uppper level objects.
		/// </remarks>
		public IProject Parent
		{
			get
			{
				return this.project as IProject;
			}
		}

		/// <summary>
		/// Construct of the Name that only has a purpose of showing report book object names in an error message.
		/// </summary>
		/// <remarks>
		/// The report books as defined in the database (LPBinaryContentObjects) have no name. 
		/// From code generation perspective this is a successful execution (no Unable to instantiate errors like in 5.7). 
		/// Name is not used as is in code generation. It is only displayed in an error message.
		/// </remarks>
		public static string NameForObjectWithMissingName
		{
			get { return "###CorruptedObject_NameIsMissing"; }
		}
		
		/// <summary>
		/// Callback interface for the subsystem.
		/// </summary>
		public IReportingSubSystemCallback Callback
		{
			get { return this.callback; }
		}

		/// <summary>
		/// Set new callback to the subsystem.
		/// </summary>
		/// <param name="_callback"></param>
		/// <returns>bool</returns>
		private bool SetCallback(ISubSystemCallback _callback)
		{
			bool success = true;
			// A callback of the wrong type, or a null one, is logged as a warning and replaced by
			// a no-op callback. Callback is therefore never left null, but the method returns
			// false.
			this.callback = _callback as IReportingSubSystemCallback;
			if (this.callback == null)
			{
				// rootOM is resolved again in case it was never set.
				if (this.rootOM == null)
					this.rootOM = (this.project as IProject).Parent.Parent.Parent;

				this.rootOM.ApplicationLog.Warning(LogId.ReportingModel, "Callback passed to reporting subsytem is of wrong type '{0}'.", _callback != null ? _callback.GetType().ToString() : "unknown");
				this.callback = new ReportingSubSystemCallback();
				success = false;
			}
			return success;
		}

		#endregion IReportingSubSystem Members

		#region IMetaPublic Members

		/// <summary>
		/// Unique name of the metadata object group's type.
		/// This name is defined once, through documentation, and can never be changed (have no effect in code generation process).
		/// onVision supported types:
		///		Class
		///		SubSystem
		///		Variable
		///		Property
		///		PropertyValue
		///		MatchupQuery
		///		KeyFigure
		///		Unit
		///		OwningGroup
		///		KeyFigureGroup
		///		CalculatedKeyFigure
		///		DimensionOwner
		/// </summary>
		public string Name
		{
			get { return "ReportingSubSystem"; }
		}

		/// <summary>
		/// Description of the metadata object group's type.
		/// </summary>
		public string Description
		{
			get { return Strings.ReportingSubSystem_Description; }
		}

		#endregion IMetaPublic Members

		public IContextObjects ContextObjects
		{
			get { return this; }
		}

		public IObjectModelRoot ObjectModelRoot
		{
			get { return this.rootOM; }
		}

		public IApplicationInfo ApplicationInfo
		{
			get { return this.rootOM.ApplicationInfo; }
		}

		public IApplicationLog ApplicationLog
		{
			get { return this.rootOM.ApplicationLog; }
		}

		public IMessageStack MessageStack
		{
			get { return this.rootOM.MessageStack; }
		}

		public IReportCatalogCollection ReportCatalogs
		{
			get { return this.project.Reportings as IReportCatalogCollection; }
		}
		
		#region IContextObjects Members

		/// <summary>
		/// Dispose method
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Finds Context object with the specfied id. 
		/// This method is currently not implemented for Reporting subsystem.
		/// </summary>
		/// <param name="id">The object unique id</param>
		/// <returns>NULL</returns>
		public IContextObject Find(ContextObjectID id)
		{
			// Lookups without a context always return null here.
			return null;
		}

		/// <summary>
		/// Find the context object by specified type and object name/unique name.
		/// This method is currently not implemented for Reporting subsystem.
		/// </summary>
		/// <param name="type">Type of object</param>
		/// <param name="name"></param>
		/// <returns>NULL</returns>
		public IContextObject Find(ContextObjectType type, string name)
		{
			return null;
		}

		/// <summary>
		/// Finds Context object with the specfied id inside specified context. 
		/// </summary>
		/// <param name="id">The object unique id</param>
		/// <param name="context">The context object to use for search</param>
		public IContextObject Find(ContextObjectID id, IContextObject context)
		{
			if (context == null)
				return null;
			// Only a context whose inner object is a ReportContext can be searched. Any other
			// context gives null.
			ReportContext context2 = context.InnerObject as ReportContext;
			if (context2 == null)
				return null;
			return context2.FindContextObject(id);
		}

		/// <summary>
		/// Find the context object by specified type and object name/unique name inside specified context.
		/// </summary>
		/// <param name="type">Type of object</param>
		/// <param name="name">Object name</param>
		/// <param name="context">The context object to use for search</param>
		public IContextObject Find(ContextObjectType type, string name, IContextObject context)
		{
			if (context == null)
				return null;
			ReportContext context2 = context.InnerObject as ReportContext;
			if (context2 == null)
				return null;
			return context2.FindContextObject(type, name);
		}

		#endregion IContextObjects Members

		#region IComparable Members

		/// <summary>
		/// Returns a unique hash code of this class (different from hash code of other instances of this class)
		/// </summary>
		/// <returns>hash code</returns>
		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		/// <summary>
		/// Determines wheter the specified object and the current object are the same. This method uses class-specific criteria to compare the object ID.
		/// </summary>
		/// <param name="obj">The instance to compare to this object.</param>
		/// <returns>true if the object and the current object are the same; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// The exact runtime type must match, so instances of derived types never compare
			// equal.
			if ((obj == null) || (this.GetType() != obj.GetType()))
				return false;
			return this.ID == (obj as ReportingSubSystem).ID;
		}

		/// <summary>
		/// Returns a string that describes this instance.
		/// </summary>
		/// <returns>string representation of this instance</returns>
		public override string ToString()
		{
			return this.Name;
		}

		#endregion IComparable Members
	}

	/// <summary>
	/// A no-op fallback callback. Every operation reports failure and gives no XML.
	/// </summary>
	internal class ReportingSubSystemCallback : IReportingSubSystemCallback
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ReportingSubSystemCallback()
		{
		}

		#region IReportingSubSystemCallback Members

		public bool UpdateReportStream(IReportBase report, ContextObjectIDManager updater, bool generateNewObjectIDs)
		{
			return false;
		}

		public bool GetDependencies(IReportBase report, ContextObjectIDManager updater)
		{
			return false;
		}

		public bool GetXmlDefinition(IReportBase report, out string xml)
		{
			xml = null;
			return false;
		}
		
		#endregion IReportingSubSystemCallback Members
	}
}
