using System;

namespace AlnoLix.Tree

{

	/// <summary>Factory that handles all class creations</summary>	

	public class ClassFactoryList

	{
		 /// <summary>Do not call this function directly</summary>		
		protected internal ClassFactoryList()
		{ 

		} 
		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectCalculation CreateProjectCalculation(DataCollectionBase<ProjectCalculation> Parent, bool ReadOnly)
		{ 
				// Each method is a virtual creation hook. A derived factory overrides it to
				// substitute a subclass, and the framework calls it instead of the constructor.
				return new ProjectCalculation(Parent, ReadOnly);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectCalculations CreateProjectCalculations(DataObjectBase Parent, bool ReadOnly)
		{ 
				return new ProjectCalculations(Parent, ReadOnly);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectCalculationHistory CreateProjectCalculationHistory(DataObjectBase Parent)
		{ 
			return new ProjectCalculationHistory(Parent);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectCalculationHistories CreateProjectCalculationHistories()
		{ 
			// The history collection is created without a parent or root. These are expected to be
			// set after creation.
			return new ProjectCalculationHistories();
		} 
		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectList CreateProjectList(DataCollectionBase<ProjectList> Parent, 
		                                                                   Guid idIDProjectListType, bool ReadOnly)
		{ 
				// idIDProjectListType is accepted but not passed to the constructor, so the list
				// does not receive the type from here.
				return new ProjectList(Parent, ReadOnly);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectLists CreateProjectLists(DataObjectBase Parent, bool ReadOnly)
		{ 
				return new ProjectLists(Parent, ReadOnly);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectListHistory CreateProjectListHistory(DataObjectBase Parent)
		{ 
			return new ProjectListHistory(Parent);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectListHistories CreateProjectListHistories()
		{ 
			return new ProjectListHistories();
		} 
		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectListType CreateProjectListType(DataCollectionBase<ProjectListType> Parent, bool ReadOnly)
		{ 
				return new ProjectListType(Parent, ReadOnly);
		} 

		/// <summary>Do not call this function directly</summary>		
		protected internal virtual ProjectListTypes CreateProjectListTypes(DataObjectBase Parent, bool ReadOnly)
		{ 
				return new ProjectListTypes(Parent, ReadOnly);
		}
 
	}  
 
}
