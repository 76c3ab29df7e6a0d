/*
 * Static helpers shared by the reporting object model. SetOrCreateDescription writes a
 * description, creating a shared string through the project's common subsystem when the object has
 * none. ExportNameAndDescription and ImportNameAndDescription write and read Name and Description
 * elements through a PackageManager; the export can also register the strings and their languages
 * with the updater. The CheckNestingLevel overloads measure depth with the private GetLevel
 * overloads and throw CollectionAddException when an add or move would go past level 7.
 */
using System;
using System.Linq;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.Tools;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectModel.bridaLor
{
	static class ObjectHelper
	{
		/// <summary>
		/// Enforces a 200-character limit on value before any write. If the object has no
		/// description yet, a new Description string is created and handed to setString, which the
		/// caller uses to attach it.
		/// </summary>
		public static void SetOrCreateDescription(IProject project, ILocalizableRepositoryObject o, string value, Action<ProjectSharedString> setString, bool noCheckIn = true)
		{
			Common.MaxValues.EnsureStringMaxLength(ref value, 200, null);
			if (o.LocalizedDescription == null)
			{
				if (noCheckIn)
				{
					// When noCheckIn is true, which is the default, the string is created inside
					// ExecuteNoCheckIn. The return stops the path below from adding a second
					// string.
					DWCoreObjectUpdater.ExecuteNoCheckIn(() =>
					{
						ICommonSubSystem sub = project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
						IString str = sub.Strings.Add(StringType.Description, "Description", value);
						setString(str as ProjectSharedString);
					});
					return;
				}

				ICommonSubSystem subSystem = project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
				IString s = subSystem.Strings.Add(StringType.Description, "Description", value);
				setString(s as ProjectSharedString);
			}
			else
			{
				// An existing description is edited in place, so no string is created and
				// setString is never called.
				o.LocalizedDescription.LocalizedText = value;
			}
		}

		public static void ExportNameAndDescription(this PackageManager manager, ILocalizableRepositoryObject o, bool registerDependencies = true)
		{
			manager.Builder.AddElement("Name", "ID", o.LocalizedName, o.Name.ID.ToString());
			// A missing description is still written, with Guid.Empty as its ID attribute.
			manager.Builder.AddElement("Description", "ID", o.Description, (o.LocalizedDescription == null ? Guid.Empty : o.LocalizedDescription.ID).ToString());

			// The updater receives the context object ID of each string and the StringID of every
			// language that has a text in it.
			if (registerDependencies)
			{
				manager.Updater.Add(o.Name.ContextObject.ID);
				foreach (ILanguage language in o.Name.Texts.Select(s => s.Language))
				{
					manager.Updater.Add(language.StringID);
				}
				if (o.LocalizedDescription != null)
				{
					manager.Updater.Add(o.LocalizedDescription.ContextObject.ID);
					foreach (ILanguage language in o.LocalizedDescription.Texts.Select(s => s.Language))
					{
						manager.Updater.Add(language.StringID);
					}
				}
			}
		}

		/// <summary>
		/// Reads what ExportNameAndDescription writes. It returns false, leaving both IDs as
		/// Guid.Empty, only when there is no Name element. A missing Description still returns
		/// true, with idDescription left empty.
		/// </summary>
		public static bool ImportNameAndDescription(this PackageManager manager, ILocalizableRepositoryObject o, out Guid idName, out Guid idDescription)
		{
			idName = idDescription = Guid.Empty;

			if (manager.Loader.SelectElement("Name"))
			{
				manager.Loader.ReadElement<string>(value => o.LocalizedName = value);
				manager.Loader.ReadAttribute("ID", out idName);
				manager.Loader.UnselectElement();
			}
			else
			{
				return false;
			}

			if (manager.Loader.SelectElement("Description"))
			{
				string value;
				manager.Loader.ReadElement<string>(out value);
				manager.Loader.ReadAttribute("ID", out idDescription);
				manager.Loader.UnselectElement();
				// A null or empty value is assigned only when the object already has a
				// description. For an object without one, empty input leaves Description
				// untouched.
				if (o.LocalizedDescription != null || !String.IsNullOrEmpty(value))
				{
					o.Description = value;
				}
			}

			return true;
		}

        /// <summary>
        /// The level counts the folder and each of its ancestors, and anything above 7 throws.
        /// addingReport only chooses which object name the error reports.
        /// </summary>
        public static void CheckNestingLevel(IFolder folder, bool addingReport)
        {
            if (folder == null)
                return;
            // Four Parent steps up from the catalog give the object model root that the exception
            // takes.
            Common.IObjectModelRoot root = folder.Catalog.Parent.Parent.Parent.Parent;
            int level = ObjectHelper.GetLevel(folder);
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepReportTree), addingReport ? ReportingReport.ObjectName() : ReportingFolder.ObjectName());
        }

        /// <summary>
        /// Checks placing folderSource under folderTarget. The result is the target's level plus
        /// the deepest relative depth inside the source. Example: target at level 3, source at
        /// level 2, deepest report at level 5, deepest folder at level 4. Then num3 = 3, num4 = 2
        /// and level = 3 + 3 = 6, which passes; a level of 8 would throw.
        /// </summary>
        public static void CheckNestingLevel(IFolder folderTarget, IFolder folderSource, bool addingReport)
        {
            if (folderTarget == null || folderSource == null)
                return;
            Common.IObjectModelRoot root = folderTarget.Catalog.Parent.Parent.Parent.Parent;
            int num1 = ObjectHelper.GetLevel(folderTarget);
            int num2 = ObjectHelper.GetLevel(folderSource);
            // The Count() > 0 test guards Max, which throws on an empty sequence. An empty source
            // contributes 0, so the level equals the target's level.
            int num3 = folderSource.AllReports.Count<IReportBase>() > 0 ? folderSource.AllReports.Max<IReportBase>(r => ObjectHelper.GetLevel(r)) - num2 : 0;
            int num4 = folderSource.AllFolders.Count<IFolder>() > 0 ? folderSource.AllFolders.Max<IFolder>(f => ObjectHelper.GetLevel(f)) - num2 : 0;
            // checked makes an overflow throw OverflowException instead of wrapping around.
            int level = checked(num1 + Math.Max(num3, num4));
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepReportTree), addingReport ? ReportingReport.ObjectName() : ReportingFolder.ObjectName());
        }

        /// <summary>
        /// The same check for the ObjectModel.IFolder interface, which reaches its catalog through
        /// ReportCatalog instead of Catalog.
        /// </summary>
        public static void CheckNestingLevel(ObjectModel.IFolder folder, bool addingReport)
        {
            if (folder == null)
                return;
            Common.IObjectModelRoot root = folder.ReportCatalog.Parent.Parent.Parent.Parent;
            int level = ObjectHelper.GetLevel(folder);
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepReportTree), addingReport ? ReportingReport.ObjectName() : ReportingFolder.ObjectName());
        }

        /// <summary>
        /// The two-folder check for ObjectModel.IFolder, with the same arithmetic as the overload
        /// above.
        /// </summary>
        public static void CheckNestingLevel(ObjectModel.IFolder folderTarget, ObjectModel.IFolder folderSource, bool addingReport)
        {
            if (folderTarget == null || folderSource == null)
                return;
            Common.IObjectModelRoot root = folderTarget.ReportCatalog.Parent.Parent.Parent.Parent;
            int num1 = ObjectHelper.GetLevel(folderTarget);
            int num2 = ObjectHelper.GetLevel(folderSource);
            int num3 = folderSource.AllReports.Count<ObjectModel.IReport>() > 0 ? folderSource.AllReports.Max<ObjectModel.IReport>(r => ObjectHelper.GetLevel(r)) - num2 : 0;
            int num4 = folderSource.AllFolders.Count<ObjectModel.IFolder>() > 0 ? folderSource.AllFolders.Max<ObjectModel.IFolder>(f => ObjectHelper.GetLevel(f)) - num2 : 0;
            int level = checked(num1 + Math.Max(num3, num4));
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepReportTree), addingReport ? ReportingReport.ObjectName() : ReportingFolder.ObjectName());
        }

        /// <summary>
        /// The book-tree version: same limit of 7, but it uses the book tree error text and the
        /// book or book folder object names.
        /// </summary>
        public static void CheckNestingLevel(IBookFolder folder, bool addingBook)
        {
            if (folder == null)
                return;
            Common.IObjectModelRoot root = folder.Catalog.Parent.Parent.Parent.Parent;
            int level = ObjectHelper.GetLevel(folder);
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepBookTree), addingBook ? ReportingBook.ObjectName() : ReportingBookFolder.ObjectName());
        }

        /// <summary>
        /// Books take the place of reports in the depth calculation.
        /// </summary>
        public static void CheckNestingLevel(IBookFolder folderTarget, IBookFolder folderSource, bool addingBook)
        {
            if (folderTarget == null || folderSource == null)
                return;
            Common.IObjectModelRoot root = folderTarget.Catalog.Parent.Parent.Parent.Parent;
            int num1 = ObjectHelper.GetLevel(folderTarget);
            int num2 = ObjectHelper.GetLevel(folderSource);
            int num3 = folderSource.AllBooks.Count<IBook>() > 0 ? folderSource.AllBooks.Max<IBook>(b => ObjectHelper.GetLevel(b)) - num2 : 0;
            int num4 = folderSource.AllFolders.Count<IBookFolder>() > 0 ? folderSource.AllFolders.Max<IBookFolder>(f => ObjectHelper.GetLevel(f)) - num2 : 0;
            int level = checked(num1 + Math.Max(num3, num4));
            if (level > 7)
                throw new Common.Exceptions.CollectionAddException(root, new InvalidOperationException(Resources.Strings.Error_TooDeepBookTree), addingBook ? ReportingBook.ObjectName() : ReportingBookFolder.ObjectName());
        }

        /// <summary>
        /// Counts the folder and each ancestor until Parent is null. A top-level folder gives 1,
        /// its child gives 2, and a null folder gives 0.
        /// </summary>
        private static int GetLevel(IFolder folder)
		{
			checked
			{
				int result = 0;
				while (folder != null)
				{
					folder = folder.Parent;
					++result;
				}
				return result;
			}
		}

		/// <summary>
		/// A report sits one level below its folder, so a report in a level-2 folder is level 3.
		/// </summary>
		private static int GetLevel(IReportBase report)
		{
			return checked(ObjectHelper.GetLevel(report.Parent) + 1);
		}

		private static int GetLevel(ObjectModel.IFolder folder)
		{
			checked
			{
				int result = 0;
				while (folder != null)
				{
					folder = folder.Parent;
					++result;
				}
				return result;
			}
		}

		private static int GetLevel(ObjectModel.IReport report)
		{
			return checked(ObjectHelper.GetLevel(report.Parent) + 1);
		}

		private static int GetLevel(IBookFolder folder)
		{
			checked
			{
				int result = 0;
				while (folder != null)
				{
					folder = folder.Parent;
					++result;
				}
				return result;
			}
		}

		/// <summary>
		/// A book counts one level below its parent book folder.
		/// </summary>
		private static int GetLevel(IBook book)
		{
			return checked(ObjectHelper.GetLevel(book.Parent) + 1);
		}
	}
}
