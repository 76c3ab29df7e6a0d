/*
 * Builds the objects of the SharedString area: project languages, project shared strings, their
 * types and their values, with history types for all but the string types. Each virtual method
 * returns a new instance from the matching constructor and keeps no state, so a subclass can
 * override a single creator to substitute a derived type. Items are built under a
 * DataCollectionBase parent, collections and history items under a DataObjectBase parent, and
 * history collections take no arguments.
 */
namespace AlnoLix.Tree
{
	//----------------------------------------------------------------------------
	//
	/// <generate>
	/// <summary>
	/// This class provides class factory for the 'SharedString' namespace.
	/// </summary>
	/// 
	/// <namespace>
	/// This class is part of the SharedString namespace.
	/// </namespace>
	/// </generate>
	/// 
	//---------------------------------
	//---------------------------------
	//---------------------------------
	//---------------------------------
	public class ClassFactorySharedString
	{
		/// <summary>
		/// Protected internal, so only this assembly or a subclass can make a factory.
		/// </summary>
		protected internal ClassFactorySharedString()
		{
		}

		protected internal virtual ProjectLanguage CreateProjectLanguage(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ProjectLanguage(Parent, ReadOnly);
		}

		protected internal virtual ProjectLanguages CreateProjectLanguages(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectLanguages(Parent, ReadOnly);
		}

		protected internal virtual ProjectLanguageHistory CreateProjectLanguageHistory(DataObjectBase Parent)
		{
			return new ProjectLanguageHistory(Parent);
		}

		protected internal virtual ProjectLanguageHistories CreateProjectLanguageHistories()
		{
			return new ProjectLanguageHistories();
		}

		protected internal virtual ProjectSharedString CreateProjectSharedString(DataCollectionBase Parent, System.Guid idIDProjectSharedStringType, bool ReadOnly)
		{
			return new ProjectSharedString(Parent, ReadOnly);
		}

		protected internal virtual ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectSharedStrings(Parent, ReadOnly);
		}

		protected internal virtual ProjectSharedStringHistory CreateProjectSharedStringHistory(DataObjectBase Parent)
		{
			return new ProjectSharedStringHistory(Parent);
		}

		protected internal virtual ProjectSharedStringHistories CreateProjectSharedStringHistories()
		{
			return new ProjectSharedStringHistories();
		}

		/// <summary>
		/// ProjectSharedStringType has item and collection creators but no history creators.
		/// </summary>
		protected internal virtual ProjectSharedStringType CreateProjectSharedStringType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ProjectSharedStringType(Parent, ReadOnly);
		}

		protected internal virtual ProjectSharedStringTypes CreateProjectSharedStringTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectSharedStringTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Values form their own group, separate from the strings, with their own collection and
		/// history types.
		/// </summary>
		protected internal virtual ProjectSharedStringValue CreateProjectSharedStringValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ProjectSharedStringValue(Parent, ReadOnly);
		}

		protected internal virtual ProjectSharedStringValues CreateProjectSharedStringValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectSharedStringValues(Parent, ReadOnly);
		}

		protected internal virtual ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory(DataObjectBase Parent)
		{
			return new ProjectSharedStringValueHistory(Parent);
		}

		/// <summary>
		/// Like the other history collection creators, this takes no arguments and returns a new,
		/// separate collection each time.
		/// </summary>
		protected internal virtual ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories()
		{
			return new ProjectSharedStringValueHistories();
		}


	}
}
