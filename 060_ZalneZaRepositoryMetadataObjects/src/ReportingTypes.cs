using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Annotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to the collection of objects of type <see cref="ReportingType"/>.
	/// </summary>
	[ContractPublication]
	public class ReportingTypes : DataCollectionBase<ReportingType>
	{
		/// <summary>
		/// Returns null for a null or empty id. A cached object is returned only when it is visible
		/// to the repository user of this registration; otherwise a one-item collection is
		/// initialized with the id and its single member is returned.
		/// </summary>
		internal static ReportingType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ReportingType result;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
					return result;

				// The factory may return null, in which case the method falls through and returns
				// null.
				ReportingTypes data = repository.Factory.CreateReportingTypes(null, true);

				if (data != null)
				{
					data.Init(id);
					return data.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Initializes this collection view with a parent object specified.
		/// </summary>
		/// <param name="parent">The data object that contains this collection of objects.</param>
		protected internal ReportingTypes(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Gets the section type to change data in collection.
		/// </summary>
		/// <param name="memberName">The type name.</param>
		/// <returns>The <see cref="ReportingType"/> object to change properties in a collection.</returns>
		public ReportingType this[string memberName]
		{
			get
			{
				ReportingType value = Name(memberName);
				// A missing name yields null unless the repository is configured to throw from
				// indexers.
				if (value == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

				return value;
			}
		}

		/// <summary>
		/// Gets a reporting type.
		/// </summary>
		/// <param name="enumKey">The value enum for reporting type.</param>
		/// <returns>The reporting type.</returns>
		public ReportingType this[EReportingType enumKey]
		{
			// Maps the enum value to a name through Id() and then uses the name lookup, so the
			// same case-insensitive matching and throwing rules apply.
			get { return this[enumKey.Id()]; }
		}

		/// <summary>
		/// Checks if the reporting type default is in the loaded collection.
		/// This method does not check children collections.
		/// </summary>
		/// <param name="name">The reporting name.</param>
		/// <returns>The indication that the current collection instance contains a type with specific name.</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to get <see cref="ReportingType"/> object.
		/// </summary>
		/// <param name="name">The name of <see cref="ReportingType"/>. </param>
		/// <param name="item">The type found in collection.</param>
		/// <returns>Returns the indication that the type was found.</returns>
		public bool TryGet(string name, out ReportingType item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Tries to get <see cref="ReportingType"/> object.
		/// </summary>
		/// <param name="name">The name of <see cref="ReportingType"/>. </param>
		/// <returns>The type found in collection.</returns>
		public ReportingType TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Case-insensitive linear search over the loaded items only; the first match wins and
		/// items with a null name are skipped. ToUpper uses the current culture, so results can
		/// vary by culture.
		/// </summary>
		private ReportingType Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ReportingType item in this)
			{
				if ((item != null) &&
					(item.Name != null) &&
					(item.Name.ToUpper().Equals(membername.ToUpper())))
					return item;
			}

			return null;
		}

		/// <summary>
		/// Gets metadata descriptor for an object type of the items contained by the current collection.
		/// </summary>
		/// <returns>The <see cref="ObjectDescriptor"/> object.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingType;
		}

		/// <summary>
		/// Creates new item for this collection.
		/// </summary>
		/// <param name="data">Raw data returned from database.</param>
		/// <param name="loadingType">The type of data loading.</param>
		/// <returns>The <see cref="ReportingType"/> object.</returns>
		internal override ReportingType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw Id column.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingType item = Repository.Factory.CreateReportingType(id);

			if (item != null && !item.IsValid)
				item.InitObjectData(data, loadingType);

			return item;
		}

		/// <inheritdoc/>
		internal override bool IsStandardRefresh
		{
			// Marks this collection as not using the standard refresh.
			get { return false; }
		}

		/// <summary>
		/// Creates a new <see cref="ReportingType"/> and adds it to the current collection.
		/// </summary>
		/// <returns>The type.</returns>
		public ReportingType Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new <see cref="ReportingType"/> and adds it to the current collection.
		/// </summary>
		/// <param name="id">The Id value to be used.</param>
		/// <returns>The new report type.</returns>
		public ReportingType Add(ObjectId id)
		{
			ReportingType item = null;

			if (IsReadOnly == false)
			{
				ReportingType newItem = Repository.Factory.CreateReportingType(id);

				if (newItem != null && !newItem.IsValid)
				{
					// Unlike reporting scripts, a new type gets no parent id, since types have no
					// parent.
					newItem.InitNewObject();
					AddMemberToCollection(newItem, true);
					item = newItem;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			// Null when the factory returns nothing or an already valid object.
			return item;
		}

		/// <summary>
		/// Called when a new object instance has been created and added to the collection.
		/// </summary>
		/// <param name="notification">The notification object containing the event arguments data.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored for read-only views and while a refresh is pending.
			if (IsReadOnly == false && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ReportingType newItem = Repository.Factory.CreateReportingType(id);

				if (newItem != null && !newItem.IsValid)
				{
					newItem.InitObjectData(notification);
					AddMemberToCollection(newItem, true);
				}
			}
		}

		/// <summary>
		/// Creates new <see cref="ReportingTypesViewFactory"/> object for this collection.
		/// </summary>
		public ReportingTypesViewFactory ViewFactory
		{
			get { return new ReportingTypesViewFactory(this); }
		}

		/// <summary>
		/// A view factory for <see cref="ReportingType"/> collection objects.
		/// </summary>
		[MethodReturningNewCollection]
		public sealed class ReportingTypesViewFactory : CollectionViewFactory<ReportingTypes, ReportingType>
		{
			internal ReportingTypesViewFactory(ReportingTypes collection) : base(collection) { }

			/// <summary>
			/// Creates a new <see cref="ReportingTypes"/> collection view based on the data from this collection with the specified filter applied.
			/// </summary>
			/// <param name="filter">The object containing the filter rules to be applied.</param>
			/// <returns>The <see cref="ReportingTypes"/> object.</returns>
			[MethodReturningNewCollection]
			public ReportingTypes CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				ReportingTypes view = Collection.Repository.Factory.CreateReportingTypes(null, true);

				if (view != null)
				{
					// The filtered view copies its source from this collection and is read-only,
					// so Add on it throws.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}
	}
}
