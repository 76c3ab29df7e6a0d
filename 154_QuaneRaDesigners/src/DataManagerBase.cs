/*
 * Abstract base for list data managers: it holds the application connection, the attached list and
 * the member-property collection, and wraps the notification events that derived managers raise
 * through the protected Fire helpers. Derived classes supply initialization, capability
 * calculation, hierarchy updates and sorting or filter access. Setting Dirty to true raises
 * ListChanged while a list is attached, notifications are not suspended and the GetErrorsCount
 * handlers report no errors. Assigning List moves the Updated subscription to the new list and
 * re-raises it as ListUpdated. InitializeCaptions fills display captions on a list model's names,
 * members, formulas and selected properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRa.Designers.Helpers;
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using IList=Torvodex.Olap.ObjectModel.IList;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers
{
	// ListSetFailedEventHandler, ListSetEventHandler and GetErrorsCountEventHandler stand in EventsDefault.cs.

    /// <summary>
    /// Base class for more specific data managers.
    /// </summary>
	internal abstract class DataManagerBase
	{
        /// <summary>
        /// Backing field for Dirty; writing it directly skips the ListChanged notification that the
        /// property setter raises.
        /// </summary>
        private bool _dirty;

        /// <summary>
        /// Created once per manager and never replaced; InnerMemberProperties and
        /// DatabaseMemberProperties both return it, and InitializeCaptions uses it to caption
        /// MemberProperty values.
        /// </summary>
        private readonly DatabaseMemberProperties _innerMemberProperties = new DatabaseMemberProperties();

		/// <summary>
		/// Starts with notifications enabled and no formulas flagged. The connection is stored as
		/// given; AllowVariables, ApplicationContext, AllowChangeHierarchy and InitializeCaptions
		/// all read its Parent.
		/// </summary>
		protected DataManagerBase(IApplicationConnection connection)
		{
			SuspendListChanged = false;

			ListContainsFormulas = false;

			ApplicationConnection = connection;
		}

		public virtual event ListSetFailedEventHandler ListSetFailed;

		public virtual event ListSetEventHandler ListSet;

		public virtual event ListEventHandler ListChanged;

		public virtual event HierarchyChangedEventHandler HierarchyChanged;

		/// <summary>
		/// Works as a query rather than a notification: handlers report through the Counter of the
		/// args object, and GetErrorsCountFire returns it.
		/// </summary>
		public virtual event GetErrorsCountEventHandler GetErrorsCount;

		/// <summary>
		/// Gets or sets the capabilities of the list.
		/// </summary>
		public ListCapabilities Capabilities { get; set; }

		/// <summary>
		/// member properties collection
		/// </summary>
		protected DatabaseMemberProperties InnerMemberProperties
		{
			get { return _innerMemberProperties; }
		}


		/// <summary>
		/// With no handler the count is 0, so HasErrors is false and ListChanged is not held back.
		/// One args object is shared by every handler in the invocation list, so the result is the
		/// Counter left after the last handler runs.
		/// </summary>
		protected int GetErrorsCountFire()
		{
			if (GetErrorsCount != null)
			{
				ErrorsCounterEventArgs errorsCounterArgs = new ErrorsCounterEventArgs();

				GetErrorsCount(this, errorsCounterArgs);

				return errorsCounterArgs.Counter;
			}

			return 0;
		}

		protected void ListSetFailedFire(object sender, ErrorEventArgs e)
		{
			if (ListSetFailed != null)
				ListSetFailed(sender, e);
		}

		protected void ListSetFire(object sender, EventArgs e)
		{
			if (ListSet != null)
				ListSet(sender, e);
		}

		/// <summary>
		/// Held back while HasErrors is true, and HasErrors raises GetErrorsCount on each call; a
		/// change skipped here is not replayed later.
		/// </summary>
		protected void ListChangedFire(object sender, ListEventArgs args)
		{
			if (ListChanged != null && !HasErrors)
				ListChanged(sender, args);
		}

		protected void HierarchyChangedFire(object sender, EventArgs e)
		{
			if (HierarchyChanged != null)
				HierarchyChanged(sender, e);
		}


        /// <summary>
        /// Gets or sets a value indicating whether list model contains some formulas by chance.
        /// </summary>
        public bool ListContainsFormulas { get; set; }

		/// <summary>
		/// Gets a value indicating whether list control can contain variables.
		/// </summary>
		public bool AllowVariables
		{
            // True only for the IntellectualDesigner application type; every other type disallows
            // variables.
            get
            {
                ApplicationType type = ApplicationConnection.Parent.ApplicationInfo.Type;
                return type == ApplicationType.IntellectualDesigner;
            }
		}

		/// <summary>
		/// Gets or sets a current list context object.
		/// </summary>
		public IContextObject ListContext { get; set; }

		/// <summary>
		/// Gets current application context.
		/// </summary>
		public IApplicationContext ApplicationContext
		{
			get { return ApplicationConnection.Parent; }
		}

        public IApplicationConnection ApplicationConnection { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the state of list changed notification.
		/// </summary>
		public bool SuspendListChanged { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether list model data was changed.
		/// </summary>
		public bool Dirty
		{
			get { return _dirty; }
			// The flag is stored before notifying. Only a true value notifies, and it does so on
			// each assignment, even if Dirty was already true; ListChanged gets null args, so
			// handlers must not rely on them.
			set
			{
				_dirty = value;
				if (value && _list != null && !SuspendListChanged)
				{
					ListChangedFire(this, null);
				}
			}
		}

        /// <summary>
        /// Gets a value indicating whether something is invalid.
        /// </summary>
		public bool HasErrors
		{
			// Re-queries the handlers on every read; no count is cached.
			get { return GetErrorsCountFire() > 0; }
		}

		/// <summary>
		/// Gets a value indicating is it possible to change hierarchy or dimension.
		/// </summary>
		public bool AllowChangeHierarchy
		{
			get
			{
                // Always true outside IntellectualDataManager; inside it, true only when the list
                // is not a TargetForm. In that application type List must be set, because _list is
                // read without a null check.
                return ApplicationConnection.Parent.ApplicationInfo.Type != ApplicationType.IntellectualDataManager ||
                       (ApplicationConnection.Parent.ApplicationInfo.Type == ApplicationType.IntellectualDataManager &&
                         !_list.Is(ListType.TargetForm));

			}
		}

		public abstract IHierarchyBase BaseHierarchy { get; }

		/// <summary>
		/// Public view of the same instance returned by InnerMemberProperties.
		/// </summary>
		public DatabaseMemberProperties DatabaseMemberProperties
		{
			get
			{
				return _innerMemberProperties;
			}
		}

        /// <summary>
        /// Changed only through the List setter, which keeps the Updated subscription in step with
        /// the attached list.
        /// </summary>
        private IList _list;

		public IList List
		{
			get { return _list; }
			set
			{
				// Unsubscribing first stops a replaced list from still raising ListUpdated here;
				// assigning the same list again leaves exactly one subscription.
				if (_list != null)
				{
					_list.Updated -= OnListUpdated;
				}
				_list = value;
				if (_list != null)
				{
					_list.Updated += OnListUpdated;
				}
			}
		}

		/// <summary>
		/// Re-raises with this manager as sender and EventArgs.Empty, so the list's own sender and
		/// args are not passed on.
		/// </summary>
		private void OnListUpdated(object sender, EventArgs e)
		{
			EventHandler<EventArgs> handler = ListUpdated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public event EventHandler<EventArgs> ListUpdated;

		public string ListDescription
		{
			get
			{
				// Returns an empty string when no list is attached; the setter below requires a
				// list.
				if (_list != null)
					return _list.Description;

				return String.Empty;
			}
			set
			{
				_list.Description = value;
			}
		}

		/// <summary>
		/// Shares the custom-data caption defined on MemberBrowserDocumentBase.
		/// </summary>
		public static string EditFormulaCaption
		{
			get { return MemberBrowserDocumentBase.CustomDataCaption; }
		}

        /// <summary>
        /// Initializes captions for string members of the list model.
        /// </summary>
        /// <param name="listModel">List model object to get string memebers from.</param>
        /// <param name="alias">A database alias to read captions from.</param>
        /// <param name="cube">A cube contained required hierarchy.</param>
        /// <param name="olapHierarchy">OLAP hierarchy.</param>
        /// <param name="flatMode">Whether to read captions in flat mode.</param>
	    protected void InitializeCaptions(ListModel listModel, IDatabaseAlias alias, ICube cube, IHierarchy olapHierarchy, bool flatMode)
		{
			// A null model is a no-op.
			if (listModel == null)
				return;

            // Runs only for server models whose hierarchy has a Parent. Cube, dimension and
            // hierarchy captions come from the hierarchy's grandparent, parent and itself, and
            // only literal values (Type Value) get them.
            if (listModel is ServerListModel && olapHierarchy != null && olapHierarchy.Parent != null)
            {
                ServerListModel serverListModel = (ServerListModel)listModel;
                if (serverListModel.CubeUName.Type == ValueType.Value)
                {
                    serverListModel.CubeUName.Caption = olapHierarchy.Parent.Parent.DisplayName;
                }
                if (serverListModel.DimensionUName.Type == ValueType.Value)
                {
                    serverListModel.DimensionUName.Caption = olapHierarchy.Parent.DisplayName;
                }
                if (serverListModel.HierarchyUName.Type == ValueType.Value)
                {
                    serverListModel.HierarchyUName.Caption = olapHierarchy.DisplayName;
                }
            }

			// The first callback gets each property's value type and typed value and returns true
			// for any formula and for the listed level and unique-name kinds; the second returns
			// false only for the MemberSelection type. flatMode is passed straight to the scanner.
			IListModelScanner listScanner =
				listModel.GetScanner(flatMode,
				                     (valueType, typedValue) =>
				                      {
                                          if (typedValue.Type == ValueType.Formula)
                                              return true;

				                          if (
				                              valueType == ListPropertyValueType.Level ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypePropertyUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeSortDemensionUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeCriteriaUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeShortUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeSuffixUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypePrefixUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeDaysUniqueName ||
				                              valueType == ListPropertyValueType.ListPropertyValueTypeParentForSum)
				                          {
				                              return true;
				                          }

				                          return false;
				                      },
				                     (type) => (!type.Equals(typeof (MemberSelection)))
					);


			// Calculate captions for members
			if (olapHierarchy != null && alias != null && cube != null)
			{
				// Member captions are set only when hierarchy, alias and cube are all given,
				// although only the hierarchy is used: it receives each member's Value and writes
				// the caption back through the second lambda.
				olapHierarchy.GetMemberCaptions(listScanner.Members,
				                                (TypedString element) => element.Value,
				                                (TypedString element, string caption) => element.Caption = caption);
			}

			// Formula captions are set even without a hierarchy, from each element's FormulaUName
			// evaluated in the current ListContext.
			ApplicationConnection.Parent.FormulaParser.ToCaption(
				listScanner.Formulas,
				ListContext,
				(TypedBase element) => element.FormulaUName,
				(TypedBase element, string caption) => element.Caption = caption);

			foreach (ITypedProperty typedProperty in listScanner.Properties)
			{
				// Properties holding formulas are skipped; only literal values are captioned in
				// this loop.
				if (typedProperty.Property.Type == ValueType.Formula)
					continue;

				switch (typedProperty.Type)
				{
					// Level-like values are looked up by name in the hierarchy's Levels. Without a
					// hierarchy or a TypedString they stay uncaptioned. If no level matches, the
					// raw value becomes the caption, so "Year" with no such level is shown as
					// "Year".
					case ListPropertyValueType.Level:
					case ListPropertyValueType.ListPropertyValueTypePropertyUniqueName:
					case ListPropertyValueType.ListPropertyValueTypeSuffixUniqueName:
                        if (olapHierarchy == null)
                            continue;

                        var typedPropertyString = typedProperty.Property as TypedString;
					    if (typedPropertyString == null)
					        continue;

					    ILevel level = olapHierarchy.Levels[typedPropertyString.Value];
					    if (level != null)
					    {
					        typedPropertyString.Caption = level.DisplayName;
					    }
					    else
					    {
					        typedPropertyString.Caption = typedPropertyString.Value;
					    }

					    break;

					// Number values are captioned with the localized double form of the stored
					// string; non-string values are skipped.
					case ListPropertyValueType.Number:
					    TypedString typedPropertyValue = typedProperty.Property as TypedString;
                        if (typedPropertyValue == null)
                            continue;

                        typedPropertyValue.Caption = LocalizedValues.MakeLocalizedDouble(typedPropertyValue.Value);
					    break;

					// A name missing from the member-property collection keeps its existing
					// caption.
					case ListPropertyValueType.MemberProperty:
                        TypedString memberPropertyTypedValue = typedProperty.Property as TypedString;
						if (memberPropertyTypedValue != null)
						{
                            DatabaseMemberProperty memberProperty = _innerMemberProperties[memberPropertyTypedValue.Value];
							if (memberProperty != null)
							{
                                memberPropertyTypedValue.Caption = memberProperty.Caption;
							}
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// StringDataManager calls this from its CustomListModel setter whenever the model
		/// reference changes.
		/// </summary>
		protected abstract void Initialize();

		protected abstract void UpdateListCapabilities();

		public abstract bool IsListModel();

	    public abstract void UpdateHierarchy(ChangedData changedData);

		public abstract Sorting GetSorting(bool create);

		public abstract ComplexFilter GetFilter(bool create);

	    public abstract void SetFilter(ComplexFilter complexFilter);

		/// <summary>
		/// Intended to test ListCapabilities flags; StringDataManager requires every requested bit
		/// to be set.
		/// </summary>
		public abstract bool IsListCapableTo(ListCapabilities someListCapability);

	    public abstract bool FilterIsEmpty { get; }
        
	}
}
