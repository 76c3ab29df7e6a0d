/*
 * Plugs extended types into the shared-string factory for the language collection and its items,
 * the shared-string collection and its items, and each string's value collection and value items.
 * Each hook builds the new object from the parent alone and ignores readOnly.
 */
using System;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	sealed class ClassFactorySharedStringEx : ClassFactorySharedString
	{
		protected override ProjectLanguages CreateProjectLanguages(DataObjectBase parent, bool readOnly)
		{
			return new ProjectLanguagesEx(parent);
		}

		protected override ProjectLanguage CreateProjectLanguage(DataCollectionBase parent, bool readOnly)
		{
			return new ProjectLanguageEx(parent);
		}

		protected override ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase parent, bool readOnly)
		{
			return new ProjectSharedStringsEx(parent);
		}

		/// <summary>
		/// The string type id is ignored, so every shared string gets one type.
		/// </summary>
		protected override ProjectSharedString CreateProjectSharedString(DataCollectionBase parent, Guid idIDProjectSharedStringType, bool readOnly)
		{
			return new ProjectSharedStringEx(parent);
		}

		protected override ProjectSharedStringValues CreateProjectSharedStringValues(DataObjectBase parent, bool readOnly)
		{
			return new ProjectSharedStringValuesEx(parent);
		}

		protected override ProjectSharedStringValue CreateProjectSharedStringValue(DataCollectionBase parent, bool readOnly)
		{
			return new ProjectSharedStringValueEx(parent);
		}
	}
}
