using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace QuateTo.ObjectModel {
	/// <summary>
	/// This interface defines the CommonSubSystem of a project.
	/// The common data model allows the implementation of system spanning services like notification
	/// and design time extensibility.
	/// </summary>
	public interface ICommonSubSystem : ISubSystem {
		/// <summary>
		/// Gets the current language for the project shared strings.
		/// </summary>
		ILanguage Language {
			// CommonSubSystem resolves this from its callback on first read and caches it until
			// the callback reports a change.
			get;
		}
		/// <summary>
		/// Gets the languages associated with the project.
		/// </summary>
		ILanguages Languages {
			// The project's language list. The default callback adds an entry here when it is
			// empty.
			get;
		}
		/// <summary>
		/// Gets the repository object holding the shared strings.
		/// </summary>
		IStrings Strings {
			// CommonSubSystem invalidates every cached string in this repository when the language
			// changes.
			get;
		}
		/// <summary>
		/// Gets the repository object holding the variables.
		/// </summary>
		IVariables Variables {
			get;
		}
		/// <summary>
		/// Gets the repository object holding the shared media.
		/// </summary>
		ISharedMedia SharedMedia {
			get;
		}
		/// <summary>
		/// Gets all content packages managed by the tree object model. 
		/// </summary>
		IContentPackages ContentPackages {
			get;
		}
		/// <summary>
		/// Occurs just before the current language is to be changed.
		/// </summary>
		event EventHandler<LanguageEventArgs> LanguageChanged;
	}
	/// <summary>
	/// This interface defines a callback for a CommonSubSystem.
	/// A callback supplies the current language and reports language changes 
	/// to the associated common sub system.
	/// </summary>
	public interface ICommonSubSystemCallback : ISubSystemCallback {
		/// <summary>
		/// Gets the current language for the project shared strings.
		/// </summary>
		ILanguage Language {
			// The default callback returns the first project language. If there is none, it adds
			// one from the thread UI culture.
			get;
		}
		
		/// <summary>
		/// Occurs just before the current language is to be changed.
		/// </summary>
		event EventHandler<LanguageEventArgs> LanguageChanged;
	}
}
