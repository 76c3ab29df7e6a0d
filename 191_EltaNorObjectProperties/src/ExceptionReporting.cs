/*
 * Shows a list of conditional-formatting rules as rows in a grid and lets the user edit them in
 * place. Each row has a measure, a condition, a value type, a lower and an upper bound, and a
 * colour preview sub-control. Rows are added blank by AddException() or loaded from an
 * ExceptionRange by AddException(excRng); both rebuild the measure lists from CubeMeasures, so
 * that property needs a value first. Almost every getter and setter works on the first selected
 * row. Node edits, colour changes and selection changes are passed on to clients through the three
 * events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuaneRaControls;
using EltaNor.ObjectProperties.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;
using Color = System.Drawing.Color;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Raised after a row's cells are edited (only when someone has subscribed) and after any
    /// colour change in a row's preview sub-control.
    /// </summary>
    public delegate void ExceptionEdited();                                                                                         //delegat za notifikaciju korisnika kontrole exceptiona da je doslo do neke promene
    /// <summary>
    /// Raised after the selection changes and after rows are added or removed; the arguments carry
    /// the selected row index (-1 when nothing is selected) and the current row count.
    /// </summary>
    public delegate void ExceptionSelected(ExceptionSelectedEventArgs e);                                                           //delegat za notifikaciju klijenta da je selektovan noov red
    /// <summary>
    /// Raised while the grid is about to change its selection; the handler below never cancels the
    /// change.
    /// </summary>
    public delegate void ExceptionSelecting();                                                                                      //delegat za notifikaciju klijenta da se upravo selektuje red u tabeli         
    /// <summary>
    /// User control that wraps a ListViewTree bound to a ListDocTree document; one tree child under
    /// the root equals one rule.
    /// </summary>
    public class ExceptionReporting : UserControl
    {
        /// <summary>
        /// Used as the column count passed to the ListDocTree and as the length of the per-row text
        /// and type arrays built in AddNode and in the edit handler.
        /// </summary>
        private const byte NUMBER_OF_COLUMNS = 6;                               //broj imlicitnih kolona za prikaz exceptiona
        /// <summary>
        /// Starting width, in pixels, of each column, including the hidden column 0.
        /// </summary>
        private const byte COLUMN_WIDTH = 75;                                   //pocetna sirina kolona tabele prikaza svih pravila

        /// <summary>
        /// Column IDs passed to AddColumn in InitializeColumns and then to every SetComboItems,
        /// GetColumnText and SetColumnType call; the edit handler also compares against the literal
        /// 2, which equals CONDITION_ID.
        /// </summary>
        private const byte MEASURE_ID = 1;
        private const byte CONDITION_ID = 2;
        private const byte VALUE_TYPE_ID = 3;
        /// <summary>
        /// The bound and preview IDs are public so that clients can match them against
        /// CurrentColumnID and the selected column.
        /// </summary>
        public const byte LOWER_BOUND_ID =   4;
        public const byte UPPER_BOUND_ID = 5;
        public const byte PREVIEW_ID = 6;

        /// <summary>
        /// Document holding the rule rows; created in the constructor and handed to listViewTree as
        /// its UsedDocument.
        /// </summary>
        public ListDocTree listDocTree;                           //dokument u koji u smestaju nodovi koji prikazauj pojedinacan exceptin
        /// <summary>
        /// Visual grid created in InitializeComponent; it raises the edit, validation and selection
        /// events handled below.
        /// </summary>
        ListViewTree listViewTree;
        
        public event ExceptionEdited OnExceptionEdited;             //delegat za informisanje o promenama 
        public event ExceptionSelected OnExceptionSelected;         //delegat za informisanje da je drugo pravilo postalo selektovano kao i da je promenjen broj pravila
        public event ExceptionSelecting OnExceptionSelecting;       //delegat za informisanje da se upravo selektuja novi red

        /// <summary>
        /// Measure captions shown in the measure combo; rebuilt by each FillMeasuresComboBox call,
        /// with index 0 always holding the current-measure entry.
        /// </summary>
        string[] measures;                                          //lista svih mera
        /// <summary>
        /// Unique member names kept in step with measures, so that the same index refers to the
        /// same measure in both arrays.
        /// </summary>
        string[] measuresUnique;
        /// <summary>
        /// Colour set read each time FillPreview creates a row's SubComboBox, so rows built while
        /// it is null receive null.
        /// </summary>
        public Color[] colors;                                     // niz boja koje se nalaze u bojama naprave exception-a
        /// <summary>
        /// Measure dimensions of the cube; FillMeasuresComboBox reads only the element at index 0.
        /// </summary>
        Torvodex.Olap.ObjectModel.IDimensions cubeMeasures;              // informacije o kubu u koje se nalaze sve mere

        /// <summary>
        /// konstruktor koji inicijalizuje userControle potrebne za prikaz pravila
        /// </summary>
        public ExceptionReporting()
        {
            InitializeComponent();
            if (this.listDocTree != null)
            {
                this.listDocTree = null;
            }
            // The document is built in client data mode with NUMBER_OF_COLUMNS columns and then
            // attached to the view.
            this.listDocTree = new ListDocTree(DocDataMode.Client, NUMBER_OF_COLUMNS);
            this.listViewTree.UsedDocument = listDocTree;

            // NodeEdited drives the bound-column switching and OnExceptionEdited; that handler
            // detaches and re-attaches itself while it notifies clients.
            listViewTree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(listViewEdit_ButtonSubControlClick);
            listViewTree.SelectionChanged += new EventHandler<ListControlEventArgs>(listViewEdit_SelectionChanged);
            listViewTree.SelectionChanging += new EventHandler<ListControlCancelEventArgs>(listViewEdit_SelectionChanging);
            // Lets invalid bound text be replaced before it is stored in the node.
            listViewTree.ValidateNodeChange +=new EventHandler<ListControlValidateEventArgs>( listViewTree_ValidateNodeChange );
            // Column editing and sub-controls are enabled on the document before the columns
            // exist; the rows added later depend on both flags for their combos and preview.
            this.listDocTree.AllowColumnEdit = true;
            this.listDocTree.AllowSubControls = true;
            // Columns are added through the view after the document is attached; the bool results
            // of these two calls are not checked.
            InitializeColumns();
            InitializeSubcontrols();
        }

        /// <summary>            
        /// metoda koja inicijalizuje sve kolone potrebne za prikaz pravila
        /// </summary>
        /// <returns>true ako je sve prosso bez gresaka false ako ima gresaka u toku rada metode</returns>
        private bool InitializeColumns()
        {
            bool result = true;
            // Any exception thrown while building the columns is caught, and the only result is a
            // false return value.
            try
            {
                this.listViewTree.CaptionText = Resources.Strings.EXCEPTION_REPORTING_CAPTION;
                //
                // skrivena kolona 0, nikad se ne prikazuje
                //
                IColumnNode column = this.listViewTree.Columns.GetColumn(0);
                // Column 0 gets a header and a width but is never shown; the six visible columns
                // follow it with IDs 1 through 6.
                column.HeaderText = "hidden";
                column.Width = COLUMN_WIDTH;
                column.Visible = false;
                // 
                // pravimo kolone koje prikazuju redom  MEASURE -- CONDITION -- VALUE TYPE -- LOWER BOUND -- UPPER BOUND -- PREVIEW
                // 
                string nameCol = Resources.Strings.MEASURE_CAPTION;
                // Each ID used here has to match the constants MEASURE_ID through PREVIEW_ID,
                // because rows address their cells by these IDs.
                listViewTree.Columns.AddColumn(1, nameCol, COLUMN_WIDTH);
                nameCol = Resources.Strings.CONDITION_CAPTION;
                listViewTree.Columns.AddColumn(2, nameCol, COLUMN_WIDTH);
                nameCol = Resources.Strings.VALUE_TYPE_CAPTION;
                listViewTree.Columns.AddColumn(3, nameCol, COLUMN_WIDTH);
                nameCol = Resources.Strings.LOWER_BOUND_CAPTION;
                listViewTree.Columns.AddColumn(4, nameCol, COLUMN_WIDTH);
                nameCol = Resources.Strings.UPPER_BOUND_CAPTION;
                listViewTree.Columns.AddColumn(5, nameCol, COLUMN_WIDTH);
                nameCol = Resources.Strings.PREVIEW_CAPTION;
                listViewTree.Columns.AddColumn(6, nameCol, COLUMN_WIDTH);


                // Turns the header on at 20 pixels, replacing the HeaderHeight of 0 that
                // InitializeComponent set.
                this.listViewTree.Header = true;
                this.listViewTree.HeaderHeight = 20;
                this.listViewTree.HelpIcons = false;
            }
            catch (Exception ex)
            {
                result = false;
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n" + ex.InnerException.Message;
                }
            }
            return result;
        }

 
        /// <summary>
        /// metoda koja insijalizuje sve kontrole za podesavanje svojstava
        /// </summary>
        /// <returns>true ako je bilo uspeha u radu metode</returns>
        private bool InitializeSubcontrols()
        {
            // Returns true without creating anything; the per-row sub-controls are built in
            // FillPreview when a row is added.
            bool result = true;

            return result;
        }


 
        /// <summary>
        /// Init kontrole
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewTree = new ListViewTree();
            this.SuspendLayout();
            // 
            // listViewTree
            // 
            this.listViewTree.Caption = false;
            this.listViewTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewTree.FitLastColumn = true;
            this.listViewTree.Header = true;
            this.listViewTree.HeaderHeight = 0;
            this.listViewTree.Location = new System.Drawing.Point(0, 0);
            this.listViewTree.Name = "listViewTree";
            this.listViewTree.RowHeight = 21;
            this.listViewTree.Size = new System.Drawing.Size(632, 328);
            this.listViewTree.TabIndex = 0;
            this.listViewTree.Text = "listViewTree";
            this.listViewTree.Resize += new System.EventHandler(listViewTree_Resize);
            // 
            // ExceptionReporting
            // 
            this.Controls.Add(this.listViewTree);
            this.Name = "ExceptionReporting";
            this.Size = new System.Drawing.Size(632, 328);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// dodavanje novog pravila u listu predstavljena nodom
        /// </summary>
        /// <returns></returns>
        public bool AddException()
        {
            bool result = true;
            try
            {
                // Creates a row with default texts, then fills its three combos and attaches a
                // preview without the end bound. The first condition, equal, uses a single bound,
                // which is why the preview starts that way.
                ITreeNodeExt2 childNode = AddNode();

                FillMeasuresComboBox(childNode);
                FillConditionComboBox(childNode);
                FillValueTypeComboBox(childNode);
                FillPreview(childNode, false);
                listViewTree.Invalidate(true);
                // Tells the client the new row count and the current selection; any exception
                // raised along the way makes the method return false.
                SelectionChangedInternal();
            }
            catch (Exception ex)
            {
                result = false;
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n" + ex.InnerException.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// dodavanje noda u doc tree
        /// </summary>
        /// <returns></returns>
        private ITreeNodeExt2 AddNode()
        {
            // New rows are always direct children of the root, so the row index equals the child
            // position.
            ITreeNodeExt2 ParentNode = listDocTree.RootNode as ITreeNodeExt2;

            // Initial cell texts in column order: the three combo cells and the lower bound start
            // at "0", the upper bound starts as NO_VALUE text and the preview as PREVIEW_STRING.
            string[] s = new string[NUMBER_OF_COLUMNS];
            s[0] = "0";                                                                      // id mere
            s[1] = "0";                                                                      // condition
            s[2] = "0";                                                                      // value type
            s[3] = "0";                                                                      // lower bound
            // The upper bound starts as plain text because the default condition has only one
            // bound; it becomes numeric when Between or NotBetween is chosen.
            s[4] = Resources.Strings.NO_VALUE;                                               // upper bound
            s[5] = Resources.Strings.PREVIEW_STRING;                                         // preview tip
            
            int[] indexes = new int[NUMBER_OF_COLUMNS];
            for (byte i = 0; i < NUMBER_OF_COLUMNS; i++ )
            {
                indexes[i] = i;
            }

            // Column types in display order. The two bounds differ on purpose: the upper bound is
            // switched between Text and NumericUpDown depending on the condition.
            ColumnType[] columnTypes = { ColumnType.ComboBox, ColumnType.ComboBox, ColumnType.ComboBox, ColumnType.NumericUpDown, ColumnType.Text, ColumnType.CustomControl };

            // Adds the row under the root with the fixed name "Test"; the rows are later found by
            // selection and index, not by this name.
            ITreeNodeExt2 childNode = ParentNode.AddChild("Test", s, columnTypes);

            return childNode;
        }

        /// <summary>
        /// prvljera da je ispravan unos u selectbox za broj bez obzira da se u map polju nalazi string pokusava da parsira u double ako 
        /// ne uspe vraca staru vrednost
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listViewTree_ValidateNodeChange(object sender, ListControlValidateEventArgs e)
        {
            // Only the two bound columns are checked; edits to any other column pass through
            // unchanged.
            if (e.CurrentColumnID == LOWER_BOUND_ID || e.CurrentColumnID == UPPER_BOUND_ID)
            {
                try
                {
                    // Parses with the current culture only to test the value. The parsed number is
                    // discarded and the text stays as typed, so "1.5" and "1,5" are accepted or
                    // rejected depending on the locale.
                    double val = double.Parse((string)e.NewObject);
                }
                catch (FormatException )
                {
                    // On a FormatException the edit is undone by putting back the current text of
                    // the selected row's cell. For example, typing "abc" over "12" restores "12".
                    // Only FormatException is caught here.
                    if (e.CurrentColumnID == LOWER_BOUND_ID)
                    {
                        e.NewObject = LowerBound;
                    }
                    else if(e.CurrentColumnID ==UPPER_BOUND_ID)
                    {
                        e.NewObject = UpperBound;
                    }
                }
            }
        }

        /// <summary>
        /// metoda koja dodaje subkontrole koje omogucavaju korisniku da podesi boje grid-a
        /// </summary>
        /// <param name="childNode">noda daje subkontolu tipa custom koja nam daje preview za podesavanje boje u okviru grida</param>
        private void FillPreview(ITreeNodeExt2 childNode, bool showEndBound)
        {
            // Each row gets its own SubComboBox built from the shared colors array; showEndBound
            // decides whether the end colours are shown.
            SubComboBox gradCombo = null;
            gradCombo = new SubComboBox(this.colors, showEndBound);
            gradCombo.Name = "gradLabel";

            // Colour picks in the preview reach clients through gradCombo_OnColorChanged as
            // OnExceptionEdited.
            gradCombo.OnColorChanged += new ColorChanged(gradCombo_OnColorChanged);
            // Default preview: black text on white at the start and white text on black at the
            // end; AddException(excRng) overwrites all four colours afterwards.
            gradCombo.BeginColor = Color.White;
            gradCombo.BeginColorText = Color.Black;
            gradCombo.EndColor = Color.Black;
            gradCombo.EndColorText = Color.White;

            // Attaches the control to the preview cell of this row; later lookups fetch it again
            // by PREVIEW_ID.
            childNode.SetCustomSubControl(PREVIEW_ID, gradCombo,true );

            // ORs a flag into the document's edit mode, so repeated calls for each new row leave
            // the mode unchanged after the first.
            listDocTree.NodeEditMode |= EditMode.UseOnlyWhenSubcontrolVisible;
        }

        /// <summary>
        /// metoda koja vrsi popunjavanje comboBox-a za podesavanje mere koja se prikazuje u redu
        /// </summary>
        /// <param name="childNode">noda nad kojih vrsimo podesavanje</param>
        private void FillMeasuresComboBox( ITreeNodeExt2 childNode)
        {
            // Only the first measure dimension is used. If it is null, the method returns with
            // measures set to null and leaves the row's measure combo as AddNode created it.
            IDimension dimension = cubeMeasures[0];                                                                      // dimension nalazi se u 0 poziciji zato sto u tabular modelu izvestaja imamo maximalo jednu koncepciono measures dimensiju
            this.measures = null;                                                                                   // inicijalizacija polja u koje se smestaju imena mera 
            if (dimension == null)                                                                                       // u slucaju da dimension ne postoji
            {
                return;
            }
            // Reads the members of the first hierarchy through a forward-only reader that yields a
            // caption and a unique name for each member.
            IHierarchy hierarchy = dimension.Hierarchies[0];                                                            // u 0 hijerarhiji se nalaze sve mere
            IMemberDataReader reader = hierarchy.Members;

            // punjenje niza imena mera
            this.measures = new string[100];
            // Both arrays start with 100 slots and slot 0 is reserved, so cube members fill slots
            // from 1 onward.
            this.measuresUnique = new string[100];                                      
            this.measures[0] = Resources.Strings.CURRENT_MEASURE_STRING;               // u okviru kontrole mrima stavku current measure koja u stvari predstavlja defaultnu vrednost
            // The current-measure entry uses its caption as its unique name as well, so
            // MeasureUnique returns that same string for it.
            this.measuresUnique[0] = this.measures[0] = Resources.Strings.CURRENT_MEASURE_STRING; 
            int i = 1; 
            // punjenje combobox-a
            if (reader != null)
            {
                // When the next index reaches the capacity, both arrays double together and stay
                // parallel. For example, with 150 members the arrays grow from 100 to 200 when i
                // reaches 100, and i ends at 151.
                while (reader.Read() )
                {
                    if (i >= this.measures.Length)
                    {
                        Array.Resize(ref this.measures, this.measures.Length * 2);
                        Array.Resize(ref this.measuresUnique, this.measuresUnique.Length * 2);
                    }
                    measuresUnique[i] = reader.MEMBER_UNIQUE_NAME;
                    measures[i++] = reader.MEMBER_CAPTION;
                }
                // The reader is closed only after all members are read, and only when it was not
                // null.
                reader.Close();
            }

            // Copies the first i entries into arrays of exactly that length, so later loops over
            // measuresUnique.Length see no empty slots.
            string[] measuresTemp = new string[i];
            string[] measuresUniqueTemp = new string[i];
            for (int j = 0; j < i; j++)
            {
                measuresTemp[j] = this.measures[j];
                measuresUniqueTemp[j] = this.measuresUnique[j];
            }

            this.measures = null;
            this.measures = measuresTemp;
            this.measuresUnique = null;
            this.measuresUnique = measuresUniqueTemp;
          

            // Loads the captions, not the unique names, into the combo and selects index 0, the
            // current-measure entry.
            childNode.SetComboItems(MEASURE_ID, this.measures );
            childNode.SetComboSelection(MEASURE_ID, 0);
        }

        /// <summary>
        /// metoda koja vrsi podesavanje comboBox-a koji se koristi za podesavanje uslova kod exceptiona
        /// </summary>
        /// <param name="childNode">noda nad kojih vrsimo podesavanje</param>
        private void FillConditionComboBox( ITreeNodeExt2 childNode)
        {
            // punjenje niza uslova
            string[] conditions = new string[] { 
                Resources.Strings.CONDITION_EQUAL, Resources.Strings.CONDITION_NOT_EQUAL, 
                Resources.Strings.CONDITION_LESS, Resources.Strings.CONDITION_GREATER, 
                Resources.Strings.CONDITION_LESS_EQUAL, Resources.Strings.CONDITION_GREATER_EQUAL,
                Resources.Strings.CONDITION_BETWEEN, Resources.Strings.CONDITION_NOT_BETWEEN
            };

            // The combo index is the position in this array. AddException(excRng) selects
            // (int)Condition - 1, so this order has to stay one below the ComparisonOperator
            // values; for example Between selects index 6 only if its enum value is 7.
            childNode.SetComboItems( CONDITION_ID, conditions );
            childNode.SetComboSelection(CONDITION_ID, 0);
        }

        /// <summary>
        /// metoda koja vrsi podersavanje comboBox-a za tip uslova kod exception-a
        /// </summary>
        /// <param name="childNode"></param>
        private void FillValueTypeComboBox( ITreeNodeExt2 childNode)
        {
            // punjenje niza tipova vrednosti
            string[] valueType = new string[2];
                    // Index 0 is absolute and index 1 is percent; AddException(excRng) selects
                    // (int)ValueType directly, so this order follows that enum's values.
                    valueType[0] =Resources.Strings.VALUE_TYPE_ABSOLUTE;
                    valueType[1] = Resources.Strings.VALUE_TYPE_PERCENT;
           

            childNode.SetComboItems( VALUE_TYPE_ID, valueType );
            childNode.SetComboSelection(VALUE_TYPE_ID, 0);
        }

        /// <summary>
        /// dodavanje exceptiona u listu i njegovo podesavanje sa strane analize
        /// </summary>
        /// <param name="excRng">exception range koji se dodaje</param>
        public void AddException(ExceptionRange excRng)
        {
            // Builds a row for an existing rule and loads every cell and colour from excRng.
            ITreeNodeExt2 childNode = AddNode();

            // u slucaju da je nas uslov between ili not between onda moramo drugacije da priakzemo 
            bool bw;
            // Between and NotBetween need both bounds. bw decides whether the upper bound becomes
            // numeric and whether the preview shows the end colours.
            if(excRng.Condition == ComparisonOperator.Between ||
               excRng.Condition == ComparisonOperator.NotBetween)
               bw = true;
            else
               bw = false;

            // These fill steps run outside the try block, so an exception from them (for example
            // when CubeMeasures is unset) reaches the caller instead of the message box below.
            FillMeasuresComboBox(childNode);
            FillConditionComboBox(childNode);
            FillValueTypeComboBox(childNode);
            FillPreview(childNode, bw);
            try 
            {
                // The rule object is kept on the row; this file does not read it back.
                childNode.UserData = excRng;

                #region selekcija odgovarajuceg izracunljivog polja
                // Matches the rule's Measure against both the caption and the unique name. There
                // is no break, so the last matching index is the one left selected; with no match,
                // index 0 (the current measure) is selected.
                bool memberFind = false;
                for (int i = 0; i < measuresUnique.Length; i++)
                {
                    if (measures[i] == excRng.Measure || measuresUnique[i] == excRng.Measure)
                    {
                        childNode.SetComboSelection(MEASURE_ID, i);
                        memberFind = true;
                    }             
                }
                // ukoliko nismo pronasli bilo kakvo odgovarajuce polje oznacava se prvo
                if(!memberFind)
                {
                     childNode.SetComboSelection(MEASURE_ID, 0);
                }
                #endregion

                #region selekcija odgovarajuceg uslova
                // -1 zato sto je operator za razlicito 1 iako kod comboBox-a je type comboNum 
                childNode.SetComboSelection(CONDITION_ID, (int)(excRng.Condition - 1));
                #endregion

                #region selekcija odgovarajuceg tipa uslova
                // Picks absolute or percent by the enum's integer value.
                childNode.SetComboSelection(VALUE_TYPE_ID, (int)excRng.ValueType);
                #endregion

                #region donja granica
                // Writes the lower bound with ToString in the current culture, which the
                // validator's double.Parse accepts again.
                childNode.SetColumnText(LOWER_BOUND_ID, excRng.LBound.ToString());
                #endregion

                #region setovanje vrednosti gornje granice
                // Single-bound conditions get a plain-text NO_VALUE upper bound, the same state
                // the edit handler produces when the condition changes.
                if(bw)
                {
                    childNode.SetColumnType(UPPER_BOUND_ID, ColumnType.NumericUpDown);
                    childNode.SetColumnText(UPPER_BOUND_ID, excRng.UBound.ToString());
                }
                else
                {
                    childNode.SetColumnType(UPPER_BOUND_ID, ColumnType.Text);
                    childNode.SetColumnText(UPPER_BOUND_ID, Resources.Strings.NO_VALUE);
                }
                #endregion

                #region setovanje boje i pozadine
                // Fetches the row's preview control so the rule's colours can replace the defaults
                // set in FillPreview.
                Control subControl = null;                                                         // kontrola za preview boja

                bool dummy;
                childNode.GetCustomSubControl( PREVIEW_ID, out subControl, out dummy);

                // prvo podesavam color background-a
                if (excRng.BColorBegin != null)
                {
                    Color bckCol = new Color();
                    bckCol = System.Drawing.Color.FromArgb(excRng.BColorBegin.Red, excRng.BColorBegin.Green, excRng.BColorBegin.Blue);
                    (subControl as SubComboBox).BeginColor = bckCol;
                }
                else
                {
                    Color defaultCl = new Color();
                    defaultCl = System.Drawing.Color.FromArgb(100, 100, 100);
                    (subControl as SubComboBox).BeginColor = defaultCl;
                }

                if (excRng.BColorEnd != null)
                {
                    Color bckCol = new Color();
                    bckCol = System.Drawing.Color.FromArgb(excRng.BColorEnd.Red, excRng.BColorEnd.Green, excRng.BColorEnd.Blue);
                    (subControl as SubComboBox).EndColor = bckCol;
                }
                else
                {
                    Color defaultCl = new Color();
                    defaultCl = System.Drawing.Color.FromArgb(200, 100, 50);
                    (subControl as SubComboBox).EndColor = defaultCl;
                }

                if (excRng.FColorBegin != null)
                {
                    Color frgrCol = new Color();
                    frgrCol = System.Drawing.Color.FromArgb(excRng.FColorBegin.Red, excRng.FColorBegin.Green, excRng.FColorBegin.Blue);
                    (subControl as SubComboBox).BeginColorText = frgrCol;
                }
                else
                {
                    Color defaultCl = new Color();
                    defaultCl = System.Drawing.Color.FromArgb(200, 100, 50);
                    (subControl as SubComboBox).BeginColorText = defaultCl;
                }

                if (excRng.FColorEnd != null)
                {
                    Color frgrCol = new Color();
                    frgrCol = System.Drawing.Color.FromArgb(excRng.FColorEnd.Red, excRng.FColorEnd.Green, excRng.FColorEnd.Blue);
                    (subControl as SubComboBox).EndColorText = frgrCol;
                }
                else
                {
                    Color defaultCl = new Color();
                    defaultCl = System.Drawing.Color.FromArgb(100, 100, 100);
                    (subControl as SubComboBox).EndColorText = defaultCl;
                }
                #endregion
            }
            catch (Exception ex)
            {

                // Any failure after the row was created is shown to the user; the row stays in the
                // list with whatever values were already set.
                MessageBox.Show(ex.Message); 
            }
            // crta se userControl
            listViewTree.Invalidate(true);
        }

        /// <summary>
        /// metoda koja vrsi brisanje pravila liste 
        /// </summary>
        public bool RemoveException()
        {
            // Deletes every selected row, not just the first, and reports failure only through the
            // return value.
            bool result = true;
            try
            {
                ITreeNodeCollection selection = listDocTree.GetSelection();
                selection.DeleteAll(true);
                listViewTree.Invalidate();

                // Reports the new selection and the reduced row count to the client.
                SelectionChangedInternal();
            }
            catch (Exception ex)
            {
                result = false;
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n" + ex.InnerException.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// brisanje svih elemenata iz tree-a
        /// </summary>
        public void clearList()
        {
            // Each pass fetches the nodes from 0 through Count and deletes them. The loop re-reads
            // Count, so it stops once the document reports no rows.
            for (int i = 0; i < this.Count; i++)
            {
                ITreeNodeCollection selection = this.listDocTree.GetNodes(0, this.Count);
                selection.DeleteAll(true);
            }
            listViewTree.Invalidate();
        }
       
        /// <summary>
        /// handler izmene noda; u odnosu na izabrani uslov podesava kolonu gornje granice,
        /// osvezava tekst selektovanog reda i obavestava korisnika kontrole o promeni
        /// </summary>
        /// <param name="sender">objekat koji je izvrsio poziv</param>
        /// <param name="e">parametri logicki iz QuaneRaControl biblioteke</param>
        private void listViewEdit_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
        {
            // Without an OnExceptionEdited subscriber the whole handler is skipped, including the
            // switching of the upper-bound column when the condition changes.
            if (OnExceptionEdited != null)
            {
                // Column 2 is the condition column. The Condition getter reads the selected row,
                // not e.Node, so the two are expected to be the same row.
                ITreeNodeExt2 node = (ITreeNodeExt2)e.Node;

                // odredjujemo da li nam je kurent kolona uslov i onda u odnosu na izabrani uslov podesavamo da li ce se prikazati 1 ili 2 granice
                if (e.CurrentColumnID == 2)
                {
                    // slucaj kada je uslov not between ili between u tom prikazu nam se prikazuju dva unosa 
                    if (Condition == Resources.Strings.CONDITION_NOT_BETWEEN || Condition == Resources.Strings.CONDITION_BETWEEN)
                    {
                        // The type is switched only when it differs, so re-selecting Between does
                        // not reset a typed upper bound back to "0".
                        if (node.GetColumnType(UPPER_BOUND_ID) != ColumnType.NumericUpDown)
                        {
                            // prvo menjamo tip u nuber
                            node.SetColumnType(UPPER_BOUND_ID, ColumnType.NumericUpDown);

                            // kada se promeni celija postavljamo vrednost na nulu da bi format bio ok
                            node.SetColumnText(UPPER_BOUND_ID, "0");

                            // u uslovu za not between kao i between prikazuje se i krajnja granica na subControli
                            Control subControl = null;
                            bool dummy;
                            // Showing the end colours in the preview goes together with the
                            // numeric upper bound, as in AddException(excRng).
                            node.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                            (subControl as SubComboBox).ShowEndBound = true;
                        }
                    }
                    else
                    {
                        // Returning to a single-bound condition clears the upper bound to NO_VALUE
                        // and hides the end colours.
                        if (node.GetColumnType(UPPER_BOUND_ID) != ColumnType.Text)
                        {
                            node.SetColumnType(UPPER_BOUND_ID, ColumnType.Text);
                            node.SetColumnText(UPPER_BOUND_ID, Resources.Strings.NO_VALUE);

                            Control subControl = null;
                            bool dummy;
                            node.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                            (subControl as SubComboBox).ShowEndBound = false;
                        }
                    }
                }

                // osvezavanje teksta selektovanog reda
                ITreeNodeCollection node1 = this.listDocTree.GetSelection();
                // Rewrites all cell texts of the first selected row from the getters, putting
                // SAMPLE_TEXT into the preview cell.
                ITreeNodeExt2 selectedNode = node1[0] as ITreeNodeExt2;

                string[] s = new string[NUMBER_OF_COLUMNS];
                s[0] = Measure;                                                                      // id mere
                s[1] = Condition;                                                                    // condition
                s[2] = ValueType;                                                                    // value type
                s[3] = LowerBound;                                                                   // lower bound
                s[4] = UpperBound;                                                                   // upper bound
                s[5] = Resources.Strings.SAMPLE_TEXT;                                                // preview tip       
                selectedNode.SetColumnsText(s);

                // The handler is detached while clients run, so that node edits they make do not
                // re-enter it. Removing a newly created delegate works because delegates compare
                // equal by target and method.
                listViewTree.NodeEdited -= new EventHandler<ListControlTreeEventArgs>(listViewEdit_ButtonSubControlClick );
                OnExceptionEdited();
                listViewTree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(listViewEdit_ButtonSubControlClick);
            }
        }

        /// <summary>
        /// metoda koja se poziva kada pravila selektujemo koristi se za obavestavanje korisnika o ovom dogadjaju
        /// </summary>
        /// <param name="sender">objekat koji je izvrsio poziv</param>
        /// <param name="e">parametri logicki iz QuaneRaControl biblioteke</param>
        private void listViewEdit_SelectionChanged(object sender, ListControlEventArgs e)
        {
            // Grid selection changes go through the same path that AddException and
            // RemoveException use.
            SelectionChangedInternal();
        }

        public void SelectionChangedInternal()
        {
            // Does nothing without a subscriber. The row is -1 when nothing is selected; the
            // selected column is fetched but not passed on.
            if (OnExceptionSelected != null)
            {
                int row = -1;
                int column = -1;
                GetSelection(out row, out column);
                int count = this.Count;
                ExceptionSelectedEventArgs excEventArgs = new ExceptionSelectedEventArgs(row, count);
                OnExceptionSelected(excEventArgs);

            }

        }

        /// <summary>
        /// metoda koja obavestava korisnika kontrole da se upravo menja selekcija
        /// </summary>
        /// <param name="sender">objekat koji je izvrsio poziv</param>
        /// <param name="e">parametri logicki iz QuaneRaControl biblioteke</param>
        private void listViewEdit_SelectionChanging(object sender, ListControlCancelEventArgs e)
        {
            // The cancel arguments are not touched, so a subscriber cannot stop the selection
            // change through this event.
            if (OnExceptionSelecting != null )
            {
                OnExceptionSelecting();
              
            }
        }

        /// <summary>
        /// metoda koja vraca trenutno selektovane redove i kolone u okviru myListViewTree-a
        /// </summary>
        /// <param name="row">selektovan red</param>
        /// <param name="column">selektovana kolona</param>
        public void GetSelection(out int row, out int column)
        {
            // Reports the first selected node's index and its first selected column, or -1 for
            // both when the selection is empty.
            ITreeNodeCollection selection = listDocTree.GetSelection();
            if (selection.Count > 0)
            {
                ITreeNodeExt2 node = selection[0] as ITreeNodeExt2;
                row = node.Index;
                column = node.SelectedColumns[0];
            }
            else
            {
                row = -1;
                column = -1;
            }
        }

        /// <summary>
        /// metoda koja vrsi podesavanje selekcije u okviru myListViewTree-a
        /// </summary>
        /// <param name="row">selektovanu red</param>
        /// <param name="column">selektovana kolona</param>
        public void SetSelection(int row, int column)
        {
            // Row or column values at or above the counts are ignored without error; a valid
            // request selects the root's row-th child by its ID.
            if (row < listDocTree.Count && column < listDocTree.ColumnCount)
            {
                listDocTree.SelectNode(listDocTree.RootNode[row].ID, true, column);
            }
        }

        /// <summary>
        /// Maps the selected row's displayed caption back to its unique name through the parallel
        /// arrays; the first caption that matches wins. For example, a caption found at index 2
        /// returns measuresUnique[2]. With no match it returns the current-measure string, and any
        /// exception yields null.
        /// </summary>
        public string MeasureUnique
        {
            get
            {
                string result = null;
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    result = selectedNode.GetColumnText(MEASURE_ID);
                    for (int i = 0; i < measuresUnique.Length; ++i)
                    {
                        if (measures[i] == result)
                        {
                            return measuresUnique[i];
                        }
                    }

                    return Resources.Strings.CURRENT_MEASURE_STRING;
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the selected row's measure caption as displayed, or null if reading the selected
        /// row throws.
        /// </summary>
        public string Measure
        {
            get
            {
                string result = null;
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    result = selectedNode.GetColumnText(MEASURE_ID);
                   
 
                    return result;
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }
    
        /// <summary>
        /// Converts the selected row's begin text colour into the view-model Color, keeping only R,
        /// G and B; the alpha channel is dropped.
        /// </summary>
        public EltaNor.ViewExecutor.ViewObjectModel.Color BegForClr
        {
            get
            {
                Control subControl = null;
                bool dummy;

                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                    System.Drawing.Color val = (subControl as SubComboBox).BeginColorText;

                    return new EltaNor.ViewExecutor.ViewObjectModel.Color() { Red=val.R,Green =val.G,Blue = val.B};
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Same conversion as BegForClr, applied to the end text colour.
        /// </summary>
        public EltaNor.ViewExecutor.ViewObjectModel.Color EndForClr
        {
            get
            {
                Control subControl = null;
                bool dummy;

                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                    System.Drawing.Color val = (subControl as SubComboBox).EndColorText;

                    return new EltaNor.ViewExecutor.ViewObjectModel.Color() { Red = val.R, Green = val.G, Blue = val.B };
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Same conversion as BegForClr, applied to the begin background colour.
        /// </summary>
        public EltaNor.ViewExecutor.ViewObjectModel.Color BegBgrClr
        {
            get
            {
                Control subControl = null;
                bool dummy;

                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                    System.Drawing.Color val = (subControl as SubComboBox).BeginColor;

                    return new EltaNor.ViewExecutor.ViewObjectModel.Color() { Red = val.R, Green = val.G, Blue = val.B };
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }
  
        /// <summary>
        /// Same conversion as BegForClr, applied to the end background colour.
        /// </summary>
        public EltaNor.ViewExecutor.ViewObjectModel.Color EndBgrClr
        {
            get
            {
                Control subControl = null;
                bool dummy;

                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
                    System.Drawing.Color val = (subControl as SubComboBox).EndColor;

                    return new EltaNor.ViewExecutor.ViewObjectModel.Color() { Red = val.R, Green = val.G, Blue = val.B };
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Displayed condition text of the selected row; the edit handler compares it with the
        /// Between and NotBetween resource strings.
        /// </summary>
        public string Condition
        {
            get
            {
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    return selectedNode.GetColumnText(CONDITION_ID);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }
        
        /// <summary>
        /// Displayed value-type text of the selected row, or null on failure.
        /// </summary>
        public string ValueType
        {
            get
            {
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    return selectedNode.GetColumnText(VALUE_TYPE_ID);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }
 
        /// <summary>
        /// Current lower-bound text of the selected row; the validator also uses it to restore the
        /// previous value after a bad entry.
        /// </summary>
        public string LowerBound
        {
            get
            {
                
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    return selectedNode.GetColumnText(LOWER_BOUND_ID);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Upper-bound text of the selected row, which is the NO_VALUE string when the condition
        /// has a single bound.
        /// </summary>
        public string UpperBound
        {
            get
            {
               
                try
                {
                    ITreeNodeCollection selection = this.listDocTree.GetSelection();
                    ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

                    return selectedNode.GetColumnText(UPPER_BOUND_ID);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        msg += "\n" + ex.InnerException.Message;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Has to be set before rows are added, because each row rebuilds the measure lists from
        /// index 0 of this collection.
        /// </summary>
        public IDimensions CubeMeasures
        {
            get { return cubeMeasures; }
            set { cubeMeasures = value; }
        }

        /// <summary>
        /// Number of rows in the document; it is reported to clients in ExceptionSelectedEventArgs.
        /// </summary>
        public int Count
        {
            get { return listDocTree.Count; }
        }

        /// <summary>
        /// Index of the first selected row, or -1 when nothing is selected.
        /// </summary>
        public int Index
        {
            get 
            {
                ITreeNodeCollection selection = listDocTree.GetSelection();
                if (selection.Count > 0)
                {
                    return selection[0].Index;
                }
                else
                {
                    return -1;
                }
            }
        }

        #region callBack

        /// <summary>
        /// Sets the begin background colour of the first selected row. There is no exception
        /// handling here, unlike the getters, so a failure reaching the row or its preview reaches
        /// the caller.
        /// </summary>
        public void setBBColor(System.Drawing.Color clr)
        {
            bool dummy;

            ITreeNodeCollection selection = this.listDocTree.GetSelection();
            ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

            Control subControl = null;
            selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
            (subControl as SubComboBox).BeginColor = clr;
        }

        /// <summary>
        /// Sets the begin text colour of the first selected row, with the same lack of exception
        /// handling as setBBColor.
        /// </summary>
        public void setBFColor(System.Drawing.Color clr)
        {
            bool dummy;

            ITreeNodeCollection selection = this.listDocTree.GetSelection();
            ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

            Control subControl = null;
            selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
            (subControl as SubComboBox).BeginColorText = clr;
        }

        /// <summary>
        /// Sets the end background colour of the first selected row.
        /// </summary>
        public void setEBColor(System.Drawing.Color clr)
        {
            bool dummy;

            ITreeNodeCollection selection = this.listDocTree.GetSelection();
            ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

            Control subControl = null;
            selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
            (subControl as SubComboBox).EndColor = clr;
        }

        /// <summary>
        /// Sets the end text colour of the first selected row.
        /// </summary>
        public void setEFColor(System.Drawing.Color clr)
        {
            bool dummy;

            ITreeNodeCollection selection = this.listDocTree.GetSelection();
            ITreeNodeExt2 selectedNode = selection[0] as ITreeNodeExt2;

            Control subControl = null;
            selectedNode.GetCustomSubControl(PREVIEW_ID, out subControl, out dummy);
            (subControl as SubComboBox).EndColorText = clr;
        }

        #endregion

        #region listViewTree

        private void listViewTree_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Passes a preview colour change on as OnExceptionEdited; unlike the edit handler, it does
        /// not rewrite the row texts.
        /// </summary>
        void gradCombo_OnColorChanged()
        {
            if (OnExceptionEdited != null)
            {
                OnExceptionEdited();
            }
        }

        /// <summary>
        /// The setter only replaces the field. The document and the event handlers attached in the
        /// constructor stay on the previous grid.
        /// </summary>
        public ListViewTree ListViewTree
        {
            get
            {
                return listViewTree;
            }
            set
            {
                listViewTree = value;
            }
        }

        #endregion
    }

}
