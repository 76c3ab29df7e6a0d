/*
 * Replaces the project factory hooks so that the content collection, each content item and each
 * content update are built as package types. Every override ignores readOnly and passes only the
 * parent on.
 */
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
	public class ClassFactoryProjectEx2 : ClassFactoryProjectEx
	{
		public ClassFactoryProjectEx2(ICOSConnection cos)
			: base(cos)
		{
		}

		protected override ProjectContents CreateProjectContents(DataObjectBase parent, bool readOnly)
		{
			return new ContentPackages(parent);
		}

		protected override ProjectContent CreateProjectContent(DataCollectionBase parent, bool readOnly)
		{
			return new ContentPackage(parent);
		}

		protected override ProjectContentUpdate CreateProjectContentUpdate(DataCollectionBase parent, bool readOnly)
		{
			return new ContentPackageUpdate(parent);
		}
	}
}
