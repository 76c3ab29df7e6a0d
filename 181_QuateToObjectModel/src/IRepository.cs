using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel {
	#region ContentPackage interface definition
	/// <summary>
	/// This interface defines a content package.
	/// </summary>
	public interface IContentPackage : IRepositoryObject, IRepositoryObjectServiceProvider {
		/// <summary>
		/// Gets the package unqiue name.
		/// </summary>
		string UniqueName																													{ get; }
		/// <summary>
		/// Gets the package caption.
		/// </summary>
		string Caption																														{ get; }
		/// <summary>
		/// Gets the package description.
		/// </summary>
		string Description																												{ get; }
		/// <summary>
		/// Gets the latest version of the package.
		/// </summary>
		Version Version																														{ get; }
		/// <summary>
		/// Gets a list of all updated of this package, sorted by date.
		/// </summary>
		IEnumerable<IContentPackageUpdate> Updates																		{ get; }
		/// <summary>
		/// Creates a content package update of a certain type. A full update type requires
		/// the uniqueness properties of all package content to be adjusted. 
		/// </summary>
		bool Update (ContentUpdate type, Version version, string comment);
	}
	/// <summary>
	/// This interface defines an object that can be managed by a content package.
	/// </summary>
	public interface IContentPackageObject {
		/// <summary>
		/// Gets the package context of this object.
		/// </summary>
		IContentPackage Package																										{ get; } 
		/// <summary>
		/// Gets or sets the state of this package object.
		/// </summary>
		ContentObjectState ContentState {
			// Unknown is the zero value of ContentObjectState, so it is the default when no state
			// has been assigned.
			get;
			set;
		}
	}
	/// <summary>
	/// This interface defines a service provided for all content package objects.
	/// </summary>
	public interface IContentPackageObjectService {
		/// <summary>
		/// Add this object to a content package.
		/// </summary>
		bool AddToPackage (IContentPackage package);
		/// <summary>
		/// Remove this object from a content package.
		/// </summary>
		bool RemoveFromPackage ();
	}
	#endregion
}
