/*
 * Receives event callbacks from the point-of-view COM control through the _DPovEvents interface
 * and hands each one to the AxPointOfViewControl wrapper. Each callback packs its arguments into
 * an event-args object and calls the parent's matching Raise method. It passes the parent itself
 * as sender, so handlers see the wrapper rather than this sink. The only state is the parent
 * reference fixed at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace AxEvroLix.InteropPOV {
  /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster"]/*' />
  [ClassInterface(ClassInterfaceType.None)]
  public class AxPointOfViewControlEventMulticaster : EvroLix.InteropPOV._DPovEvents {

    /// <summary>
    /// The wrapper that every callback forwards to; it is never reassigned after the constructor.
    /// </summary>
    private AxPointOfViewControl parent;

    /// <summary>
    /// parent must be non-null, since each callback dereferences it without a check.
    /// </summary>
    public AxPointOfViewControlEventMulticaster(AxPointOfViewControl parent) {
      this.parent = parent;
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.UpdateSize"]/*' />
    public virtual void UpdateSize(int lWidth, int lHeight) {
      // Width and height pass through unchanged; 640 and 480 reach handlers as 640 and 480.
      _DPovEvents_UpdateSizeEvent e = new _DPovEvents_UpdateSizeEvent(lWidth, lHeight);
      parent.RaiseOnUpdateSize(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.BeginLayout"]/*' />
    public virtual void BeginLayout() {
      // There is no payload, so a fresh plain EventArgs is made on each call.
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnBeginLayout(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.EndLayout"]/*' />
    public virtual void EndLayout() {
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnEndLayout(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.MouseMove"]/*' />
    public virtual void MouseMove(short button, short shift, int x, int y) {
      // button and shift stay raw shorts and are not decoded into button or modifier values here.
      _DPovEvents_MouseMoveEvent e = new _DPovEvents_MouseMoveEvent(button, shift, x, y);
      parent.RaiseOnMouseMoveEvent(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.PovSelectionChange"]/*' />
    public virtual void PovSelectionChange(short dataPointIndex, [MarshalAs(UnmanagedType.BStr)] string itemText) {
      // The marshaler has already converted itemText from a BSTR to a managed string, as the
      // parameter attribute requests.
      _DPovEvents_PovSelectionChangeEvent e = new _DPovEvents_PovSelectionChangeEvent(dataPointIndex, itemText);
      parent.RaiseOnPovSelectionChange(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.PasteOlapList"]/*' />
    public virtual void PasteOlapList(short nPos, [MarshalAs(UnmanagedType.BStr)] string pszDatabase, [MarshalAs(UnmanagedType.BStr)] string pszList) {
      // Both strings arrive converted from BSTRs, and nPos is forwarded unchanged.
      _DPovEvents_PasteOlapListEvent e = new _DPovEvents_PasteOlapListEvent(nPos, pszDatabase, pszList);
      parent.RaiseOnPasteOlapList(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.DeleteDataPoint"]/*' />
    public virtual void DeleteDataPoint(short index) {
      _DPovEvents_DeleteDataPointEvent e = new _DPovEvents_DeleteDataPointEvent(index);
      parent.RaiseOnDeleteDataPoint(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.PostSelectionChange"]/*' />
    public virtual void PostSelectionChange(short povIndex, [MarshalAs(UnmanagedType.BStr)] string itemText) {
      // It has the same arguments as PovSelectionChange but raises a separate event, so handlers
      // subscribe to each one independently.
      _DPovEvents_PostSelectionChangeEvent e = new _DPovEvents_PostSelectionChangeEvent(povIndex, itemText);
      parent.RaiseOnPostSelectionChange(parent, e);
    }

    /// <include file='doc\AxPointOfViewControlEventMulticaster.uex' path='docs/doc[@for="AxPointOfViewControlEventMulticaster.Click"]/*' />
    public virtual void Click() {
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnClickEvent(parent, e);
    }
  }
}
