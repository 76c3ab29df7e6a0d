/*
 * Defines the objects that the property grid inspects for lists, views, slicer panels, axis
 * panels, member properties and cell readers. Each class carries a TypeConverter attribute naming
 * the converter that builds its descriptors. ListObjectWrapper listens to the wrapped list's
 * Refreshed and Updated events and re-raises both as its own Refresh event until Detach is called.
 * The AdhocBaseGroup subclasses only hold references copied from their constructor arguments,
 * report Attached as false, and have a Detach that does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;

namespace  EltaNor.ObjectProperties
{
    #region AdhocBaseGroup
    /// <summary>
    /// The basic properites group of adhoc component.
    /// It handles the refresh of adhoc object.
    /// </summary>
    class  AdhocBaseGroup
    {
        #region Events

        public  event EventHandler Refresh;                       /// Refresh the control if its data been changed

        #endregion

        #region Public Properties

        /// <summary>
        /// Always returns null, and the subclasses below inherit it unchanged.
        /// </summary>
        public string ObjectName
        {
            get { return null; }
        }

        #endregion

        #region Constructors

        public AdhocBaseGroup()
        {
        }


        #endregion

        #region OnXXXX
        /// <summary>Raises the Refresh event.</summary>
        /// <param name="e">A Event containing event data.</param>
        protected  virtual void OnRefresh(System.EventArgs e)
        {
            // The delegate is null when nothing has subscribed, so the check avoids calling a null
            // delegate.
            if (Refresh != null)
                Refresh(this, e);
        }
        #endregion
    }


    #endregion
}


namespace EltaNor.ObjectProperties.ListsProperties
{
    #region ListObjectWrapper

    /// <summary>
    /// This attribute is how the property grid reaches ListTypeConverter when given a wrapper.
    /// </summary>
    [TypeConverter(typeof(ListTypeConverter))]
    class ListObjectWrapper : IObjectProperties
    {
        #region Private Variables

        private readonly Torvodex.Olap.ObjectModel.IList _list;
        /// <summary>
        /// True from construction until the first Detach call; it is the only guard against
        /// unhooking twice.
        /// </summary>
        private bool _attached;
        #endregion
        #region Constructors

        public ListObjectWrapper(Torvodex.Olap.ObjectModel.IList list)
        {
            _list = list;

            // Both list events go to the same handler, so listeners cannot tell a refresh from an
            // update.
            _list.Refreshed += new System.EventHandler<EventArgs>(OnEventListRefreshed);
            _list.Updated += new System.EventHandler<EventArgs>(OnEventListRefreshed);
            _attached = true;
        }
        #endregion


        #region Public Properties

        public Torvodex.Olap.ObjectModel.IList List
        {
            get
            {
                return _list;
            }
        }

        #endregion

        #region IObjectProperties members
        public string ObjectName
        {
            get { return _list.UniqueName; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {
            if (_attached)
            {
                // New delegate instances still remove the earlier subscriptions because delegates
                // compare equal when they share a target and method. The _attached guard makes
                // repeated Detach calls no-ops.
                _list.Refreshed -= new System.EventHandler<EventArgs>(OnEventListRefreshed);
                _list.Updated -= new System.EventHandler<EventArgs>(OnEventListRefreshed);
                _attached = false;
            }
        }
        #endregion

        #region Private Event Delegates

        /// <summary>
        /// The list's sender and arguments are dropped. Subscribers see the wrapper as sender and
        /// EventArgs.Empty.
        /// </summary>
        private void OnEventListRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        #endregion

        #region  EventHandlers

        public // Event for notifying list has been changed
            event EventHandler Refresh;
        #endregion

        #region OnXXX
        /// <summary>Raises the Refresh event.</summary>
        /// <param name="e">A Event containing event data.</param>
        /// Called when a list has been changed


        protected virtual void OnRefresh(System.EventArgs e)
        {
            // Same null check as in AdhocBaseGroup: raising the event with no subscribers is a
            // no-op.
            if (Refresh != null)
                Refresh(this, e);
        }
        #endregion

    }

    #endregion
}

namespace EltaNor.ObjectProperties
{
    #region AxisOlapListGroup

    /// <summary>
    /// The attribute on this subclass replaces the inherited ListTypeConverter, so this group's
    /// descriptors come from AxisOlapListTypeConverter.
    /// </summary>
    [TypeConverter(typeof(AxisOlapListTypeConverter))]
    class AxisOlapListGroup : EltaNor.ObjectProperties.ListsProperties.ListObjectWrapper, IObjectProperties
    {

        internal DrilledList drilledList;

        internal View view;

        /// <summary>
        /// The base constructor hooks the local OLAP list's events, so Detach inherited from the
        /// wrapper is what unhooks them.
        /// </summary>
        public AxisOlapListGroup(AxisOlapListProperties axisOlapListProperties)
            : base(axisOlapListProperties.LocalOlapList)
        {
            this.drilledList = axisOlapListProperties.DrilledList;
            this.view = axisOlapListProperties.View;
        }
    }
    #endregion

    /// <summary>
    /// Holds the view, cube, colour callback, MDX text and report as they were at construction;
    /// nothing here keeps them in step with the source object.
    /// </summary>
    [TypeConverter(typeof(ViewTypeConverter))]
    class ViewGroup : AdhocBaseGroup, IObjectProperties
    {
        #region Public Fields

        internal View view;
        internal Torvodex.Olap.ObjectModel.ICube cube;
        internal GetExcelColorsDelegate GetExcelColors;
        internal string mdxStatement;
        internal EltaNor.ObjectModel.IExcelReport report;

        #endregion

        #region Constructors

        public ViewGroup(AdhocPropertiesObjects adhocProperties)
        {
            this.view = adhocProperties.View;
            this.cube = adhocProperties.Cube;
            this.GetExcelColors = adhocProperties.GetExcelColors;
            this.mdxStatement = adhocProperties.MDXStatement;
            this.report = adhocProperties.Report;
            _attached = false;
        }
        #endregion
        #region IObjectProperties Members
        private bool _attached = false;

        /// <summary>
        /// Always false for this group, since nothing sets it to true.
        /// </summary>
        public bool Attached
        {
            get { return _attached; }
        }

        /// <summary>
        /// Does nothing because this group subscribes to no events.
        /// </summary>
        public void Detach()
        {

        }

        #endregion
    }

    [TypeConverter(typeof(AdhocSlicerPanelTypeConverter))]
    class AdhocSlicerPanelGroup : AdhocBaseGroup, IObjectProperties
    {
        internal ISlicerPanel slicer;
        #region Constructors

        public AdhocSlicerPanelGroup(ISlicerPanel slicer)
        {
            this.slicer = slicer;
            _attached = false;
        }
        #endregion
        #region IObjectProperties Members
        private bool _attached = false;

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {

        }

        #endregion
    }

    [TypeConverter(typeof(AdhocAxisPanelTypeConverter))]
    class AdhocAxisPanelGroup : AdhocBaseGroup, IObjectProperties
    {
        internal IAxisPanel axis;
        #region Constructors

        public AdhocAxisPanelGroup(IAxisPanel axis)
        {
            this.axis = axis;
            _attached = false;
        }
        #endregion
        #region IObjectProperties Members
        private bool _attached = false;

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {

        }

        #endregion
    }

    [TypeConverter(typeof(MemberPropertiesTypeConverter))]
    class MemberPropertiesGroup : AdhocBaseGroup, IObjectProperties
    {
        internal EltaNor.DatabaseObjectModel.Olap.ITupleDataReader tupleDataReader;
        internal int dimensionIndex;
        internal string dimensionName;

        #region Constructors

        public MemberPropertiesGroup(MemberProperties memberProperties)
        {
            tupleDataReader = memberProperties.TupleDataReader;
            dimensionIndex = memberProperties.DimensionIndex;
            dimensionName = memberProperties.DimensionName;
            _attached = false;
        }
        #endregion
        #region IObjectProperties Members
        private bool _attached = false;

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {

        }

        #endregion
    }

    [TypeConverter(typeof(CellDataReaderTypeConverter))]
    class CellDataReaderGroup : AdhocBaseGroup, IObjectProperties
    {
        internal EltaNor.DatabaseObjectModel.Olap.ICellDataReader cellDataReader;
        #region Constructors

        public CellDataReaderGroup(EltaNor.DatabaseObjectModel.Olap.ICellDataReader cellDataReader)
        {
            this.cellDataReader = cellDataReader;
            _attached = false;
        }
        #endregion
        #region IObjectProperties Members
        private bool _attached = false;

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {

        }

        #endregion
    }
}
