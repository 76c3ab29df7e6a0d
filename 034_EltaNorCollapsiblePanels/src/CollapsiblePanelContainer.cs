/*
 * Stacks CollapsiblePanel children vertically between configurable borders and spacing, and keeps
 * their heights in step as panels expand, collapse or are resized by dragging the gap between
 * them. UpdatePanelPositions is the main layout pass: it can stretch panels to fill the client
 * height, sizes or hides the vertical scrollbar, stacks the panels through RelocatePanels and then
 * raises PanelPositionsUpdated. Each child's expand events go to panel_PanelExpandStateChanging,
 * which can cancel the change, and to panel_ExpandStateChanged, which applies auto-collapse and
 * the all-collapsed policy and moves height to or from the nearest expanded neighbour. The mouse
 * handlers share indexResizingPanel, yLastMousePosition and oldSplitterPosition: hovering picks
 * the gap, dragging draws a clamped guide line, and releasing applies the new heights.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using EltaNor.WindowsHooks;

namespace EltaNor.CollapsiblePanels
{
	public class CollapsiblePanelContainer : System.Windows.Forms.Panel {
		/// <summary>
		/// Holds the panels in layout order, top to bottom; every index stored elsewhere in this
		/// class (indexResizingPanel, previousOpenedPanel, previousPreviousOpenedPanel) refers to a
		/// position in this collection.
		/// </summary>
		private CollapsiblePanelCollection panels = new CollapsiblePanelCollection();
		/// <summary>
		/// Margins in pixels: top and bottom are counted by GetSpaceNotUsable, while left and right
		/// narrow each panel in RelocatePanels.
		/// </summary>
		private int leftBorder = 0;
		private int rightBorder = 0;
		private int topBorder = 0;
		private int bottomBorder = 4;
		/// <summary>
		/// Gap between neighbouring panels, so n panels use (n - 1) * panelSpacing. The gap is also
		/// the area where a resize drag can start.
		/// </summary>
		private int panelSpacing = 4;
		private bool autoCollapse = false;
		/// <summary>
		/// Index of the panel just above the gap under the mouse. IsBelowExpandedResizablePanel
		/// sets it while hovering, and OnMouseUp resets it; -1 means there is no gap to drag.
		/// </summary>
		private int indexResizingPanel = -1;
		private bool resizeProportionalToCurrentSize = true;
		/// <summary>
		/// Y position in client coordinates where the drag started; comparing it with the current Y
		/// gives the direction and distance of a resize.
		/// </summary>
		private int yLastMousePosition = 0;
		private bool useTotalClientAreaToDisplayPanels = false;
		private bool maximizePanelsOnExpand = false;
		/// <summary>
		/// The two most recently expanded panel indexes, which are tracked only under
		/// ExpandPreviousUsed. When the latest panel collapses, the one before it is expanded
		/// again; -1 means none is known.
		/// </summary>
		private int previousOpenedPanel = -1;
		private int previousPreviousOpenedPanel = -1;
		private System.Windows.Forms.VScrollBar verticalScrollbar;
		/// <summary>
		/// Set only inside panel_ExpandStateChanged to the panel whose state just changed.
		/// ResizePanelsProportionalToCurrentSize and DivideSpaceToPanels give it special treatment
		/// while it is set.
		/// </summary>
		private CollapsiblePanel changingPanel = null;
		private CollapsiblePanelContainer.ActionOnAllCollapsedType actionOnAllCollapsed = ActionOnAllCollapsedType.None;
		/// <summary>
		/// Screen position of the last guide line drawn during a drag; (-1, -1) means none has been
		/// drawn since the drag began.
		/// </summary>
		private Point oldSplitterPosition = new Point(-1, -1);
		/// <summary>
		/// Last non-zero size, so SizeChanged runs a layout only when the height differs.
		/// </summary>
		private Size oldSize = new Size(0, 0);
		/// <summary>
		/// When false, UpdatePanelPositions returns at once and the expand handler skips height
		/// redistribution.
		/// </summary>
		private bool allowLayoutChanges = true;

        /// <summary>
        /// Decides what happens when the last expanded panel collapses. None leaves it to the
        /// changing handler to cancel the change; the other values pick a panel to expand again.
        /// </summary>
        public enum ActionOnAllCollapsedType
        {
            None,
            ExpandNext,
            ExpandPrevious,
            ExpandPreviousUsed
        }

        /// <summary>
        /// Raised at the end of each UpdatePanelPositions pass that is not blocked by
        /// AllowLayoutChanges.
        /// </summary>
        public event EventHandler<EventArgs> PanelPositionsUpdated;

		/// <summary>
		/// InitializeComponent wires SizeChanged. The scrollbar is docked right and added as a
		/// child; OnControlAdded lets a VScrollBar stay while it removes any other control that is
		/// not a panel. The styles turn on double-buffered user painting.
		/// </summary>
		public CollapsiblePanelContainer() {
			InitializeComponent();
			verticalScrollbar = new VScrollBar();
			verticalScrollbar.Visible = false;
			verticalScrollbar.Dock = DockStyle.Right;
			verticalScrollbar.Scroll += new ScrollEventHandler(verticalScrollbar_Scroll);
			this.Controls.Add(verticalScrollbar);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.AutoScroll = false;
		}
		
		/// <summary>
		/// Panels are added here only by OnControlAdded, which also subscribes the container to the
		/// panel's events, so adding a panel to Controls is the path that keeps both in step.
		/// </summary>
		public CollapsiblePanelCollection CollapsiblePanelCollection {
			get { return panels; }
		}
		
		/// <summary>
		/// Each border and spacing setter runs a full layout pass right away, so changes show
		/// without further calls.
		/// </summary>
		public int LeftBorder {
			get { return leftBorder; }
			set { 
				leftBorder = value;
				UpdatePanelPositions();
			}
		}

		public int RightBorder {
			get { return rightBorder; }
			set { 
				rightBorder = value;
				UpdatePanelPositions();
			}
		}

		public int TopBorder {
			get { return topBorder; }
			set { 
				topBorder = value;
				UpdatePanelPositions();
			}
		}

		public int BottomBorder {
			get { return bottomBorder; }
			set { 
				bottomBorder = value;
				UpdatePanelPositions();
			}
		}

		public int PanelSpacing {
			get { return panelSpacing; }
			set { 
				panelSpacing = value;
				UpdatePanelPositions();
			}
		}

		/// <summary>
		/// Enabling this collapses every panel and then expands one, based on the policy: the first
		/// panel for ExpandNext or ExpandPrevious; the remembered previous-previous panel for
		/// ExpandPreviousUsed, or the first if that index is -1 or out of range; every panel whose
		/// Active is true for None. Disabling it changes no states but still runs a layout pass.
		/// </summary>
		public bool AutoCollapse {
			get { return autoCollapse; }
			set { 
				autoCollapse = value;

				if (autoCollapse) {
					for (int i = 0; i < panels.Count; i++) {
						panels.GetPanel(i).PanelExpandState = PanelExpandState.Collapsed;
					}
					if (actionOnAllCollapsed == ActionOnAllCollapsedType.ExpandNext || actionOnAllCollapsed == ActionOnAllCollapsedType.ExpandPrevious) {
						if (panels.Count > 0) {
							panels.GetPanel(0).PanelExpandState = PanelExpandState.Expanded;
						}
					} else if (actionOnAllCollapsed == ActionOnAllCollapsedType.ExpandPreviousUsed) {
						if (panels.Count > 0) {
							if (previousPreviousOpenedPanel == -1 || previousPreviousOpenedPanel >= panels.Count) {
								panels.GetPanel(0).PanelExpandState = PanelExpandState.Expanded;
							} else {
								panels.GetPanel(previousPreviousOpenedPanel).PanelExpandState = PanelExpandState.Expanded;
							}
						}
					} else if (actionOnAllCollapsed == ActionOnAllCollapsedType.None) {
						for (int i = 0; i < panels.Count; i++) {
							if (panels.GetPanel(i).Active) {
								panels.GetPanel(i).PanelExpandState = PanelExpandState.Expanded;
							}
						}
					}
				}
				UpdatePanelPositions();
			}
		}

		public ActionOnAllCollapsedType ActionOnAllCollapsed {
			get { return actionOnAllCollapsed; }
			set {
				if (actionOnAllCollapsed != value) {
					actionOnAllCollapsed = value;
				}
			}
		}

		/// <summary>
		/// AutoScroll is switched off on every set. Turning the mode on stretches the panels at
		/// once, and later UpdatePanelPositions passes keep them stretched; turning it off leaves
		/// the current heights as they are.
		/// </summary>
		public bool UseTotalClientAreaToDisplayPanels {
			get { return useTotalClientAreaToDisplayPanels; }
			set {
				this.AutoScroll = false;
				if (useTotalClientAreaToDisplayPanels != value) {
					useTotalClientAreaToDisplayPanels = value;
					if (useTotalClientAreaToDisplayPanels) {
						ResizeToUseTotalClientArea();
					}

				}
			}
		}

		/// <summary>
		/// Has effect only together with UseTotalClientAreaToDisplayPanels (see
		/// panel_ExpandStateChanged).
		/// </summary>
		public bool MaximizePanelsOnExpand {
			get { return maximizePanelsOnExpand; }
			set { 
				maximizePanelsOnExpand = value;
			}
		}
		
		/// <summary>
		/// Chooses how ResizeToUseTotalClientArea fills the height: in proportion to each panel's
		/// stored fraction, or by giving the whole difference to the lowest resizable expanded
		/// panel.
		/// </summary>
		public bool ResizeProportionalToCurrentSize {
			get { return resizeProportionalToCurrentSize; }
			set { 
				resizeProportionalToCurrentSize = value;
			}
		}
		
		/// <summary>
		/// Recalculates size of panels relative to the container
		/// </summary>
		void RecalculatePanelsParentRelativeSize()
		{
			// Stores each resizable, non-collapsed panel's share of the client height; for
			// example, 150 of 600 gives 0.25. ResizePanelsProportionalToCurrentSize and
			// ShareSizeWithAnotherPane multiply these fractions back into heights. If the client
			// height is zero, the float division gives infinity or NaN.
			foreach (CollapsiblePanel p in panels) {
				if (p.Resizable && p.PanelExpandState != PanelExpandState.Collapsed) {
					p.RelativeSizeToParent = p.Height / (float)ClientRectangle.Height;
				}
			}
		}
		
		public void UpdatePanelPositions()
		{

			if (!allowLayoutChanges) {
				return;
			}

			if (useTotalClientAreaToDisplayPanels) {
				ResizeToUseTotalClientArea();
			}

			// spaceUsed adds every panel height to the borders and gaps. The scrollbar appears
			// only when this total is greater than the control height.
			int spaceUsed = GetSpaceUsedByPanels();
			
			if (Size.Height < spaceUsed) {
				verticalScrollbar.Minimum = 0;
				// WinForms lets Value reach at most Maximum - LargeChange + 1. For example, with
				// height 400 and spaceUsed 700, Maximum = 300 + 200 - 1 = 499 and LargeChange =
				// 200, so the largest Value is 300, which is exactly the overflow.
				verticalScrollbar.Maximum = (spaceUsed - Size.Height) + (Size.Height/2) - 1;
				verticalScrollbar.LargeChange = (Size.Height/2);
				verticalScrollbar.SmallChange = (Size.Height/10);
				// A scrollbar that was just shown starts at the top. If it was already visible and
				// the content shrank, Value is clamped to the new overflow, so no blank space is
				// left under the last panel.
				if (verticalScrollbar.Visible == false) {
					verticalScrollbar.Value = 0;
					verticalScrollbar.Visible = true;
				} else if(spaceUsed < this.Size.Height + verticalScrollbar.Value) {
					verticalScrollbar.Value = spaceUsed - Size.Height;
				}
			} else verticalScrollbar.Visible = false;

			// Runs after the scrollbar update because RelocatePanels reads its Visible and Value.
			RelocatePanels();
			if (PanelPositionsUpdated != null) {
				PanelPositionsUpdated(this, EventArgs.Empty);
			}
			
		}

		/// <summary>
		/// Stacks the panels starting at topBorder, shifted up by the scroll offset, and gives each
		/// one the same width. X is left as it is. For example, with topBorder 0, spacing 4 and
		/// heights 100 and 50, the panels get Y values of 0 and 104. Location and Width are set
		/// only when they differ.
		/// </summary>
		private void RelocatePanels() {
			int width = 0;
			int tempY;
			if (verticalScrollbar.Visible) {
				// The docked scrollbar takes the right edge, so its system width is taken off each
				// panel's width.
				width = Width - leftBorder - rightBorder - SystemInformation.VerticalScrollBarWidth;
				tempY = topBorder - verticalScrollbar.Value;
			} else {
				width = Width - leftBorder - rightBorder;
				tempY = topBorder;
			}

			for (int i = 0; i < panels.Count; i++) {
				Point tempPoint = panels.GetPanel(i).Location;
				if (tempPoint.Y != tempY) {
					panels.GetPanel(i).Location = new Point(panels.GetPanel(i).Location.X, tempY);
				}
				if (panels.GetPanel(i).Width != width) {
					panels.GetPanel(i).Width = width;
				}

				tempY = tempY + panels.GetPanel(i).Height + panelSpacing;
			}
		}
		/// <summary>
		/// Setting false suspends layout and blocks UpdatePanelPositions. Setting true runs one
		/// full pass, resumes layout and repaints.
		/// </summary>
		public bool AllowLayoutChanges {
			get {
				return allowLayoutChanges;
			}
			set {
				allowLayoutChanges = value;
				if (!allowLayoutChanges) {
					SuspendLayout();
					return;
				}
				UpdatePanelPositions();
				ResumeLayout();
				Refresh();

			}
		}

		private void verticalScrollbar_Scroll(object sender, ScrollEventArgs e){
			// Value is set before the pass because RelocatePanels reads it to offset the panels.
			verticalScrollbar.Value = e.NewValue;
			UpdatePanelPositions();
		}
		
		/// <summary>
		/// Panels are anchored left and right, so a width-only resize stretches them without a
		/// layout pass. Each panel is moved to child index 0 and subscribed to its three events.
		/// Any other control, except the container's own scrollbar, is taken out of Controls again.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded (e);
			if (e.Control is CollapsiblePanel) {
				e.Control.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
				panels.AddPanel((CollapsiblePanel) e.Control);
				Controls.SetChildIndex(e.Control, 0);
				panels.GetPanel(panels.Count-1).PanelMinimalSizeChanged += new EventHandler<CollapsiblePanelEventArgs>(panel_MinimalSizeChanged);
				panels.GetPanel(panels.Count-1).PanelExpandStateChanged += new EventHandler<CollapsiblePanelEventArgs>(panel_ExpandStateChanged);
				panels.GetPanel(panels.Count-1).PanelExpandStateChanging += new EventHandler<CollapsiblePanelCancelEventArgs>(panel_PanelExpandStateChanging);
				UpdatePanelPositions();
			} else {
				// don't allow to add another control
				if (!(e.Control is VScrollBar)) {
					Controls.Remove(e.Control);
				}
			}
		}
		/// <summary>
		/// Unsubscribing with new delegate instances works because delegate equality compares
		/// target and method. A remembered index equal to the removed one is reset to -1.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e) {
			base.OnControlRemoved (e);
			if (e.Control is CollapsiblePanel) {
				int index = panels.IndexOfPanel((CollapsiblePanel) e.Control);
				if (-1 != index) {
					panels.GetPanel(index).PanelMinimalSizeChanged -= new EventHandler<CollapsiblePanelEventArgs>(panel_MinimalSizeChanged);
					panels.GetPanel(index).PanelExpandStateChanged -= new EventHandler<CollapsiblePanelEventArgs>(panel_ExpandStateChanged);
					panels.GetPanel(index).PanelExpandStateChanging -= new EventHandler<CollapsiblePanelCancelEventArgs>(panel_PanelExpandStateChanging);
					panels.RemovePanel(index);
					if (index == previousOpenedPanel) {
						previousOpenedPanel = -1;
					}
					if (index == previousPreviousOpenedPanel) {
						previousPreviousOpenedPanel = -1;
					}
					UpdatePanelPositions();
				}
			}
		}

		/// <summary>
		/// Runs before a panel's state changes, so the scan sees the states as they were. The
		/// change is cancelled if any panel in the container is disabled. Under None, it is also
		/// cancelled when no panel is expanded at that moment.
		/// </summary>
		private void panel_PanelExpandStateChanging(object sender, CollapsiblePanelCancelEventArgs e) {
			CollapsiblePanel panel = e.GetPanel;
			int index = panels.IndexOfPanel(panel);
			if (-1 != index) {
				
				// check if the action is allowed
				bool anyExpanded = false;
				bool disabledPanel = false;
				for (int i = 0; i < panels.Count; i++) {
					if (panels.GetPanel(i).PanelExpandState == PanelExpandState.Expanded) {
						anyExpanded = true;
					}
					if (!panels.GetPanel(i).Enabled) {
						disabledPanel = true;
					}
				}

				if (actionOnAllCollapsed == CollapsiblePanelContainer.ActionOnAllCollapsedType.None){
					if (!anyExpanded) {
						// all collapsed, don't allow the collapse action
						e.Cancel = true;
					}
				}

				if (disabledPanel) {
					e.Cancel = true;
				}

			}
		}

		/// <summary>
		/// Steps run in this order: auto-collapse the others, record the expansion history,
		/// re-expand a panel if all are now collapsed, optionally maximize, move height between
		/// neighbours, and finally recompute the stored fractions.
		/// </summary>
		private void panel_ExpandStateChanged(object sender, CollapsiblePanelEventArgs e) {
			CollapsiblePanel panel = e.GetPanel;
			int index = panels.IndexOfPanel(panel);
			if (-1 != index) {
				if (e.GetPanel.PanelExpandState == PanelExpandState.Expanded && autoCollapse) {
					// if panel becomes opened, collapse all others
					for(int i = 0; i < panels.Count; i++) {
						if (i != index) {
							panels.GetPanel(i).PanelExpandState = PanelExpandState.Collapsed;
						}
					}
				}
				// remember the previously opened panels
				if (e.GetPanel.PanelExpandState == PanelExpandState.Expanded && actionOnAllCollapsed == ActionOnAllCollapsedType.ExpandPreviousUsed) {
					// Shifts the history. For example, after panels 2 and then 5 expand,
					// previousPreviousOpenedPanel is 2 and previousOpenedPanel is 5.
					previousPreviousOpenedPanel = previousOpenedPanel;
					previousOpenedPanel = index;
				}
				if (e.GetPanel.PanelExpandState == PanelExpandState.Collapsed && actionOnAllCollapsed != CollapsiblePanelContainer.ActionOnAllCollapsedType.None) {
					// The flag starts true and is cleared as soon as an expanded panel is found,
					// so it stays true only when every panel is collapsed.
					bool anyExpanded = true;
					// check any panel is expanded
					for(int i = 0; i < panels.Count; i++) {
						if (panels.GetPanel(i).PanelExpandState == PanelExpandState.Expanded) {
							anyExpanded = false;
							break;
						}
					}
					if (anyExpanded) { // if not any panel is expanded
						
						// Example with four panels: collapsing index 1 expands index 2, and
						// collapsing index 3 expands index 2. With one panel, the collapsed panel
						// itself is expanded again.
						if (actionOnAllCollapsed == CollapsiblePanelContainer.ActionOnAllCollapsedType.ExpandNext) {
							// expand next if possible
							if (index < panels.Count -1) {
								panels.GetPanel(index + 1).PanelExpandState = PanelExpandState.Expanded;
							} else if (panels.Count > 1) {
								panels.GetPanel(panels.Count - 2).PanelExpandState = PanelExpandState.Expanded;							
							} else if (panels.Count > 0) {
								panels.GetPanel(panels.Count - 1).PanelExpandState = PanelExpandState.Expanded;
							}
						} else if (actionOnAllCollapsed == CollapsiblePanelContainer.ActionOnAllCollapsedType.ExpandPrevious) {
							// expand previous if possible
							if (index > 0) {
								panels.GetPanel(index - 1).PanelExpandState = PanelExpandState.Expanded;
							} else if (panels.Count > 1) {
								panels.GetPanel(1).PanelExpandState = PanelExpandState.Expanded;							
							} else if (panels.Count > 0) {
								panels.GetPanel(panels.Count - 1).PanelExpandState = PanelExpandState.Expanded;
							}
						} else if (actionOnAllCollapsed == ActionOnAllCollapsedType.ExpandPreviousUsed) {
							// With no history, or when the history points at this panel, the next
							// panel is expanded, wrapping to index 0 after the last. Otherwise the
							// remembered panel is expanded if its index is still in range. For
							// example, after panels 2 and then 5 expand, collapsing 5 expands 2.
							if (previousPreviousOpenedPanel == -1 || previousPreviousOpenedPanel == index) { 
								if (index < panels.Count - 1) {
									panels.GetPanel(index + 1).PanelExpandState = PanelExpandState.Expanded;
								} else if (panels.Count > 0) {
									panels.GetPanel(0).PanelExpandState = PanelExpandState.Expanded;							
								}
							} else if (previousPreviousOpenedPanel < panels.Count) {
								panels.GetPanel(previousPreviousOpenedPanel).PanelExpandState = PanelExpandState.Expanded;
							} 
						}
					}
				}
				
				if (useTotalClientAreaToDisplayPanels && maximizePanelsOnExpand && e.GetPanel.PanelExpandState == PanelExpandState.Expanded) {
					MaximizePanelOnExpand(e.GetPanel);
				}
				
				// Without auto-collapse, only the collapsed or expanded panel and its nearest
				// expanded neighbour change height, followed by a relocation, with no scrollbar
				// update or event. With auto-collapse, a full UpdatePanelPositions pass runs
				// instead.
				if (!autoCollapse) {
					if (!allowLayoutChanges) {
						return;
					}
					changingPanel = e.GetPanel;
					if (changingPanel.PanelExpandState == PanelExpandState.Collapsed) {
						AddSizeToAnotherPane(changingPanel);
						RelocatePanels();

					} else if (changingPanel.PanelExpandState == PanelExpandState.Expanded) {
						ShareSizeWithAnotherPane(changingPanel);
						RelocatePanels();
					}
				} else {
					UpdatePanelPositions();
				}		

				if (!autoCollapse && allowLayoutChanges) {
					RecalculatePanelsParentRelativeSize();
				}
				// Cleared so that later layout passes treat every panel alike.
				changingPanel = null;
			}
		}

		/// <summary>
		/// The parameter hides the field, so the outer loop uses this.panels. The result is the sum
		/// of heights of all panels not listed in the array.
		/// </summary>
		private int GetSpaceUsedByOtherPanes(CollapsiblePanel[] panels) {
			int size = 0;
			bool addToTotal;
			foreach (CollapsiblePanel p in this.panels) {
				addToTotal = true;
				foreach (CollapsiblePanel p2 in panels) {
					if (p2 == p) {
						addToTotal = false;
						break;
					}
				}
				if (addToTotal) {
					size += p.Height;
				}
			}
			return size;
		}
		
		/// <summary>
		/// After a collapse, the nearest expanded panel takes up all the space the other panels
		/// leave. Example: client 600, borders and gaps 8, the other panels 100, and the collapsed
		/// panel 25 give the neighbour 600 - 8 - 100 - 25 = 467. The fraction set here is
		/// recalculated at the end of panel_ExpandStateChanged.
		/// </summary>
		private void AddSizeToAnotherPane(CollapsiblePanel panel) {
			CollapsiblePanel nextOpenedPanel = FindNearestExpandedPanel(panel);

			if (nextOpenedPanel != null && panel != null && changingPanel.PanelExpandState == PanelExpandState.Collapsed) {
				int clientRect = ClientRectangle.Height;
				int spaceNotUsable = GetSpaceNotUsable();
				int availableSpace = clientRect - spaceNotUsable;
				CollapsiblePanel[] tempPanels = {panel, nextOpenedPanel};
				int unusableSpace = availableSpace - GetSpaceUsedByOtherPanes(tempPanels);
				nextOpenedPanel.Height = unusableSpace - panel.Height;
				nextOpenedPanel.RelativeSizeToParent = (nextOpenedPanel.Height / clientRect );				
			}
		}

		/// <summary>
		/// The expanding panel's height comes from its stored fraction, at least its minimum, and
		/// the neighbour gives up the difference from the collapsed size. Example: fraction 0.25 of
		/// 600 gives 150; a neighbour of 400 with a collapsed size of 25 becomes 400 - 150 + 25 =
		/// 275.
		/// </summary>
		private void ShareSizeWithAnotherPane(CollapsiblePanel panel){
			// find the nearest expanded panel
			CollapsiblePanel nextOpenedPanel = FindNearestExpandedPanel(panel);
			if (nextOpenedPanel != null && panel != null && panel.PanelExpandState == PanelExpandState.Expanded) {
				int clientRect = ClientRectangle.Height;
				int height = (int)(panel.RelativeSizeToParent * clientRect);
				if (height < panel.MinimalPanelHeight) {
					height = panel.MinimalPanelHeight;
				}
				int nextPanelHeight = nextOpenedPanel.Height - height + panel.CollapsedPanelSize.Height;
				if (nextPanelHeight < nextOpenedPanel.MinimalPanelHeight) {
					nextPanelHeight = nextOpenedPanel.MinimalPanelHeight;
				}
				int spaceNotUsable = GetSpaceNotUsable();
				int availableSpace = clientRect - spaceNotUsable;
				CollapsiblePanel[] tempPanels = {panel, nextOpenedPanel};
				int unusableSpace = availableSpace - GetSpaceUsedByOtherPanes(tempPanels);
				// If both panels don't fit in the space left by the others, the neighbour drops to
				// its minimum, then the panel shrinks to fit. If that would go below its own
				// minimum, both take their minimums and a full pass runs, which can show the
				// scrollbar, before the fractions are recomputed.
				if (unusableSpace < height + nextPanelHeight) {
					nextPanelHeight = nextOpenedPanel.MinimalPanelHeight;
					if (unusableSpace < height + nextPanelHeight) {
						height = unusableSpace - nextPanelHeight;
						if (height < panel.MinimalPanelHeight) {
							height = panel.MinimalPanelHeight;
							panel.Height = height;
							panel.RelativeSizeToParent = (height / (float)clientRect );
							nextOpenedPanel.RelativeSizeToParent = (nextPanelHeight / (float)clientRect );
							nextOpenedPanel.Height = nextPanelHeight;
							UpdatePanelPositions();
							RecalculatePanelsParentRelativeSize();
							return;
						}
					}
				}
				panel.Height = height;
				panel.RelativeSizeToParent = (height / (float)clientRect );
				nextOpenedPanel.RelativeSizeToParent = (nextPanelHeight / (float)clientRect );
				nextOpenedPanel.Height = nextPanelHeight;
			} else {
				// With no expanded neighbour, the panel takes all the height not used by borders,
				// gaps and the other panels.
				if (nextOpenedPanel == null) {
					int clientRect = ClientRectangle.Height;
					panel.Height = clientRect - GetSpaceNotUsable() - GetSpaceUsedByOtherPanes(new CollapsiblePanel[]{panel});
					panel.RelativeSizeToParent = (panel.Height / (float)clientRect );
				}
			}
		}

		/// <summary>
		/// Find the nearest expanded panel, preferring one before the panel given as parameter
		/// </summary>
		/// <param name="panel"></param>
		/// <returns></returns>
		CollapsiblePanel FindNearestExpandedPanel(CollapsiblePanel panel) {
			// A panel qualifies if it is resizable and either expanded or partially collapsible.
			// The scan keeps the last qualifying panel above the given one; once past it, the scan
			// stops if one was found, or else takes the first qualifying panel below. Example:
			// A(expanded), B(given), C(expanded) gives A. With a null panel, the last qualifying
			// panel in the collection is returned.
			bool foundPanel = false;
			CollapsiblePanel nextPanel = null;
			foreach (CollapsiblePanel p in panels) {
				if (p == panel) {
					foundPanel = true;
				} else {
					if (foundPanel && nextPanel != null) {
						break;
					}
					if (p.Resizable && (p.PanelExpandState == PanelExpandState.Expanded || p.PanelType == PanelType.PartiallyCollapse)) {
						nextPanel = p;
					}
				}
			}
			return nextPanel;
		}
		
		/// <summary>
		/// Divides the height left after fixed panels, borders, gaps and the changing panel among
		/// the resizable expanded panels, in proportion to their fractions. Example: available 542,
		/// fractions 0.2 and 0.4 (total 0.6) give 542 / 0.6 = 903, so heights are 180 and 361; the
		/// remaining 1 pixel goes to DivideSpaceToPanels.
		/// </summary>
		private void ResizePanelsProportionalToCurrentSize() {
			float total = 0;
			
			ArrayList resizablePanels = new ArrayList();
			foreach (CollapsiblePanel p in panels) {
				if (p != changingPanel && p.Resizable) {
					if (p.PanelExpandState == PanelExpandState.Expanded || p.PanelType == PanelType.PartiallyCollapse) {
						total += p.RelativeSizeToParent;
						resizablePanels.Add(p);
					}
				}
			}
			// A NaN fraction, for example from a zero client height, stops the pass. A zero total
			// is replaced by 1 so the division stays finite.
			if (float.IsNaN(total)) {
				return;
			}
			if (total == 0) {
				total = 1;
			}

			int tempChangingPanelHeight = 0;
			// The changing panel keeps its fraction of the client height, or its minimum if no
			// fraction is stored, and that height is reserved before the others are scaled.
			if (changingPanel != null && changingPanel.PanelExpandState == PanelExpandState.Expanded) {
				if (changingPanel.RelativeSizeToParent > 0) {
					tempChangingPanelHeight = (int)(changingPanel.RelativeSizeToParent * ClientRectangle.Height);
				} else {
					tempChangingPanelHeight = changingPanel.MinimalPanelHeight;
				}
			}

			int value = 0;
			int availableSpace = ClientRectangle.Height - GetSpaceUsedByCollapsedPanels() - GetSpaceNotUsable();
			int availableSpaceWithoutTempChangingPaneHeight = availableSpace - tempChangingPanelHeight;
			int sizeRelativeToWhole = (int)(availableSpaceWithoutTempChangingPaneHeight/total);
			int usedSpace = availableSpace - tempChangingPanelHeight;
			foreach (CollapsiblePanel p in resizablePanels) {
				value = (int)(p.RelativeSizeToParent * sizeRelativeToWhole);
				if (value < p.MinimalPanelHeight) {
					value = p.MinimalPanelHeight;
				}
				p.Height = value;
				usedSpace -= p.Height;
			}
			usedSpace = DivideSpaceToPanels(usedSpace);
		}
		
		/// <summary>
		/// Divides space left (correction) up to panels
		/// </summary>
		/// <param name="correction"></param>
		private int DivideSpaceToPanels(int correction)
		{
			// The correction may be negative. It goes whole to the changing panel, or else to its
			// nearest expanded neighbour, if that keeps the panel above its minimum. Otherwise
			// non-collapsed panels are walked in order, each shrunk to its minimum, until one can
			// take the rest. Example: -30 with panels 100/min 80 and 200/min 50 gives 80 and 190.
			// Returns the part that could not be placed.
			if (changingPanel != null && changingPanel.PanelExpandState == PanelExpandState.Expanded && changingPanel.MinimalPanelHeight < changingPanel.Height + correction) {
				changingPanel.Height += correction;
				return 0;
			} else {
				CollapsiblePanel otherPanel = FindNearestExpandedPanel(changingPanel);
				if (otherPanel != null && otherPanel.MinimalPanelHeight < otherPanel.Height + correction) {
					otherPanel.Height += correction;
					return 0;
				} else {
					foreach (CollapsiblePanel p in panels) {
						if (p.PanelExpandState != PanelExpandState.Collapsed) {
							int proposedChange = p.Height - p.MinimalPanelHeight;
							if (proposedChange + correction > 0) {
								p.Height += correction;
								return 0;
							} else {
								p.Height -= proposedChange;
								correction += proposedChange;
							}
						}
					}
				}
				return correction;
			}
		}

		/// <summary>
		/// In the non-proportional mode, the gap between client height and used space is found. A
		/// positive gap goes to the lowest resizable expanded panel. A negative gap shrinks panels
		/// from the bottom up to their minimums. Example: -60 with a last panel of 100/min 70 sets
		/// it to 70 (leaving -30), and the next panel up, at 200, becomes 170.
		/// </summary>
		private void ResizeToUseTotalClientArea() {
			SuspendLayout();
			if (resizeProportionalToCurrentSize) {
				ResizePanelsProportionalToCurrentSize();			
			} else {
				int totalSpace = ClientSize.Height - GetSpaceUsedByPanels();
				if (totalSpace != 0) {
					CollapsiblePanel tempPanel = null;
					for (int i = panels.Count - 1; i >= 0; i--) {
						tempPanel = panels.GetPanel(i);
						if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || tempPanel.PanelType == PanelType.PartiallyCollapse)) {
							if (totalSpace > 0) {
								tempPanel.Height += totalSpace;
								break;
							} else {
								if (tempPanel.Height + totalSpace > tempPanel.MinimalPanelHeight) {
									tempPanel.Height += totalSpace;
									break;
								} else {
									totalSpace += tempPanel.Height - tempPanel.MinimalPanelHeight;
									tempPanel.Height = tempPanel.MinimalPanelHeight;
								}
							}
						}			
					}
				}
			}
			ResumeLayout();
		}
		
		/// <summary>
		/// Every other resizable expanded or partially collapsible panel shrinks to its minimum,
		/// and this panel takes whatever height remains, but never less than its own minimum. A
		/// non-resizable panel falls back to the normal fill.
		/// </summary>
		private void MaximizePanelOnExpand(CollapsiblePanel panel) {
			int index = panels.IndexOfPanel(panel);
			if (panel.Resizable) {
				int unusableSpace = 0;
				for (int i = 0; i < panels.Count; i++) {
					if (i != index) {
						if (panels.GetPanel(i).Resizable && (panels.GetPanel(i).PanelExpandState == PanelExpandState.Expanded || panels.GetPanel(i).PanelType == PanelType.PartiallyCollapse)) {
							panels.GetPanel(i).Height = panels.GetPanel(i).MinimalPanelHeight;
						}
						unusableSpace += panels.GetPanel(i).Height;
					}
				}
				int availableSpace = ClientSize.Height - unusableSpace - topBorder - bottomBorder - (panels.Count - 1) * panelSpacing;
				if (availableSpace > panel.Height) {
					panel.Height = availableSpace;
				} else if (panel.MinimalPanelHeight <= availableSpace) {
					panel.Height = availableSpace;
				} else {
					panel.Height = panel.MinimalPanelHeight;
				}

			} else {
				ResizeToUseTotalClientArea();
			}
		}

		private int GetSpaceUsedByPanels() {
			int tempHeight = 0;
			for (int i = 0; i < panels.Count; i++) {
				tempHeight += panels.GetPanel(i).Height;
			}
			tempHeight += GetSpaceNotUsable();
			return tempHeight;
		}
		
		/// <summary>
		/// Height taken by borders and gaps. For example, three panels with top 0, bottom 4 and
		/// spacing 4 give 0 + 4 + 2 * 4 = 12.
		/// </summary>
		private int GetSpaceNotUsable() {
			return topBorder + bottomBorder + (panels.Count - 1) * panelSpacing;
		}

		/// <summary>
		/// Heights that the proportional pass treats as fixed: every non-resizable panel and every
		/// collapsed panel.
		/// </summary>
		private int GetSpaceUsedByCollapsedPanels() {
			int tempHeight = 0;
			foreach (CollapsiblePanel p in panels) {
				if (!p.Resizable || p.PanelExpandState == PanelExpandState.Collapsed) {
					tempHeight += p.Height;
				}
			}
			return tempHeight;
		}

		/// <summary>
		/// Sums the heights of the panels that the fill and drag logic can resize.
		/// </summary>
		private int GetSpaceUsedByExpandedPanels() {
			int tempHeight = 0;
			foreach (CollapsiblePanel p in panels) {
				if (p.Resizable && (p.PanelExpandState == PanelExpandState.Expanded || p.PanelType == PanelType.PartiallyCollapse)) {
					tempHeight += p.Height;
				}
			}
			return tempHeight;
		}

		/// <summary>
		/// A panel's new minimum can change the total height, so the scrollbar and positions are
		/// recomputed.
		/// </summary>
		private void panel_MinimalSizeChanged(object sender, CollapsiblePanelEventArgs e) {
			int index = panels.IndexOfPanel(e.GetPanel);
			if (-1 != index) {
				UpdatePanelPositions();
			}
		}
		/// <summary>
		/// A drag starts only when hovering has already set the split cursor, which means
		/// IsBelowExpandedResizablePanel has set indexResizingPanel. Capturing the mouse keeps move
		/// and up events coming when it leaves the control.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);
			if (e.Button == MouseButtons.Left && this.Cursor == Cursors.HSplit) {
				yLastMousePosition = e.Y;
				this.Capture = true;
			} else {
				yLastMousePosition = 0;
			}
		}

		/// <summary>
		/// The guide line is drawn once more at its last position, the same call OnMouseMove uses
		/// for the previous line, before the heights are applied at the release Y. All drag state
		/// is then reset.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			this.Capture = false;
			this.Cursor = Cursors.Default;
			if (indexResizingPanel != -1 && e.Button == MouseButtons.Left) {
				if (oldSplitterPosition.X != -1 && oldSplitterPosition.Y != -1) {
					Rectangle newRect = new Rectangle(oldSplitterPosition.X, oldSplitterPosition.Y, Width - rightBorder - leftBorder , 3);
					DragRectangle.DrawDragRectangle(newRect, 3);
				}
				ResizePanelWithMouse(e.Y);
				if (!autoCollapse) {
					RecalculatePanelsParentRelativeSize();
				}
			}
			yLastMousePosition = 0;
			indexResizingPanel = -1;
			oldSplitterPosition.X = -1;
			oldSplitterPosition.Y = -1;
		}

		/// <summary>
		/// With no button pressed, the cursor shows whether the pointer is over a draggable gap.
		/// While dragging, the target Y is clamped, the old guide line is redrawn and a new 3-pixel
		/// one is drawn in screen coordinates.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);
			if (e.Button == MouseButtons.None) {
				if (IsBelowExpandedResizablePanel(e.X, e.Y)) {
					this.Cursor = Cursors.HSplit;
				} else {
					this.Cursor = Cursors.Default;
				}
			} else if (e.Button == MouseButtons.Left && this.Cursor == Cursors.HSplit && this.Capture) {
				int yMousePosition = GetMaximumSplitterPosition(e.Y) - 2;
				Point newPosition = this.PointToScreen(new Point(leftBorder, yMousePosition));
				if (oldSplitterPosition.X != -1 && oldSplitterPosition.Y != -1) {
					Rectangle oldRect = new Rectangle(oldSplitterPosition.X, oldSplitterPosition.Y, Width - rightBorder - leftBorder , 3);
					DragRectangle.DrawDragRectangle(oldRect, 3);
				}
				oldSplitterPosition = newPosition;
				Rectangle newRect = new Rectangle(newPosition.X, newPosition.Y, Width - rightBorder - leftBorder , 3);
				DragRectangle.DrawDragRectangle(newRect, 3);
			} else {
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Clamps a drag to what the panels can give up. Each panel can shrink to its minimum, or
		/// to its title height when the minimum is smaller. Dragging down in fill mode takes space
		/// from panels below; dragging up takes it from the resizing panel and those above.
		/// Example: dragging from 100 to 180, when the panels below can give 50, returns 150.
		/// </summary>
		private int GetMaximumSplitterPosition(int yMousePosition) {
			if (yLastMousePosition < yMousePosition) {
				if (useTotalClientAreaToDisplayPanels) {
					int availableSpace = yMousePosition - yLastMousePosition;
					for (int i = indexResizingPanel + 1; i < panels.Count; i++) {
						CollapsiblePanel tempPanel = panels.GetPanel(i);
						if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
							if (tempPanel.MinimalPanelHeight >= tempPanel.TitleHeight) {
								availableSpace -= tempPanel.Height - tempPanel.MinimalPanelHeight;
							} else {
								if (tempPanel.Height > tempPanel.TitleHeight) {
									availableSpace -= tempPanel.Height - tempPanel.TitleHeight;
								}
							}
							if (availableSpace <= 0) {
								return yMousePosition;
							}
						}			
					}
					return yMousePosition - availableSpace;
				} else {
					return yMousePosition;
				}
			} else if (yLastMousePosition > yMousePosition) {
				if (useTotalClientAreaToDisplayPanels) {
					int nextPanelIndex = -1;
					nextPanelIndex = indexResizingPanel + 1;
					for (; nextPanelIndex < panels.Count; nextPanelIndex++) {
						CollapsiblePanel tempPanel = panels.GetPanel(nextPanelIndex);
						if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
							break;
						}
					}
					// In fill mode, an upward drag needs a panel below to grow into the freed
					// space; without one, the splitter stays where the drag started.
					if (nextPanelIndex == panels.Count) {
						return yLastMousePosition;
					}
				}

				int availableSpace = yLastMousePosition - yMousePosition;
				for (int i = indexResizingPanel; i >= 0; i--) {
					CollapsiblePanel tempPanel = panels.GetPanel(i);
					if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
						if (tempPanel.MinimalPanelHeight >= tempPanel.TitleHeight) {
							availableSpace -= tempPanel.Height - tempPanel.MinimalPanelHeight;
						} else {
							if (tempPanel.Height > tempPanel.TitleHeight) {
								availableSpace -= tempPanel.Height - tempPanel.TitleHeight;
							}
						}
						if (availableSpace <= 0) {
							return yMousePosition;
						}
					}						
				}
				return yMousePosition + availableSpace;
			} else {
				return yMousePosition;
			}
		}
		
		/// <summary>
		/// Applies the same rules as GetMaximumSplitterPosition. Dragging down shrinks panels below
		/// (fill mode only) and grows the resizing panel by the distance they absorbed, or by the
		/// full distance outside fill mode. Dragging up shrinks the resizing panel and those above;
		/// in fill mode the first expandable panel below grows by the same amount.
		/// </summary>
		private void ResizePanelWithMouse(int yMousePosition) {
			SuspendLayout();
			CollapsiblePanel currentPanel = panels.GetPanel(indexResizingPanel);
			if (yLastMousePosition < yMousePosition) {
				int availableSpace = yMousePosition - yLastMousePosition;
				if (useTotalClientAreaToDisplayPanels) {
					for (int i = indexResizingPanel + 1; i < panels.Count; i++) {
						CollapsiblePanel tempPanel = panels.GetPanel(i);
						if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
							if (tempPanel.MinimalPanelHeight >= tempPanel.TitleHeight) {
								availableSpace -= tempPanel.Height - tempPanel.MinimalPanelHeight;
								if (availableSpace <= 0) {
									tempPanel.Height = tempPanel.MinimalPanelHeight - availableSpace;
									availableSpace = 0;
									break;
								} else {
									tempPanel.Height = tempPanel.MinimalPanelHeight;
								}
							} else {
								if (tempPanel.Height > tempPanel.TitleHeight) {
									availableSpace -= tempPanel.Height - tempPanel.TitleHeight;
									if (availableSpace <= 0) {
										tempPanel.Height = tempPanel.TitleHeight - availableSpace;
										availableSpace = 0;
										break;
									} else {
										tempPanel.Height = tempPanel.TitleHeight;
									}
								}
							}
						}			
					}

					if (availableSpace > 0) {
						currentPanel.Height = currentPanel.Height + (yMousePosition - yLastMousePosition - availableSpace);
					} else {
						currentPanel.Height = currentPanel.Height + (yMousePosition - yLastMousePosition);
					}

				} else {
					currentPanel.Height = currentPanel.Height + availableSpace;
				}
			} else if (yLastMousePosition > yMousePosition) {
				int nextPanelIndex = -1;
				if (useTotalClientAreaToDisplayPanels) {
					nextPanelIndex = indexResizingPanel + 1;
					for (; nextPanelIndex < panels.Count; nextPanelIndex++) {
						CollapsiblePanel tempPanel = panels.GetPanel(nextPanelIndex);
						if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
							break;
						}
					}
					if (nextPanelIndex == panels.Count) {
						return;
					}
				}

				int availableSpace = yLastMousePosition - yMousePosition;
				for (int i = indexResizingPanel; i >= 0; i--) {
					CollapsiblePanel tempPanel = panels.GetPanel(i);
					if (tempPanel.Resizable && (tempPanel.PanelExpandState == PanelExpandState.Expanded || (tempPanel.PanelExpandState == PanelExpandState.Collapsed && tempPanel.PanelType == PanelType.PartiallyCollapse))) {
						if (tempPanel.MinimalPanelHeight >= tempPanel.TitleHeight) {
							availableSpace -= tempPanel.Height - tempPanel.MinimalPanelHeight;
							if (availableSpace <= 0) {
								tempPanel.Height = tempPanel.MinimalPanelHeight - availableSpace;
								availableSpace = 0;
								break;
							} else {
								tempPanel.Height = tempPanel.MinimalPanelHeight;
							}
						} else {
							if (tempPanel.Height > tempPanel.TitleHeight) {
								availableSpace -= tempPanel.Height - tempPanel.TitleHeight;
								if (availableSpace <= 0) {
									tempPanel.Height = tempPanel.TitleHeight - availableSpace;
									availableSpace = 0;
									break;
								} else {
									tempPanel.Height = tempPanel.TitleHeight;
								}
							}
						}
					}						
				}

				if (useTotalClientAreaToDisplayPanels) {
					CollapsiblePanel tempPanel = panels.GetPanel(nextPanelIndex);
					if (availableSpace > 0) {
						tempPanel.Height = tempPanel.Height + (yLastMousePosition - yMousePosition - availableSpace);
					} else {
						tempPanel.Height = tempPanel.Height + (yLastMousePosition - yMousePosition);
					}
				}
			}
			// In fill mode the total height does not change, so relocating is enough; otherwise a
			// full pass updates the scrollbar for the new total.
			if (useTotalClientAreaToDisplayPanels) {
				RelocatePanels();
			} else {
				UpdatePanelPositions();
			}
			ResumeLayout();
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave (e);
			// During a captured drag, the split cursor is kept when the pointer leaves the
			// control.
			if (!this.Capture) {
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Hit-tests the gap between panel i and panel i + 1, which needs panel i to be resizable
		/// and expanded or partially collapsible. In fill mode, a qualifying panel must also exist
		/// below. The gap under the last panel counts only outside fill mode. The result is also
		/// stored in indexResizingPanel for the mouse handlers.
		/// </summary>
		private bool IsBelowExpandedResizablePanel(int xPos, int yPos) {
			if (xPos >= leftBorder && xPos <= Width - rightBorder) {
				for (int i = 0; i < panels.Count; i++) {
					if (i < panels.Count - 1) {
						if (yPos >= panels.GetPanel(i).Bottom && yPos <= panels.GetPanel(i + 1).Top && panels.GetPanel(i).Resizable && (panels.GetPanel(i).PanelExpandState == PanelExpandState.Expanded || panels.GetPanel(i).PanelType == PanelType.PartiallyCollapse)) {
							if (useTotalClientAreaToDisplayPanels) {
								for (int j = i+1; j < panels.Count; j++) {
									if (panels.GetPanel(j).Resizable && (panels.GetPanel(j).PanelExpandState == PanelExpandState.Expanded || panels.GetPanel(j).PanelType == PanelType.PartiallyCollapse)) {
										indexResizingPanel = i;
										return true;
									}
								}
								indexResizingPanel = -1;
								return false;
							} else {
								indexResizingPanel = i;
								return true;
							}
						}
					} else {
						if (yPos >= panels.GetPanel(i).Bottom && yPos <= panels.GetPanel(i).Bottom + panelSpacing && panels.GetPanel(i).Resizable && !useTotalClientAreaToDisplayPanels) {
							if (panels.GetPanel(i).PanelExpandState == PanelExpandState.Expanded || panels.GetPanel(i).PanelType == PanelType.PartiallyCollapse) {
								indexResizingPanel = i;
								return true;
							} 
						}
					}
				}
			}
			indexResizingPanel = -1;
			return false;
		}

		/// <summary>
		/// Wires only the SizeChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.SizeChanged += new System.EventHandler(this.CollapsiblePanelContainer_SizeChanged);
		}

		private void CollapsiblePanelContainer_SizeChanged(object sender, System.EventArgs e)
		{
			// Zero sizes are ignored and do not overwrite oldSize. A width-only change skips the
			// layout pass, because the left/right anchors set in OnControlAdded already stretch
			// the panels.
			if (this.Size.Height > 0 && this.Size.Width > 0) {
				if (this.Size.Height != oldSize.Height) {
					UpdatePanelPositions();
				}
				// store old size
				oldSize = new Size(this.Size.Width, this.Size.Height);
			}
		}
	}
}
