/*
 * Content-package wrapper around a data object. It exposes an editable name, content id,
 * protection flag and state, plus its sub-objects, update, commit and rollback, and permission
 * checks for create, overwrite and skip.
 */
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Content.Import;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	internal interface IContentObject<out T> where T : DataObjectBase
	{
		T DataObject { get; }
		string Name { get; set; }
		ObjectId ContentId { get; set; }
		bool IsContentProtected { get; set; }
		ProjectContentState ContentState { get; set; }

		IEnumerable<DataObjectBase> SubObjects { get; }

		void Update();
		void Rollback();
		void Commit();

		bool CheckCreatePermission();
		bool CheckOverwritePermission();
		bool CheckSkipPermission();
	}
}
