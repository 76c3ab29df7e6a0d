using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	/// <summary>
	/// The text of a shared string in one project language, as ClassFactorySharedStringEx creates it.
	/// </summary>
	internal sealed class ProjectSharedStringValueEx : ProjectSharedStringValue, IText
	{
		public ProjectSharedStringValueEx(DataCollectionBase parent)
			: base(parent, false)
		{
		}

		public ILanguage Language
		{
			get { return ProjectLanguage as ILanguage; }
			set { ProjectLanguage = value as ProjectLanguageEx; }
		}

		public string Text
		{
			get { return Content; }
			set { Content = value; }
		}

		/// <summary>
		/// Checks the text out unless it is new or already checked out.
		/// </summary>
		public void AssureCheckedOut()
		{
			DWCoreObjectUpdater.CheckOut(this);
		}

		public bool Delete()
		{
			DWCoreObjectUpdater.Delete(this, new string[] { ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		public bool CheckOut()
		{
			DWCoreObjectUpdater.CheckOut(this);
			return true;
		}

		public bool CheckIn()
		{
			DWCoreObjectUpdater.CheckIn(this);
			return true;
		}

		public bool UndoCheckOut()
		{
			DWCoreObjectUpdater.UndoCheckOut(this);
			return true;
		}

		public event EventHandler<EventArgs> Deleted;
	}
}
