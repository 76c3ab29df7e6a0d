using System;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel {
	/// <summary>
	/// This class defines the CommonSubSystem of a project.
	/// </summary>
	internal sealed class CommonSubSystem : ICommonSubSystem, IContextObjects {
		/// <summary>
		/// The project must also be a DataObjectBase and an IProject. The constructor and the
		/// property getters cast it to those types and dereference the result without a null check.
		/// </summary>
		private Project																	project;
		private ICommonSubSystemCallback								callback;
		private ILanguage 															language;
		private IObjectModelRoot												rootOM 													= null;
		
		#region Events
		private EventHandler<LanguageEventArgs> languageChanged																					= null;
		#endregion
		
		/// <summary>
		/// A CommonSubSystem object constructs an instance of the common object model, bound to 
		/// a project within a content management system root. The common data model allows the implementation of system spanning 
		/// services like notification and entirely independent of any content management systems. 
		/// If a requested service is not available, an ArgumentException is thrown.
		/// </summary>
		public CommonSubSystem (Project _project) {
			project																															= _project;
            // Throws NullReferenceException if the project does not derive from DataObjectBase.
            ClassFactoryManager classFactory = project.Root().Factory;
            // Each extended factory is installed only when none is set yet, so a factory already
            // registered on this root is kept.
            if (!classFactory.IsClassFactorySharedStringSet()) {
                classFactory.SetClassFactorySharedString(new ClassFactorySharedStringEx());
            }
            if (!classFactory.IsClassFactoryVariableSet()) {
                classFactory.SetClassFactoryVariable (new ClassFactoryVariableEx());
            }
            if (!classFactory.IsClassFactorySharedMediaSet()) {
                classFactory.SetClassFactorySharedMedia(new ClassFactorySharedMediumEx());
            }
			// The object model root is three parent levels above the project. ApplicationInfo,
			// ApplicationLog and MessageStack dereference it without a null check.
			rootOM 																															= (project as IProject).Parent.Parent.Parent;
		}
		
		#region ICommonSubSystem interface implementation
		/// <summary>
		/// Gets the unique identifier of this sub system.
		/// </summary>
		public Guid ID																														{ get { return id; } }
		/// <summary>
		/// Gets the type of the sub system.
		/// </summary>
		public SubSystemType Type																									{ get { return SubSystemType.Common; } }
		/// <summary>
		/// Gets the name of the sub system.
		/// </summary>
		public string Name																												{ get { return "CommonSubSystem"; } }
		/// <summary>
		/// Gets the description of this sub system.
		/// </summary>
		public string Description																									{ get { return EltaNor.CommonObjectModel.Resources.Strings.CommonSubSystem_Description; } }
		/// <summary>
		/// Gets the CMS project parent of this sub system.
		/// </summary>
		public IProject Parent																										{ get { return (project as IProject); } }
		/// <summary>
		/// Gets the context objects for this sub system.
		/// </summary>
		public IContextObjects ContextObjects 																		{ get { return this; } }
		/// <summary>
		/// Gets the parent object model root object.
		/// </summary>
		public IObjectModelRoot ObjectModelRoot																		{ get { return rootOM; } }
		/// <summary>
		/// Gets the application info.
		/// </summary>
		public IApplicationInfo ApplicationInfo																		{ get { return rootOM.ApplicationInfo; } }
		/// <summary>
		/// Gets the application log.
		/// </summary>
		public IApplicationLog ApplicationLog																			{ get { return rootOM.ApplicationLog; } }
		/// <summary>
		/// Gets the system wide message stack.
		/// </summary>
		public IMessageStack MessageStack																					{ get { return rootOM.MessageStack; } }
		/// <summary>
		/// Gets the language for the project shared strings.
		/// </summary>
		public ILanguage Language {
			get {
				// The language is resolved lazily on first read and then cached. Only
				// callback_LanguageChanged replaces it later.
				if (language == null) {
					// No callback is ever passed in, so the first read installs the default
					// CommonSubSystemCallback through SetCallback. That path always logs warning
					// 30101.
					if (callback == null)
						SetCallback(null);
					language																														= callback.Language;
				}
				return language;
			}
		}
		/// <summary>
		/// Gets the languages associated with the project.
		/// </summary>
		public ILanguages Languages																												{ get { return project.ProjectLanguages as ILanguages; } }
		/// <summary>
		/// Gets the repository object holding the shared strings.
		/// </summary>
		public IStrings Strings																														{ get { return project.ProjectSharedStrings as IStrings; } }
		/// <summary>
		/// Gets the repository object holding the variables.
		/// </summary>
		public IVariables Variables																												{ get { return project.ProjectVariables as IVariables; } }
		/// <summary>
		/// Gets the repository object holding the shared media.
		/// </summary>
		public ISharedMedia SharedMedia																										{ get { return project.ProjectSharedMedias as ISharedMedia; } }
		/// <summary>
		/// Gets all content packages managed by the tree object model. 
		/// </summary>
		public IContentPackages ContentPackages																						{ get { return project.ProjectContents as IContentPackages; } }
		/// <summary>
		/// Gets a service at runtime.
		/// </summary>
		public object GetService (Type serviceType) {
			// No services are offered: every call throws, whatever the requested type.
			throw new ArgumentException("Not supported ICommonSubSystem service.");
		}
		/// <summary>
		/// Occurs just before the current language is to be changed.
		/// </summary>
		public event EventHandler<LanguageEventArgs> LanguageChanged {
			add { languageChanged += value; }
			remove { languageChanged -= value; }
		}
		#endregion
		
		#region IContextObjects interface implementation
		/// <summary>
		/// Find context object ...
		/// </summary>
		public IContextObject Find(ContextObjectID id) {
			// A null id yields null rather than an exception.
			if (id == null)
				return null;
			// Only variables and shared strings are resolved by id; every other type yields null.
			switch (id.Type) {
				case ContextObjectType.Variable:
					IVariable variable																											= Variables[id.ID];
					if (variable != null)
						return variable.ContextObject;
					break;
				case ContextObjectType.SharedString:
					IString sharedString																										= Strings[id.ID];
					if (sharedString != null)
						return sharedString.ContextObject;
					break;
				default:
					break;
			}
			return null;
		}
		
		/// <summary>
		/// Find context object ...
		/// </summary>
		public IContextObject Find(ContextObjectType type, string name) {
			// Only variables are resolved by name; shared strings and every other type yield null.
			switch (type) {
				case ContextObjectType.Variable:
					IVariable variable																											= Variables[name];
					if (variable != null)
						return variable.ContextObject;
					break;
				default:
					break;
			}
			return null;
		}
		#endregion
		
		#region Helper methods
		/// <summary>
		/// The context argument is ignored, so these overloads behave like the ones without it.
		/// </summary>
		public IContextObject Find(ContextObjectID id, IContextObject context) {
			return this.Find(id);
		}
		public IContextObject Find(ContextObjectType type, string name, IContextObject context) {
			return this.Find(type, name);
		}
		#endregion
		
		#region IDisposable interface implementation
		/// <summary>
		/// Dispose of this object and free all allocated resources.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
		
		#region Object overrides
		/// <summary>
		/// Return a hash code value for this project sub system.
		/// </summary>
		public override int GetHashCode() {
			return ID.GetHashCode();
		}
		/// <summary>
		/// Determines whether the specified Object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj) {
			// GetType on base still returns the runtime type, so only another CommonSubSystem can
			// compare equal.
			if (obj == null || base.GetType() != obj.GetType())
				return false;
			// ID is static, so any two instances compare equal and share one hash code.
			return (ID == (obj as ICommonSubSystem).ID);
		}
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString() {
			return Name;
		}
		#endregion
		
		#region Callback 
		/// <summary>
		/// Returns false when the argument is not an ICommonSubSystemCallback, including null. In
		/// that case the default callback is installed and a warning is logged.
		/// </summary>
		private bool SetCallback (ISubSystemCallback _callback) {
			bool																													result											= true;
			callback																															= _callback as ICommonSubSystemCallback;
			if (callback == null) {
				// If rootOM is null, it is derived again with the same parent walk the constructor
				// uses, so the warning can be logged.
				if (rootOM == null)
					rootOM																															= (project as IProject).Parent.Parent.Parent;
				rootOM.ApplicationLog.Warning(LogId.CommonModel, "Callback passed to common subsytem is of wrong type '{0}'.",
				                              (_callback != null) ? _callback.GetType().ToString() : "unknown");
				callback																														= new CommonSubSystemCallback(this);
				result																															= false;
			}
			// The handler is attached on every call, so calling this twice with the same callback
			// would run the handler twice per change.
			callback.LanguageChanged																									+= callback_LanguageChanged;
			return result;
		}
		private void callback_LanguageChanged (object sender, LanguageEventArgs e) {
			// Set the culture and cached language before invalidating the string caches, so the
			// strings rebuild against the new language.
			project.SharedStringCulture																								= e.Object.Culture;
			language																														= e.Object;
			// foreach casts each item, so every shared string must be a ProjectSharedStringEx or
			// an InvalidCastException is thrown.
			foreach (ProjectSharedStringEx item in Strings)
			   item.InvalidateCache();
			// Subscribers run only after the culture, the language and the string caches have been
			// updated.
			if (languageChanged != null)
				languageChanged(this, e);
		}
		#endregion
		
		private static Guid																												id																							= new Guid("{3084E55E-E4B6-45EE-B698-2328D568422F}");
	}
}
