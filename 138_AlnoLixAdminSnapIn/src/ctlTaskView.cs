/*
 * A Windows Forms user control that shows a header, a description, a bordered panel of clickable
 * tasks and a checkbox with its own text. Tasks added through the Tasks collection are stored in a
 * Hashtable under rising int IDs. Each task also gets three panel controls whose Tag is that ID.
 * AlignControls lays everything out from top to bottom, measuring wrapped text with GDI+, and runs
 * again on resize, on task insertion and when the header or description changes. Clicking a task
 * link raises TaskClicked, and toggling the checkbox raises DefaultViewCheckedChanged unless a
 * programmatic change is suppressing it. InitializeTaskView must run before Tasks is used, because
 * it creates the collection.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
    #region Task view control
    /// <summary>
    /// Task view control
    /// </summary>
    public class ctlTaskView : System.Windows.Forms.UserControl
    {
        #region class TaskClickEventArgs : System.EventArgs...
        /// <summary>
        /// Carries the Task whose link was clicked; linkLabel_LinkClicked builds it from the
        /// matching task in the table.
        /// </summary>
        public class TaskClickEventArgs : System.EventArgs
        {
            private Task m_Task;

            public TaskClickEventArgs(Task task)
            {
                m_Task = task;
            }

            public Task Task
            {
                get { return m_Task; }
            }
        }
        #endregion
        #region public delegate void delegTaskClick(object sender, TaskClickEventArgs e)
        public delegate void delegTaskClick(object sender, TaskClickEventArgs e);
        #endregion
        #region public delegate void delegDefaultViewCheckedChanged(object sender, ViewCheckedChangedEventArgs e);

        public delegate void delegDefaultViewCheckedChanged(object sender, ViewCheckedChangedEventArgs e);
        #endregion
        #region public class ViewCheckedChangedEventArgs : System.EventArgs

        /// <summary>
        /// Changed holds the checkbox's Checked value after the toggle, as passed by
        /// chkDefaultView_CheckedChanged.
        /// </summary>
        public class ViewCheckedChangedEventArgs : System.EventArgs
        {
            private bool m_Changed;

            public ViewCheckedChangedEventArgs(bool changed)
            {
                m_Changed = changed;
            }

            public bool Changed
            {
                get
                {
                    return m_Changed;
                }
            }
        }
        #endregion
        #region class TasksCollection : ICollection

        /// <summary>
        /// Task view's collection
        /// </summary>
        public class TasksCollection : System.Collections.ICollection
        {
            /// <summary>
            /// Every operation is forwarded to this owner, and the collection keeps no items of its
            /// own, so Count and the enumerator read the owner's task table directly.
            /// </summary>
            private ctlTaskView m_owner;

            /// <summary>
            /// Ctrtor
            /// </summary>
            /// <param name="owner"></param>
            public TasksCollection(ctlTaskView owner)
            {
                this.m_owner = owner;
            }

            /// <summary>
            /// Add a new task
            /// </summary>
            /// <param name="task"></param>
            public void Add(Task task)
            {
                // Going through the owner gives the task an ID, its panel controls and a fresh
                // layout in one step.
                m_owner.InsertTask(task);
            }

            /// <summary>
            /// Clear tasks collection
            /// </summary>
            public void Clear()
            {
                // Empties the owner's table and removes the per-task controls from the panel; no
                // relayout is triggered here.
                m_owner.ClearTasks();
            }

            /// <summary>
            /// Sync property
            /// </summary>
            public bool IsSynchronized
            {
                get { return false; }
            }

            /// <summary>
            /// Number of items
            /// </summary>
            public int Count
            {
                get { return m_owner.m_refTasksHashtable.Count; }
            }

            /// <summary>
            /// Copy to a given array at a index given
            /// </summary>
            /// <param name="array"></param>
            /// <param name="index"></param>
            public void CopyTo(System.Array array, int index)
            {

            }

            /// <summary>
            /// Sync root update
            /// </summary>
            public object SyncRoot
            {
                get { return null; }
            }

            /// <summary>
            /// Enumerator
            /// </summary>
            /// <returns></returns>
            public System.Collections.IEnumerator GetEnumerator()
            {
                // Enumerates the owner's Hashtable, so the items are DictionaryEntry values (int
                // ID key, Task value) in no guaranteed order, not Task objects.
                return m_owner.m_refTasksHashtable.GetEnumerator();
            }

        }
        #endregion

        #region Data...
        private System.ComponentModel.Container components = null;
        #endregion
        #region UI...

        /// <summary>
        /// Caption at the top of pnlTasks. Its Bottom is where the first task row starts, and its
        /// Width, which follows the panel through anchoring, sets the width of every row.
        /// </summary>
        private System.Windows.Forms.Label lblTasks;
        private System.Windows.Forms.Panel pnlTasks;
        private System.Windows.Forms.RichTextBox rtxtHeader;
        private System.Windows.Forms.RichTextBox rtxtDescription;
        private System.Windows.Forms.CheckBox chkDefaultView;
        private System.Windows.Forms.RichTextBox rtxtCheckBox;
        #endregion
        #region private Variables...

        private int iState = 0;
        #endregion
        #region public int State

        public int State
        {
            get { return iState; }
            set { iState = value; }
        }
        #endregion
        #region public bool Align

        /// <summary>
        /// When false, AlignControls returns at once. Turning alignment back on does not relayout
        /// by itself, so call AlignControls afterwards.
        /// </summary>
        public bool Align
        {
            get { return bAlign; }
            set { bAlign = value; }
        }
        #endregion
        #region public string Header

        public string Header
        {
            get { return rtxtHeader.Text; }
            set
            {
                // Setting the header realigns, because everything below it is positioned from the
                // header's bottom.
                rtxtHeader.Text = value;
                //Align
                AlignControls();
            }
        }
        #endregion
        #region public string Description

        public string Description
        {
            get { return rtxtDescription.Text; }
            set
            {
                // Setting the description realigns, because its measured height moves the task
                // panel and the checkbox down.
                rtxtDescription.Text = value;
                //Align
                AlignControls();
            }
        }
        #endregion
        #region public TasksCollection Tasks

        /// <summary>
        /// Null until InitializeTaskView has created the collection.
        /// </summary>
        public TasksCollection Tasks
        {
            get { return m_refTasksCollection; }
        }
        #endregion
        #region public bool IsHelpTopicDefaultView

        public bool IsHelpTopicDefaultView
        {
            get
            {
                return chkDefaultView.Checked;
            }
            set
            {
                // Suppresses DefaultViewCheckedChanged so a programmatic set is not reported as a
                // user toggle. CheckedChanged fires synchronously inside the assignment, so the
                // flag can be restored right after it.
                m_blnIsCheckedChangeEnabled = false;
                chkDefaultView.Checked = value;
                m_blnIsCheckedChangeEnabled = true;
            }
        }
        #endregion

        #region public event delegTaskClick TaskClicked...
        /// <summary>
        /// Raised with the clicked Task, and only when a handler is attached.
        /// </summary>
        public event delegTaskClick TaskClicked;
        #endregion
        #region public event delegDefaultViewCheckedChanged DefaultViewCheckedChanged...

        /// <summary>
        /// Raised with the new checkbox state, and only for toggles made while
        /// m_blnIsCheckedChangeEnabled is true.
        /// </summary>
        public event delegDefaultViewCheckedChanged DefaultViewCheckedChanged;
        #endregion

        #region Private Variables...

        private bool bAlign = true;
        /// <summary>
        /// Re-entrancy guard that stays set for the whole of an AlignControls pass.
        /// </summary>
        private bool bInAlignMethod = false;

        /// <summary>
        /// Maps each task ID to its Task. The capacity of 10 is only a starting size, and the table
        /// grows as needed.
        /// </summary>
        private Hashtable m_refTasksHashtable = new Hashtable(10);
        private TasksCollection m_refTasksCollection;

        /// <summary>
        /// The last ID handed out. It starts at -1, so the pre-increment in InsertTask gives the
        /// first task ID 0. ClearTasks does not reset it, so new IDs never repeat earlier ones.
        /// </summary>
        private int m_intTaskID = -1;
        /// <summary>
        /// lnkTask and lblTaskDescription are hidden designer templates; each task's controls copy
        /// their font and colors.
        /// </summary>
        private System.Windows.Forms.Label lblTaskDescription;
        private System.Windows.Forms.LinkLabel lnkTask;
        /// <summary>
        /// When false, chkDefaultView_CheckedChanged returns without raising
        /// DefaultViewCheckedChanged.
        /// </summary>
        private bool m_blnIsCheckedChangeEnabled = true;
        #endregion
        #region Ctor()

        /// <summary>
        /// Builds only the designer controls. InitializeTaskView must follow before any task is
        /// added.
        /// </summary>
        public ctlTaskView()
        {
            //Required for designer support
            InitializeComponent();
        }
        #endregion
        #region InitializeTaskView()

        public void InitializeTaskView(string checkBoxText)
        {
            // Calling this again replaces the collection object but leaves the task table and
            // panel controls as they are.
            rtxtCheckBox.Text = checkBoxText;

            m_refTasksCollection = new TasksCollection(this);
            m_blnIsCheckedChangeEnabled = false;
            this.chkDefaultView.Checked = true;
            m_blnIsCheckedChangeEnabled = true;
            //Show caption top
            this.lblTasks.Text = StringResource.Singleton.GetString("TaskView_Caption_Tasks");
        }
        #endregion

        #region Dispose()...
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent()...
        /// <summary>
        /// Designer layout; the positions and sizes here are only starting values, since
        /// AlignControls recomputes most of them. lblTasks is anchored left and right inside
        /// pnlTasks, so its width tracks the panel width.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTasks = new System.Windows.Forms.Label();
            this.pnlTasks = new System.Windows.Forms.Panel();
            this.lnkTask = new System.Windows.Forms.LinkLabel();
            this.lblTaskDescription = new System.Windows.Forms.Label();
            this.rtxtHeader = new System.Windows.Forms.RichTextBox();
            this.rtxtDescription = new System.Windows.Forms.RichTextBox();
            this.chkDefaultView = new System.Windows.Forms.CheckBox();
            this.rtxtCheckBox = new System.Windows.Forms.RichTextBox();
            this.pnlTasks.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTasks
            // 
            this.lblTasks.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTasks.BackColor = System.Drawing.SystemColors.Menu;
            this.lblTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTasks.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTasks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTasks.Location = new System.Drawing.Point(8, 8);
            this.lblTasks.Name = "lblTasks";
            this.lblTasks.Size = new System.Drawing.Size(208, 24);
            this.lblTasks.TabIndex = 9;
            this.lblTasks.Text = "lblTasks";
            this.lblTasks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTasks
            // 
            this.pnlTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTasks.Controls.Add(this.lnkTask);
            this.pnlTasks.Controls.Add(this.lblTaskDescription);
            this.pnlTasks.Controls.Add(this.lblTasks);
            this.pnlTasks.ForeColor = System.Drawing.SystemColors.Control;
            this.pnlTasks.Location = new System.Drawing.Point(8, 64);
            this.pnlTasks.Name = "pnlTasks";
            this.pnlTasks.Size = new System.Drawing.Size(224, 288);
            this.pnlTasks.TabIndex = 10;
            // 
            // lnkTask
            // 
            this.lnkTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lnkTask.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lnkTask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkTask.LinkArea = new System.Windows.Forms.LinkArea(0, 9);
            this.lnkTask.Location = new System.Drawing.Point(8, 48);
            this.lnkTask.Name = "lnkTask";
            this.lnkTask.Size = new System.Drawing.Size(192, 23);
            this.lnkTask.TabIndex = 11;
            this.lnkTask.TabStop = true;
            this.lnkTask.Text = "Task Link";
            this.lnkTask.Visible = false;
            // 
            // lblTaskDescription
            // 
            this.lblTaskDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblTaskDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTaskDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTaskDescription.Location = new System.Drawing.Point(8, 88);
            this.lblTaskDescription.Name = "lblTaskDescription";
            this.lblTaskDescription.Size = new System.Drawing.Size(192, 56);
            this.lblTaskDescription.TabIndex = 10;
            this.lblTaskDescription.Text = "Task Description";
            this.lblTaskDescription.Visible = false;
            // 
            // rtxtHeader
            // 
            this.rtxtHeader.AcceptsTab = true;
            this.rtxtHeader.BackColor = System.Drawing.SystemColors.Window;
            this.rtxtHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtHeader.DetectUrls = false;
            this.rtxtHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold);
            this.rtxtHeader.Location = new System.Drawing.Point(0, 0);
            this.rtxtHeader.Name = "rtxtHeader";
            this.rtxtHeader.ReadOnly = true;
            this.rtxtHeader.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtHeader.Size = new System.Drawing.Size(240, 24);
            this.rtxtHeader.TabIndex = 11;
            this.rtxtHeader.TabStop = false;
            this.rtxtHeader.Text = "rtxtHeader";
            // 
            // rtxtDescription
            // 
            this.rtxtDescription.AcceptsTab = true;
            this.rtxtDescription.BackColor = System.Drawing.SystemColors.Window;
            this.rtxtDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtDescription.DetectUrls = false;
            this.rtxtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rtxtDescription.Location = new System.Drawing.Point(8, 32);
            this.rtxtDescription.Name = "rtxtDescription";
            this.rtxtDescription.ReadOnly = true;
            this.rtxtDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtDescription.Size = new System.Drawing.Size(232, 24);
            this.rtxtDescription.TabIndex = 12;
            this.rtxtDescription.TabStop = false;
            this.rtxtDescription.Text = "rtxtDescription";
            // 
            // chkDefaultView
            // 
            this.chkDefaultView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.chkDefaultView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDefaultView.Location = new System.Drawing.Point(8, 264);
            this.chkDefaultView.Name = "chkDefaultView";
            this.chkDefaultView.Size = new System.Drawing.Size(16, 16);
            this.chkDefaultView.TabIndex = 13;
            this.chkDefaultView.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkDefaultView.CheckedChanged += new System.EventHandler(this.chkDefaultView_CheckedChanged);
            // 
            // rtxtCheckBox
            // 
            this.rtxtCheckBox.AcceptsTab = true;
            this.rtxtCheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.rtxtCheckBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtCheckBox.DetectUrls = false;
            this.rtxtCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rtxtCheckBox.Location = new System.Drawing.Point(32, 264);
            this.rtxtCheckBox.Name = "rtxtCheckBox";
            this.rtxtCheckBox.ReadOnly = true;
            this.rtxtCheckBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtCheckBox.Size = new System.Drawing.Size(176, 56);
            this.rtxtCheckBox.TabIndex = 14;
            this.rtxtCheckBox.TabStop = false;
            this.rtxtCheckBox.Text = "rtxtCheckBox";
            // 
            // ctlTaskView
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.rtxtCheckBox);
            this.Controls.Add(this.chkDefaultView);
            this.Controls.Add(this.rtxtDescription);
            this.Controls.Add(this.rtxtHeader);
            this.Controls.Add(this.pnlTasks);
            this.Name = "ctlTaskView";
            this.Size = new System.Drawing.Size(248, 384);
            this.Resize += new System.EventHandler(this.ctlTaskView_Resize);
            this.pnlTasks.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods...

        #region InsertTask()
        /// <summary>
        /// insert task
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private void InsertTask(Task task)
        {
            //Store task
            this.m_refTasksHashtable.Add(++m_intTaskID, task);

            //Create controls
            this.CreateTaskControls(task, m_intTaskID);

            //Align controls
            this.AlignControls();
        }
        #endregion
        #region ClearTasks()
        /// <summary>
        /// clear
        /// </summary>
        private void ClearTasks()
        {
            //Clear tasks in task table
            this.m_refTasksHashtable.Clear();

            //Clear tasks in panel
            bool blnRemoved = true;
            // Each removal shifts the indices in pnlTasks.Controls, so after one removal the scan
            // restarts from index 0. The outer loop ends once a full pass removes nothing.
            while (blnRemoved)
            {
                blnRemoved = false;
                for (int i = 0; i < this.pnlTasks.Controls.Count; i++)
                {
                    //Stop if only task label is left
                    if (this.pnlTasks.Controls.Count == 1)
                    {
                        // Leaves as soon as the panel holds one control, whatever its type.
                        return;
                    }

                    //Get task label or richtext box
                    Control control = this.pnlTasks.Controls[i];

                    //Check for richtextbox
                    if (control is RichTextBox)
                    {
                        //Remove and retry
                        this.pnlTasks.Controls.Remove(control);
                        // Removing a control from the collection does not dispose it, so it is
                        // disposed explicitly to release its handle.
                        control.Dispose();

                        blnRemoved = true;
                        break;
                    }

                    //Check for label
                    if (control is LinkLabel)
                    {
                        //Remove and retry
                        this.pnlTasks.Controls.Remove(control);
                        // Same handling for link labels; plain Label controls are not LinkLabel
                        // instances, so they stay in the panel.
                        control.Dispose();

                        blnRemoved = true;
                        break;
                    }
                }
            }
        }
        #endregion
        #region CreateTaskControls()
        /// <summary>
        /// task controls
        /// </summary>
        /// <param name="task"></param>
        /// <param name="taskID"></param>
        private void CreateTaskControls(Task task, int taskID)
        {
            //Create task name richtext and add
            RichTextBox rtxtName = new RichTextBox();
            // Each task gets three panel controls that share its ID in Tag: a name box, a link
            // label and a description box. The "_Name_" and "_Description_" name prefixes let
            // GetTaskControls tell the two RichTextBoxes apart.
            this.pnlTasks.Controls.Add(rtxtName);
            rtxtName.Tag = taskID;
            rtxtName.Name = "RichTextBox_Name_" + taskID;
            rtxtName.Font = this.lnkTask.Font;
            rtxtName.AcceptsTab = true;
            rtxtName.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            rtxtName.AutoSize = true;
            rtxtName.BorderStyle = this.lnkTask.BorderStyle;
            rtxtName.ReadOnly = true;
            rtxtName.BackColor = this.lnkTask.BackColor;
            rtxtName.ForeColor = this.lnkTask.ForeColor;
            rtxtName.ScrollBars = RichTextBoxScrollBars.None;
            rtxtName.TabStop = false;
            rtxtName.Width = lblTasks.Width;
            rtxtName.Left = lblTasks.Left;
            rtxtName.Text = task.Name;

            // The name box stays hidden behind the link label. AlignControls uses its text and
            // font to measure the row height and gives both controls that height.
            rtxtName.Visible = false;
            rtxtName.SendToBack();

            //Create new task name label and add
            LinkLabel lblName = new LinkLabel();
            lblName.Tag = taskID;
            lblName.Name = "Label_Name_" + taskID;

            this.pnlTasks.Controls.Add(lblName);
            // task.Name must be non-null, since its Length is read below to build the link.
            lblName.Text = task.Name;
            lblName.Font = this.lnkTask.Font;
            lblName.BackColor = this.lblTaskDescription.BackColor;
            lblName.ForeColor = this.lnkTask.ForeColor;
            lblName.BorderStyle = this.lnkTask.BorderStyle;
            lblName.Width = lblTasks.Width;
            lblName.Left = lblTasks.Left;
            lblName.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Replaces the default link with one spanning the whole name whose LinkData is
            // task.Tag. linkLabel_LinkClicked compares that value against the stored tasks to find
            // the one clicked.
            lblName.Links.Clear();
            //Make whole text only as link
            lblName.Links.Add(0, task.Name.Length, task.Tag);
            //Add event
            lblName.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);

            //Create task description richtext and add
            RichTextBox rtxtDescription = new RichTextBox();
            // The description box stays visible; AlignControls indents it by 16 and places it
            // directly below the link label.
            rtxtDescription.Tag = taskID;
            this.pnlTasks.Controls.Add(rtxtDescription);
            rtxtDescription.Name = "RichTextBox_Description_" + taskID;
            rtxtDescription.Font = this.lblTaskDescription.Font;
            rtxtDescription.AcceptsTab = true;
            rtxtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            rtxtDescription.AutoSize = true;
            rtxtDescription.BorderStyle = this.lblTaskDescription.BorderStyle;
            rtxtDescription.ReadOnly = true;
            rtxtDescription.BackColor = this.lblTaskDescription.BackColor;
            rtxtDescription.ForeColor = this.lblTaskDescription.ForeColor;
            rtxtDescription.ScrollBars = RichTextBoxScrollBars.None;
            rtxtDescription.TabStop = false;
            rtxtDescription.Width = lblTasks.Width;
            rtxtDescription.Left = lblTasks.Left;
            rtxtDescription.Text = task.Description;
        }
        #endregion
        #region IsNameRichTextBox()
        /// <summary>
        /// Given a richtextbox, check for prefix
        /// </summary>
        /// <param name="richTextBox"></param>
        /// <returns></returns>
        private bool IsNameRichTextBox(RichTextBox richTextBox)
        {
            //get text
            if (richTextBox.Name.IndexOf("_Name_") > 0)
            {
                // Any match after the first character counts. "RichTextBox_Name_3" gives 11 and is
                // a name box; "RichTextBox_Description_3" gives -1.
                return true;
            }
            return false;
        }
        #endregion

        #region AlignControls()...
        /// <summary>
        /// Align controls
        /// </summary>
        public void AlignControls()
        {
            //Should we align?
            if (bAlign == false || bInAlignMethod == true)
            {
                // Returning here stops a nested call from re-entering the layout while this pass
                // is still moving controls.
                return;
            }

            //Avoid recurse
            this.bInAlignMethod = true;

            // The finally block always clears the guard, so an exception during layout does not
            // block later calls.
            try
            {
                //Get graphics
                using (Graphics graphics = this.CreateGraphics())
                {

                    //Arrange description
                    this.rtxtHeader.Top = 8;
                    this.rtxtHeader.Left = 8;
                    // The header spans the control width minus 8-px margins on both sides: a
                    // 248-px-wide control gives a 232-px header. Its height stays as designed.
                    this.rtxtHeader.Width = this.Width - 8 - 8;

                    this.rtxtDescription.Top = this.rtxtHeader.Bottom + 8;
                    this.rtxtDescription.Left = 8;
                    this.rtxtDescription.Width = this.rtxtHeader.Width;
                    // The height is the wrapped text height measured at this width, plus 16 px of
                    // padding.
                    this.rtxtDescription.Height = 16 + MeasureDisplayStringHeight(graphics, this.rtxtDescription.Text, this.rtxtDescription.Font, this.rtxtDescription.Width);

                    this.pnlTasks.Top = this.rtxtDescription.Bottom + 8;
                    this.pnlTasks.Left = this.rtxtDescription.Left;
                    // The panel width is set before the rows read lblTasks.Width, because lblTasks
                    // is anchored to both panel edges and resizes with it.
                    this.pnlTasks.Width = this.rtxtDescription.Width;

                    //Keep a copy of bottom of task label
                    int bDescriptionBottom = this.lblTasks.Bottom + 8;

                    //Update total height of all buffers
                    int intTaskHeight = 0;

                    //Arrange Tasks's UI
                    RichTextBox rtxtName;
                    LinkLabel lblName;
                    RichTextBox rtxtDescription;

                    // Hashtable key order is not insertion order, so the IDs are sorted to lay
                    // tasks out in the order they were added.
                    ArrayList sortedTaskIDs = new ArrayList(this.m_refTasksHashtable.Keys);
                    // The keys are boxed ints, so ArrayList.Sort orders them numerically, which is
                    // the order the tasks were added.
                    sortedTaskIDs.Sort();
                    foreach (int taskID in sortedTaskIDs)
                    {
                        //Get controls
                        this.GetTaskControls(taskID, out rtxtName, out lblName, out rtxtDescription);

                        //Arrange
                        rtxtName.Top = bDescriptionBottom;
                        lblName.Top = bDescriptionBottom;
                        // The link label and the hidden name box occupy the same spot;
                        // BringToFront keeps the link on top so it receives the clicks.
                        lblName.BringToFront();
                        rtxtName.Width = lblTasks.Width;
                        lblName.Width = lblTasks.Width;

                        // Both the link label and the name box get the height measured for the
                        // name text at the row width.
                        int _height = MeasureDisplayStringHeight(graphics, rtxtName.Text, rtxtName.Font, rtxtName.Width);
                        lblName.Height = _height;
                        rtxtName.Height = _height;

                        rtxtDescription.Left = 16;
                        // The description is indented 16 px and narrowed by the same amount, so
                        // its right edge lines up with the name's.
                        rtxtDescription.Width = lblName.Width - 16;
                        rtxtDescription.Top = lblName.Bottom;
                        rtxtDescription.Height = 16 + MeasureDisplayStringHeight(graphics, rtxtDescription.Text, rtxtDescription.Font, rtxtDescription.Width);

                        // Example with the designer sizes: rows start at lblTasks.Bottom + 8 = 40.
                        // A 17-px name plus a description measured at 17 (height 33) moves the
                        // next row down by 17 + 33 + 8 = 58.
                        bDescriptionBottom = bDescriptionBottom + lblName.Height + rtxtDescription.Height + 8;

                        intTaskHeight = intTaskHeight + lblName.Height + rtxtDescription.Height + 8;
                    }
                    // The panel height covers the caption and every row: with two such rows it is
                    // 32 + 8 + 116 = 156, and with no tasks it is 40.
                    this.pnlTasks.Height = this.lblTasks.Bottom + 8 + intTaskHeight;

                    //Arrange checkbox
                    this.chkDefaultView.Left = this.pnlTasks.Left;
                    this.chkDefaultView.Top = this.pnlTasks.Bottom + 8;

                    this.rtxtCheckBox.Left = this.chkDefaultView.Right + 8;
                    this.rtxtCheckBox.Top = this.chkDefaultView.Top;
                    // The checkbox text starts 8 px right of the 16-px checkbox at the same top.
                    // Its width is the panel width less 8 and the checkbox width.
                    this.rtxtCheckBox.Width = this.pnlTasks.Width - 8 - this.chkDefaultView.Width;
                }
            }
            catch (System.Exception)
            {

            }
            finally
            {
                this.bInAlignMethod = false;
            }
        }
        #endregion
        #region MeasureDisplayStringHeight()...

        /// <summary>
        /// Measure Display StringHeight
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        public static int MeasureDisplayStringHeight(Graphics graphics, string text, Font font, int maxWidth)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Null or empty text measures as 1 px rather than 0.
                return 1;
            }

            StringFormat format = new StringFormat();
            // The layout box is maxWidth wide and 1000 px tall, so the text wraps at the given
            // width, and the bounds of the measured region give the wrapped height.
            RectangleF rect = new RectangleF(0, 0, maxWidth, 1000);
            CharacterRange[] ranges = { new CharacterRange(0, text.Length) };
            Region[] regions = new Region[1];

            format.SetMeasurableCharacterRanges(ranges);
            regions = graphics.MeasureCharacterRanges(text, font, rect, format);
            rect = regions[0].GetBounds(graphics);

            // Adds 1 and truncates, so a 15.6-px bound becomes 16.
            return (int)(rect.Height + 1.0f);
        }
        /// <summary>
        /// Measure Display StringHeight
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static int MeasureDisplayStringHeight(Graphics graphics, string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 1;
            }

            StringFormat format = new StringFormat();
            // Same steps as the width-limited overload, but with a fixed 1000-px layout width.
            RectangleF rect = new RectangleF(0, 0, 1000, 1000);
            CharacterRange[] ranges = { new CharacterRange(0, text.Length) };
            Region[] regions = new Region[1];

            format.SetMeasurableCharacterRanges(ranges);
            regions = graphics.MeasureCharacterRanges(text, font, rect, format);
            rect = regions[0].GetBounds(graphics);

            return (int)(rect.Height + 1.0f);
        }
        /// <summary>
        /// Measure Display StringWidth
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 1;
            }

            StringFormat format = new StringFormat();
            RectangleF rect = new RectangleF(0, 0, 1000, 1000);
            CharacterRange[] ranges = { new CharacterRange(0, text.Length) };
            Region[] regions = new Region[1];

            format.SetMeasurableCharacterRanges(ranges);
            regions = graphics.MeasureCharacterRanges(text, font, rect, format);
            rect = regions[0].GetBounds(graphics);

            // Returns the right edge of the measured region plus 1 rather than its height.
            return (int)(rect.Right + 1.0f);
        }

        #endregion

        #region SetCheckBoxText()
        /// <summary>
        /// Changes only the text; no relayout follows.
        /// </summary>
        public void SetCheckBoxText(string text)
        {
            //Set text
            this.rtxtCheckBox.Text = text;
        }
        #endregion
        #region ShowDefaultCheckBox()

        /// <summary>
        /// The checkbox and its text box are always shown or hidden together.
        /// </summary>
        public void ShowDefaultCheckBox()
        {
            //Show
            this.rtxtCheckBox.Visible = true;
            this.chkDefaultView.Visible = true;
        }
        #endregion
        #region HideDefaultCheckBox()

        public void HideDefaultCheckBox()
        {
            //Hide
            this.rtxtCheckBox.Visible = false;
            this.chkDefaultView.Visible = false;
        }
        #endregion
        #region GetTaskControls()
        /// <summary>
        /// Get related task controls
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="rtxtName"></param>
        /// <param name="lblName"></param>
        /// <param name="rtxtDescription"></param>
        private void GetTaskControls(int taskID, out RichTextBox rtxtName, out LinkLabel lblName, out RichTextBox rtxtDescription)
        {
            // Each out starts null and stays null when no control of that kind carries the given
            // ID.
            rtxtName = null;
            lblName = null;
            rtxtDescription = null;

            //Find by tag
            foreach (Control control in this.pnlTasks.Controls)
            {
                // Designer controls keep a null Tag and are skipped. Every other panel control
                // must carry an int Tag, since it is unboxed directly.
                if (control.Tag != null && (int)control.Tag == taskID)
                {
                    //Set it
                    if (control is System.Windows.Forms.LinkLabel)
                    {
                        lblName = control as System.Windows.Forms.LinkLabel;
                    }

                    if (control is System.Windows.Forms.RichTextBox)
                    {
                        // Both rich text boxes share the ID, so the Name prefix decides which out
                        // receives each one.
                        if (IsNameRichTextBox(control as RichTextBox))
                        {
                            rtxtName = control as RichTextBox;
                        }
                        else
                        {
                            rtxtDescription = control as RichTextBox;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion


        #region Internal events...

        #region linkLabel_LinkClicked()...

        /// <summary>
        /// feed back link clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            //Get task
            foreach (Task task in m_refTasksHashtable.Values)
            {
                // Compares the clicked link's LinkData, set to task.Tag in CreateTaskControls,
                // with each stored task. The first match in table order raises TaskClicked once
                // and ends the search.
                if (task.Tag == e.Link.LinkData && this.TaskClicked != null)
                {
                    //Create event argument
                    TaskClickEventArgs eventArgs = new TaskClickEventArgs(task);

                    //Notifyies
                    this.TaskClicked(this, eventArgs);

                    //Done
                    return;
                }
            }
        }
        #endregion
        #region ctlTaskView_Resize()...
        /// <summary>
        /// Relayout on every resize, so widths follow the control's new size.
        /// </summary>
        private void ctlTaskView_Resize(object sender, System.EventArgs e)
        {
            //Align
            AlignControls();
        }
        #endregion
        #region chkDefaultView_CheckedChanged()
        private void chkDefaultView_CheckedChanged(object sender, System.EventArgs e)
        {
            //Do we notify?
            if (m_blnIsCheckedChangeEnabled == false)
            {
                // Returns during the programmatic changes made in InitializeTaskView and the
                // IsHelpTopicDefaultView setter.
                return;
            }

            if (this.DefaultViewCheckedChanged != null)
            {
                //Create event argument
                ViewCheckedChangedEventArgs eventArgs = new ViewCheckedChangedEventArgs(chkDefaultView.Checked);

                //Notifyies
                this.DefaultViewCheckedChanged(this, eventArgs);
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
