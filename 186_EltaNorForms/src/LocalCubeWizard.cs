/*
 * Builds a CREATE GLOBAL CUBE statement for a local cube file from an OLAP database alias and one
 * of its cubes, runs it on the server, and can hand the new file to the owner for registration as
 * an alias. Picking a database logs in and lists its cubes. Picking a cube fills a flat measures
 * list and a lazily expanded dimension tree (dimension, hierarchy, level, member). Each change to
 * a choice, a check mark or the file path reruns a chain of validations that also regenerates the
 * MDX text. Before the statement is written, the nested item classes group the checked tree nodes
 * by dimension and hierarchy. Saving executes whatever text the MDX box holds, and the window size
 * and last save folder are kept in a per-user registry key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;

using AlnoLix.ObjectModel;
using QuateTo.Controls;
using QuateTo.Tools;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.Controls;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.DatabaseInterfaces;

using Microsoft.Win32;

using ICube = Torvodex.Olap.ObjectModel.ICube;
using IDimension = Torvodex.Olap.ObjectModel.IDimension;
using IHierarchy = Torvodex.Olap.ObjectModel.IHierarchy;
using ILevel = Torvodex.Olap.ObjectModel.ILevel;
using ICubes = Torvodex.Olap.ObjectModel.ICubes;
using IDimensions = Torvodex.Olap.ObjectModel.IDimensions;
using HierarchyType = Torvodex.Olap.ObjectModel.HierarchyType;

namespace EltaNor.Forms
{
	/// <summary>
	/// Summary description for LocalCubeWizard.
	/// </summary>
	public class LocalCubeWizard : Form
	{
		#region Events / delegates

		/// <summary>
		/// Register alias handler raises
		/// </summary>
		public event RegisterAliasEventHandler RegisterAlias;

		/// <summary>
		/// Raised only after a successful save with the register box checked. Handlers read
		/// AliasName, AliasDescription, Driver and Path, which the save handler assigns just before
		/// this call.
		/// </summary>
		private void FireRegisterAlias(){
			if (RegisterAlias != null){
				RegisterAlias(this, new EventArgs());
			}
		}

		#endregion

		#region UI Items

		private System.ComponentModel.IContainer components = null;
		private Label _lblDatabase;
		private Label _lblCube;
		private ListViewBase _lvMeasures;
		private Label _lblMeasures;
		private ListDocBase _listDocMeasures;
		private Label _lblDimensions;
		private Button _btnFilepath;
		private TextBox _tbFilepath;
		private Label _lblFilePath;
		private Label _lblDivider1;
		private Button _btnSave;
		private Button _btnClose;
		private TextBox _tbMdx;
		private Label _lblMdx;
		private ComboBox _cmbCube;
		private ComboBox _cmbDatabase;
		private Button _btnHelp;
		private OpenFileDialog _dlgFileName;
		private ListViewBase _lvDimensions;
		private ListDocBase _listDocDimensions;
		private CheckBox _chbRegister;
		private TextBox _tbAliasName;

		#endregion

		#region Setter / Getter

		/// <summary>
		/// DatabaseAlias for created local cube
		/// </summary>
		public IDatabaseAlias CurrentDb {
			get;
			private set;
		}

		/// <summary>
		/// Local cube
		/// </summary>
		public ICube CurrentCube {
			get;
			private set;
		}

		/// <summary>
		/// Стринг, содержащий последний путь с файл диалога
		/// </summary>
		private string LastFileDlgPath {
			get;
			set;
		}

		/// <summary>
		/// Содержит команду для того, чтобы создать локальный куб
		/// </summary>
		private StringBuilder Mdx {
			// Reused for every composition: ComposeMdx clears it first and copies the result into
			// the MDX text box. The save handler executes that text box, not this builder.
			get;
			set;
		}

		/// <summary>
		/// Gets name for new database alias
		/// </summary>
		public string AliasName {
			// This and the next three properties are set only by the save handler, right before
			// RegisterAlias is raised; until then they hold null or zero.
			get;
			private set;
		}

		/// <summary>
		/// Gets description for new database alias
		/// </summary>
		public string AliasDescription {
			get;
			private set;
		}

		/// <summary>
		/// Gets local cube path
		/// </summary>
		public string Path {
			get;
			private set;
		}

		/// <summary>
		/// Gets db driver
		/// </summary>
		public int Driver {
			get;
			private set;
		}

		#endregion

		#region Imagemanager indexes

		/// <summary>
		/// Each icon list holds the same image index four times, so a node shows one icon whichever
		/// entry of the list the tree control uses. The lists are filled in InitializeDocsAndViews
		/// and passed to AddChild for the matching node kind.
		/// </summary>
		private int[] _dimensionIconList;

		private int[] _measureIconList;

		private int[] _levelOneIconList;

		private int[] _levelTwoIconList;

		private int[] _levelThreeIconList;

		private int[] _levelFourIconList;

		private int[] _levelFiveIconList;

		private int[] _levelSixIconList;

		private int[] _levelAllIconList;

		private int[] _hierarchyIconList;

		private int[] _memberIconList;

		#endregion

		/// <summary>
		/// Value names under the wizard's registry key, for the window size and the folder of the
		/// last chosen cube file.
		/// </summary>
		private const string FormWidth = "FormWidth";

		private const string FormHeight = "FormHeight";
		private const string LastSavePath = "LastSavePath";
		/// <summary>
		/// Used for the file dialog filter, for the default file name built from the cube name, and
		/// for the case-sensitive extension test before a typed path is reused.
		/// </summary>
		private const string CubeExtension = ".cub";

		/// <summary>
		/// One provider marks the database and cube combos, both trees, the file button and the
		/// alias box. Each check clears its own control's mark before it may set a new one.
		/// </summary>
		private ErrorProvider _ep;
		
		/// <summary>
		/// Key for UI settings
		/// </summary>
		private RegistryKey _wizardUIKey;

		/// <summary>
		/// True only if current state of check box 
		/// has changed in the click event
		/// </summary>
		private bool _checkStateChanged;

		/// <summary>
		/// Application connection
		/// </summary>
		private IApplicationConnection _appConnection;

		/// <summary>
		/// Application context
		/// </summary>
		private IApplicationContext _appContext;

		/// <summary>
		/// Holds database aliases for iterating through them
		/// </summary>
		private ArrayList _databaseList;

		/// <summary>
		/// Holds cubes for iterating through them
		/// </summary>
		private ArrayList _cubeList;

		/// <summary>
		/// Примитивный конструктор формы
		/// </summary>
		public LocalCubeWizard(IApplicationConnection connection) 
			: this(connection, null) {
		}

		/// <summary>
		/// Основной конструктор формы
		/// </summary>
		public LocalCubeWizard(IApplicationConnection connection, ICube cube) {
            // With no connection the constructor returns before InitializeComponent, so the form
            // has no child controls and none of the wizard state is set up.
            if (connection == null) {
                return;
            }
            
            // A preselected cube supplies its parent alias, so the form opens with that database
            // logged in and its cubes listed.
            IDatabaseAlias curDb = null;
			if (cube != null) {
				curDb = cube.Parent;
			}

			_appConnection = connection;
			_appContext = connection.Parent;
			_ep = new ErrorProvider();

			InitializeComponent();
			// Both start as null so that DbSelected and CubeSelected, which skip work when the
			// same object is already current, always load on the first selection.
			CurrentDb = null;
			CurrentCube = null;

			Initialize(connection, curDb, cube);
		}
		
		/// <summary>
		/// Инициализация формы
		/// </summary>
		private void Initialize(IApplicationConnection connection, IDatabaseAlias db, ICube cube) {
			// Создание ключа в реестре
			StringBuilder sb = new StringBuilder(_appContext.ApplicationInfo.RegistryRoot + _appContext.ApplicationInfo.ShortVersion);
			// The key path is the application's registry root and short version plus this fixed
			// suffix. CreateSubKey opens the key under the current user if it exists and creates
			// it otherwise.
			sb.Append("\\axlc\\General\\LCWizardUI");

			_wizardUIKey = Registry.CurrentUser.CreateSubKey(sb.ToString());

			// Загружаем настройки
			LoadSettings();
			
            // LoadSettings needs the file dialog that InitializeComponent created, and the tree
            // documents must be configured before anything fills them.
            InitializeDocsAndViews();

			// Created before FillDbList and DbSelected because both end in CheckErrorProvider,
			// which may call ComposeMdx and write into this builder.
			Mdx = new StringBuilder();
			
			// создание локального куба идет в основном из OLAP окружения
			if (_appContext.ApplicationInfo.Type == ApplicationType.OLAP) {
				this.Text = Resources.Strings.UILocCubeWiz_OP_Caption;
			}

			// These assignments replace the designer defaults of the file dialog with localized
			// text; the filter is formatted with the .cub extension.
			_dlgFileName.FileName = Resources.Strings.UILocCubeWiz_FileDlg_DefaultFileName;
			_dlgFileName.Filter = string.Format(Resources.Strings.UILocCubeWiz_FileDlg_Filter, CubeExtension);
			_dlgFileName.Title = Resources.Strings.UILocCubeWiz_FileDlg_Caption;

			// Загрузка списка баз для комбо бокса
			_tbAliasName.Text = Resources.Strings.Text_DatabaseAlias_NewName;
			// Editing the alias name stays off until the register box is checked;
			// ChbRegister_OnCheckStateChanged switches it.
			_tbAliasName.Enabled = false;

			FillDbList(connection);

			if (db != null) {
				// Setting SelectedItem from code doesn't raise SelectionChangeCommitted, so
				// DbSelected is called here to log in and load cubes.
				SelectDb(db);
				DbSelected(db);
				if (cube != null) {
					SelectCube(cube);
				}
			}

			// A final pass sets error marks for whatever is still missing, for example the cube
			// when only a database was preselected.
			CheckErrorProvider();
		}

        /// <summary>
        /// Configures both tree controls and their documents in code. Measures form a flat
        /// checkable list and dimensions a checkable tree with lines. Only the dimension view
        /// handles BranchOpening, which is where its children get loaded.
        /// </summary>
        private void InitializeDocsAndViews() {
            // start: _lvMeasures
            _lvMeasures.AllowDrop = false;
            _lvMeasures.Appearance = XPStyle.Vista;
            _lvMeasures.Caption = false;
            _lvMeasures.CheckBoxes = true;
            _lvMeasures.IconImageList = ImageManager.Singleton.ImageList;
            _lvMeasures.InitialIndent = 0;
            _lvMeasures.Indent = 15;
            _lvMeasures.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            _lvMeasures.ShowNodeIcon = true;
            _lvMeasures.TreeLines = false;
            _lvMeasures.TreeLinesForRootItem = false;
            // Binds the view to its document: nodes are added to the document and the view
            // displays them.
            _lvMeasures.UsedDocument = _listDocMeasures;

            // Each check or uncheck of a measure reruns validation, which regenerates the MDX.
            _lvMeasures.NodeCheckStateChanged += LvMeasures_OnNodeCheckStateChanged;
            // end: _lvMeasures
            // start: _listDocMeasures
            _listDocMeasures.AllowNodeDraggingOut = false;
            // Checking a node leaves its children's check and enabled state alone. Each dimension,
            // hierarchy, level or member is therefore checked on its own, and
            // PrepareDimensionNodes sees just the nodes the user ticked.
            _listDocMeasures.AutoCheckChildren = false;
            _listDocMeasures.AutoDisableChildren = false;
            _listDocMeasures.ShowChildrensOfInvisibleNode = true;
            _listDocMeasures.SortingMode = QuaneRaControls.SortMode.ItemsChange;
            _listDocMeasures.SortingOrder = QuaneRaControls.SortOrder.Descending;
            // end: _listDocMeasures
            // start: _lvDimensions
            _lvDimensions.AllowDrop = false;
            _lvDimensions.Appearance = XPStyle.Vista;
            _lvDimensions.Caption = false;
            _lvDimensions.CheckBoxes = true;
            _lvDimensions.IconImageList = ImageManager.Singleton.ImageList;
            _lvDimensions.InitialIndent = 0;
            _lvDimensions.Indent = 15;
            _lvDimensions.RowLinesMode = RowLinesMode.ByDots;
            _lvDimensions.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            _lvDimensions.ShowNodeIcon = true;
            _lvDimensions.TreeLines = true;
            _lvDimensions.TreeLinesForRootItem = true;
            _lvDimensions.UsedDocument = _listDocDimensions;

            _lvDimensions.NodeCheckStateChanged += LvDimensions_OnNodeCheckStateChanged;
            // Children are loaded on demand through this handler, so a level's members are read
            // only when that level is opened.
            _lvDimensions.BranchOpening += LvDimensions_OnBranchOpenening;
            // end: _lvDimensions
            // start: _listDocDimensions
            _listDocDimensions.AllowNodeDraggingOut = false;
            _listDocDimensions.AutoCheckChildren = false;
            _listDocDimensions.AutoDisableChildren = false;
            _listDocDimensions.ShowChildrensOfInvisibleNode = true;
            _listDocDimensions.SortingMode = QuaneRaControls.SortMode.ItemsChange;
            _listDocDimensions.SortingOrder = QuaneRaControls.SortOrder.Descending;
            // end: _listDocDimensions

            if (_listDocMeasures.RootNode != null) {
                // The root of each document is a hidden container: not selectable, without a
                // usable checkbox, always open, and not marked as a parent, so the lazy loader
                // never treats it as a branch.
                _listDocMeasures.RootNode.IsSelectable = false;
                _listDocMeasures.RootNode.CheckBoxDisabled = true;
                _listDocMeasures.RootNode.Opened = true;
                _listDocMeasures.RootNode.IsParent = false;
            }

            if (_listDocDimensions.RootNode != null) {
                _listDocDimensions.RootNode.IsSelectable = false;
                _listDocDimensions.RootNode.CheckBoxDisabled = true;
                _listDocDimensions.RootNode.Opened = true;
                _listDocDimensions.RootNode.IsParent = false;
            }

            _dimensionIconList = new int[] {
				(int)Images.Dimension,
				(int)Images.Dimension,
				(int)Images.Dimension,
				(int)Images.Dimension
			  };

            _measureIconList = new int[] {
				(int)Images.Measure,
				(int)Images.Measure,
				(int)Images.Measure,
				(int)Images.Measure
			  };

            _levelOneIconList = new int[] {
				(int)Images.LevelOne,
				(int)Images.LevelOne,
				(int)Images.LevelOne,
				(int)Images.LevelOne
			};

            _levelTwoIconList = new int[] {
				(int)Images.LevelTwo,
				(int)Images.LevelTwo,
				(int)Images.LevelTwo,
				(int)Images.LevelTwo
			};

            _levelThreeIconList = new int[] {
				(int)Images.LevelThree,
				(int)Images.LevelThree,
				(int)Images.LevelThree,
				(int)Images.LevelThree
			};

            _levelFourIconList = new int[] {
				(int)Images.LevelFour,
				(int)Images.LevelFour,
				(int)Images.LevelFour,
				(int)Images.LevelFour
			};

            _levelFiveIconList = new int[] {
				(int)Images.LevelFive,
				(int)Images.LevelFive,
				(int)Images.LevelFive,
				(int)Images.LevelFive
			};

            _levelSixIconList = new int[] {
				(int)Images.LevelSix,
				(int)Images.LevelSix,
				(int)Images.LevelSix,
				(int)Images.LevelSix
			};

            _levelAllIconList = new int[] {
				(int)Images.LevelAll,
				(int)Images.LevelAll,
				(int)Images.LevelAll,
				(int)Images.LevelAll
			};

            _hierarchyIconList = new int[] {
				(int)Images.Hierarchy,
				(int)Images.Hierarchy,
				(int)Images.Hierarchy,
				(int)Images.Hierarchy
			};

            _memberIconList = new int[] {
				(int)Images.Member,
				(int)Images.Member,
				(int)Images.Member,
				(int)Images.Member
			};
        } // private void InitializeDocsAndViews
	
		#region UI Handlers

		/// <summary>
		/// Creates the local cube
		/// </summary>
		private void BtnSave_OnMouseClick(object sender, MouseEventArgs e) {
			// CheckErrorProvider(false) validates without regenerating, so edits typed into the
			// MDX box are kept and executed. If validation fails, the box is cleared instead.
			if (e.Button == MouseButtons.Left && 
				CheckErrorProvider(false)) {		

				Cursor cur = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				try {
                    // The alias's IDatabase service is cast to IOlapDatabase. A failed cast or a
                    // broken connection throws, and the catch below shows the exception as an
                    // information message.
                    IOlapDatabase server = (IOlapDatabase)CurrentDb.Service<IDatabase>();
                    // A false result means the statement was not executed; the messages collected
                    // on the application's message stack are shown.
                    if (!server.ExecuteQueryNoResult(_tbMdx.Text)) {
                        _appContext.Messages.ShowStack();
                    } else {
                        _appContext.Messages.Information(Resources.Strings.UILocCubeWiz_INFO_CreationSuccessed);

                        // This form only hands the values to RegisterAlias subscribers and does
                        // not create the alias. Path is the text box value at save time.
                        if (_chbRegister.CheckState == CheckState.Checked) {
                            AliasName = _tbAliasName.Text;
                            AliasDescription = Resources.Strings.UILocCubeWiz_AliasDescription;
                            Driver = 0; // Microsoft AS Provider
                            Path = _tbFilepath.Text;

                            FireRegisterAlias();
                        }
                    }
				} catch (Exception ex) {
					_appContext.Messages.Information(ex.Message);
				} finally {
					// The cursor is restored on every path, including a thrown exception.
					Cursor.Current = cur;
				}
			}
		}

		/// <summary>
		/// Контрол закрывается без сохранения!
		/// </summary>
		private void BtnClose_OnMouseClick(object sender, MouseEventArgs e) {
			// The designer also sets this button's DialogResult to OK, so the form closes on any
			// activation. MouseClick, and with it SaveSettings, runs only for a left mouse click.
			if (e.Button == MouseButtons.Left) {
				SaveSettings();
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Открытие справки
		/// </summary>
		private void BtnHelp_OnMouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_appContext.ApplicationHelp.Open(HelpIDs.LocalCubeDemo);
			}
		}

		/// <summary>
		/// On path button click
		/// </summary>
		private void BtnFilepath_OnMouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				DialogResult res = DialogResult.Cancel;
				try {
                    // The default name comes from the cube: a cube shown as Sales gives Sales.cub.
                    // A typed path ending exactly in .cub overrides it, while Sales.CUB does not,
                    // because the comparison is case-sensitive.
                    if (CurrentCube != null) {
                        _dlgFileName.FileName = CurrentCube.DisplayName + CubeExtension;
                    }

					if (!string.IsNullOrEmpty(_tbFilepath.Text) &&
						System.IO.Path.GetExtension(_tbFilepath.Text) == CubeExtension) {
						_dlgFileName.FileName = _tbFilepath.Text;
					}

					// The dialog is owned by the application's main window. It is an open-file
					// dialog with CheckFileExists off, so a file name that does not exist yet can
					// be chosen.
					res = _dlgFileName.ShowDialog(_appContext.MainWindow);
					
					// Any other answer, such as Cancel, leaves the path unchanged.
					switch (res) {
						case DialogResult.OK:
						case DialogResult.Retry:
						case DialogResult.Yes:
						case DialogResult.No:
							// Setting the text fires TbFilepath_OnTextChanged, which validates and
							// may rename the alias. The path is also remembered for SaveSettings.
							_tbFilepath.Text = _dlgFileName.FileName;
							LastFileDlgPath = _dlgFileName.FileName;
							break;
					}						
				} catch (Exception) {
					// Если что-то пошло не так - молчим
				} finally {
					// Runs even when the dialog threw, so the error marks and the MDX match the
					// current path.
					CheckErrorProvider();
				}
			}
		}

		/// <summary>
		/// Text changed
		/// </summary>
		private void TbFilepath_OnTextChanged(object sender, EventArgs e) {
			// Validation recomposes the MDX, so the STORAGE clause follows the path. The alias
			// name follows the file name only when everything passes: C:\cubes\Sales.cub gives
			// Sales. With registration checked and the alias box empty, the combined check fails,
			// so the alias is not refilled.
			if (CheckErrorProvider()) {
				_tbAliasName.Text = System.IO.Path.GetFileNameWithoutExtension(_tbFilepath.Text);
			}
		}
	
		/// <summary>
		/// On item click for cube combobox items
		/// </summary>
		private void CmbCube_OnSelectionChangeCommited(object sender, EventArgs e) {
			// Combo items carry only a unique name and a type, so the cube is looked up again in
			// CurrentDb on each selection.
			ComboBoxItem it = (sender as ComboBox).SelectedItem as ComboBoxItem;
			if (it != null && it.Type == ComboBoxItemType.Cube) {
				ICube cube = GetCubeFromUniqueName(it.UniqueName);
				if (cube != null) {
					CubeSelected(cube); 
				} else {
					// An unknown name clears both trees, but CurrentCube keeps its earlier value.
					CleanMeasuresAndDimensions();
				}
			} else {
				CleanMeasuresAndDimensions();
			}
		}
		
		/// <summary>
		/// On item click for database selection
		/// </summary>
		private void CmbDatabase_OnSelectionChangeCommited(object sender, EventArgs e) {
			ComboBoxItem it = (sender as ComboBox).SelectedItem as ComboBoxItem;
			if (it != null && it.Type == ComboBoxItemType.DbAlias) {
				IDatabaseAlias db = GetDbFromUniqueName(it.UniqueName);
				if (db != null) {
					DbSelected(db); 
				} else {
					// FillCubeList(null) empties the cube combo, resets CurrentCube and clears
					// both trees; CurrentDb keeps its earlier value.
					FillCubeList(null);
				}
			} else {
				FillCubeList(null);
			}
		}

		/// <summary>
		/// Measures items of comboboxs
		/// </summary>
		private void Cmb_MeasureItem(object sender, MeasureItemEventArgs e) {
			e.ItemHeight = 15;
			e.ItemWidth = 266;
		}

		/// <summary>
		/// Draws combo items
		/// </summary>
		private void Cmb_DrawItem(object sender, DrawItemEventArgs e) {
			// The index is negative when there is no item to draw, such as an empty selection.
			if (e.Index < 0) {
				return;
			}

			string text = string.Empty;
			// The empty icon is the default. It stays for connected database aliases and for any
			// other item type, while cubes get the cube icon and disconnected aliases a broken
			// one.
			Image im = ImageManager.Singleton.GetImage(Images.EmptyIcon);

			ComboBox cmb = sender as ComboBox;
			ComboBox.ObjectCollection objects = cmb.Items;

			if (objects.Count > 0) {
				ComboBoxItem it = objects[e.Index] as ComboBoxItem;
				if (it == null) {
					return;
				}

				switch (it.Type) {
					case ComboBoxItemType.Cube:
						im = ImageManager.Singleton.GetImage(Images.Cube);
						break;
					case ComboBoxItemType.DbAlias:
						// Each draw resolves the alias by name to read its Connected state, so the
						// icon changes after a login without the list being rebuilt.
						if (!GetDbFromUniqueName(it.UniqueName).Connected) {
							im = ImageManager.Singleton.GetImage(Images.CubeSmallBroken);
						}
						break;
				}

				text = it.UniqueName;
			}

			e.DrawBackground();

			// The icon takes a 16 by 16 square at x = 1. The text starts at x = 20 and is inset
			// one pixel at top and bottom: bounds 20 pixels high give a text box 18 high.
			Rectangle rText = new Rectangle(20, e.Bounds.Top + 1, e.Bounds.Width - 20, e.Bounds.Height - 2);
			Rectangle rIm = new Rectangle(1, e.Bounds.Top + 1, 16, 16);

			e.Graphics.DrawImage(im, rIm);

			Font font = new Font(Control.DefaultFont.FontFamily, 8.5f, FontStyle.Regular);
			// Selected or hot items use the highlight text colour so the text stays readable on
			// the highlight background that DrawBackground paints.
			Brush fBrush = ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight || (e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
			e.Graphics.DrawString(text, font, fBrush, rText);
		}

		#endregion

		#region listview handler

		/// <summary>
		/// Measures were checked or unchecked
		/// </summary>
		private void LvMeasures_OnNodeCheckStateChanged(object sender, ListControlEventArgs e) {
			CheckErrorProvider();
		}

		/// <summary>
		/// Dimesions were checked or unchecked
		/// </summary>
		private void LvDimensions_OnNodeCheckStateChanged(object sender, ListControlEventArgs e) {
			_checkStateChanged = true;
			CheckErrorProvider();
		}

		/// <summary>
		/// On dimensions tree openning
		/// </summary>
		private void LvDimensions_OnBranchOpenening(object sender, ListControlCancelEventArgs e) {
			// root node or any child have no children
			if (e.Node.Level == -1 || 
				e.Node.IsParent == false) {
				// Level -1 is the hidden root. Nodes added with IsParent false have nothing to
				// load: members, and hierarchies with no levels or of Time type.
				return;
			}

			// Children are loaded only while the node has none, so reopening a filled branch does
			// not read the server again.
			if (e.Node.ChildCount < 1) {
				FillTreeNode(e.Node, true);
			}
		}

        private void LvDimensions_OnNodeClicked(object sender, ListControlEventArgs e) {
            if (e.Node.Level == -1) {
                return;
            }

            if (_checkStateChanged) {
                _checkStateChanged = false;
                return;
            }
            
            e.Node.Opened = !e.Node.Opened;
        }

		#endregion

		/// <summary>
		/// On register changed
		/// </summary>
		private void ChbRegister_OnCheckStateChanged(object sender, EventArgs e) {
			// Toggling registration only revalidates, without recomposing the MDX. It enables the
			// alias box and marks it if it is empty.
			_tbAliasName.Enabled = _chbRegister.CheckState == CheckState.Checked;
			CheckErrorProvider(false);
		}

		/// <summary>
		/// On alias name changed
		/// </summary>
		private void TbAliasName_OnTextChanged(object sender, EventArgs e) {
			CheckAliasNameErrorProvider();
		}
	
		#region UI error providers

		/// <summary>
		/// The checks run in this order and stop at the first failure because of &amp;&amp;:
		/// database, cube, measures, dimensions, file path. Only when all pass is the MDX rebuilt
		/// (if composeMdx is true); otherwise the MDX box is emptied. The alias-name check runs
		/// only after those pass and affects the returned value, not the MDX.
		/// </summary>
		private bool CheckErrorProvider(bool composeMdx = true) {
			bool result = false;
			bool totalCheck = CheckDbErrorProvider() && 
				CheckCubeErrorProvider() &&
				CheckMeasureErrorProvider() &&
				CheckDimensionsErrorProvider() &&
				CheckFileErrorProvider();
	
			result = totalCheck;

			if (totalCheck) {
				if (composeMdx) {
					ComposeMdx();
				}
			} else {
				_tbMdx.Text = string.Empty;
			}

			return result && CheckAliasNameErrorProvider();
		}

		private bool CheckDbErrorProvider() {
			_ep.SetError(_cmbDatabase, string.Empty);

			// No items means FillDbList offered no OLAP alias with the MSOLAP90 driver or stopped
			// on an exception.
			if (_cmbDatabase.Items.Count < 1) {
				_ep.SetError(_cmbDatabase, Resources.Strings.UILocCubeWiz_EP_NoAlias);
				return false;
			}	

			// CurrentDb stays null until DbSelected runs. An alias that was chosen but failed to
			// log in falls through to the next test.
			if (string.IsNullOrEmpty(_cmbDatabase.Text) || CurrentDb == null) {
				_ep.SetError(_cmbDatabase, Resources.Strings.UILocCubeWiz_EP_ChooseDbAlias);
				return false;
			}

			if (CurrentDb != null && !CurrentDb.Connected) {
				_ep.SetError(_cmbDatabase, Resources.Strings.UILocCubeWiz_EP_DbAliasLoginFailed);
				return false;
			}

			return true;
		}

		private bool CheckCubeErrorProvider() {
            _ep.SetError(_cmbCube, string.Empty);

			// Only the combo text is tested, not CurrentCube.
			if (string.IsNullOrEmpty(_cmbCube.Text)) {
				_ep.SetError(_cmbCube, Resources.Strings.UILocCubeWiz_EP_ChooseCube);
				return false;
			}

			return true;
		}

		private bool CheckMeasureErrorProvider() {
            _ep.SetError(_lvMeasures, string.Empty);

            // GetNodes with a predicate collects the checked measure nodes, and at least one is
            // required.
            if (_listDocMeasures.GetNodes(delegate(ITreeNode x) { return x.CheckState == CheckboxState.Checked; }).Count < 1) {
                _ep.SetError(_lvMeasures, Resources.Strings.UILocCubeWiz_EP_SelectMeasure);
				return false;
			}

			return true;
		}

		private bool CheckDimensionsErrorProvider() {
            _ep.SetError(_lvDimensions, string.Empty);

            // Any checked node counts here, whether it is a dimension, hierarchy, level or member.
            if (_listDocDimensions.GetNodes(delegate(ITreeNode x) { return x.CheckState == CheckboxState.Checked; }).Count < 1) {
                _ep.SetError(_lvDimensions, Resources.Strings.UILocCubeWiz_EP_SelectDimension);
				return false;
			}

			return true;
		}

		private bool CheckFileErrorProvider() {
            _ep.SetError(_btnFilepath, string.Empty);

			if (string.IsNullOrEmpty(_tbFilepath.Text)) {
                _ep.SetError(_btnFilepath, Resources.Strings.UILocCubeWiz_EP_FileNameNonEmpty);
				return false;
			}

            try {
                // The file-name part is tested against invalid file-name characters and the whole
                // text against invalid path characters, so C:\cubes\a?b.cub fails on '?'. Neither
                // the existence of the folder nor the extension is checked.
                string fName = System.IO.Path.GetFileName(_tbFilepath.Text);

                foreach (char ch in System.IO.Path.GetInvalidFileNameChars()) {
                    if (fName.Contains(ch)) {
                        _ep.SetError(_btnFilepath, Resources.Strings.UILocCubeWiz_EP_FileNameInvalidChars);
				        return false;
                    }
                }

                foreach (char ch in System.IO.Path.GetInvalidPathChars()) {
                    if (_tbFilepath.Text.Contains(ch)) {
                        _ep.SetError(_btnFilepath, Resources.Strings.UILocCubeWiz_EP_FileNameInvalidChars);
				        return false;
                    }
                }

            } catch (Exception exc) {
                // Path methods can throw on malformed input. The exception is shown and the path
                // counts as invalid.
                _appContext.Messages.Error(exc);
                return false;
            }

            return true;
		}
		
		private bool CheckAliasNameErrorProvider() {
			_ep.SetError(_tbAliasName, string.Empty);
			// An empty alias name is an error only while registration is requested.
			if (_chbRegister.CheckState == CheckState.Checked && 
				string.IsNullOrEmpty(_tbAliasName.Text)) {
				_ep.SetError(_tbAliasName, Resources.Strings.UILocCubeWiz_EP_AliasNameNonEmpty);
				return false;
			}
			return  true;
		}
		#endregion

		#region Загрузка списка баз данных
		/// <summary> 
		/// Загрузка списка баз данных
		/// </summary>
		private void FillDbList(IApplicationConnection connection) {
			try {
				// The list is rebuilt from scratch and filled by one AddRange after the loop, so
				// an exception while enumerating leaves the combo empty.
				_cmbDatabase.SuspendLayout();
				_cmbDatabase.BeginUpdate();
			
				_cmbDatabase.Items.Clear();
				_databaseList = new ArrayList();

				// Сортирует подключения и добавляет их в список
				foreach (IDatabaseAlias db in connection.OlapSubSystem.DatabaseAliases.OrderBy(x => x.UniqueName)) {
					// Aliases arrive sorted by unique name, and only OLAP aliases using the
					// MSOLAP90 driver are offered.
					if (db.Type == DatabaseAliasType.OLAP && 
						db.Driver == ProviderDriver.MSOLAP90) {

						// Only the name is stored; GetDbFromUniqueName turns it back into the
						// alias.
						_databaseList.Add(new ComboBoxItem(db.UniqueName, ComboBoxItemType.DbAlias));
					}
				}

				_cmbDatabase.Items.AddRange(_databaseList.ToArray());
			} catch (Exception) {
				// ignored
			} finally {
				_cmbDatabase.EndUpdate();
				_cmbDatabase.ResumeLayout();
			}	
		}

		/// <summary>
		/// Класс для вставки в комбо бокс баз данных
		/// </summary>
		internal class ComboBoxItem {

            #region Items (properties) 

			#region UniqueName (property)

			/// <summary>
			/// Together with Type, this lets the combos hold names instead of live alias or cube
			/// objects. Handlers and Cmb_DrawItem resolve the name through GetDbFromUniqueName or
			/// GetCubeFromUniqueName.
			/// </summary>
			public string UniqueName {
				get;
				private set;
			}

			#endregion // UniqueName (property)

			#region Type (property)

			public ComboBoxItemType Type {
				get;
				private set;
			}

			#endregion // Type (property)

            #endregion // Items (properties)

            #region Class ComboBoxItem's constructors

			public ComboBoxItem(string uniqueName, ComboBoxItemType type) {
				UniqueName = uniqueName;
				Type = type;
			}

            #endregion // Class ComboBoxItem's constructors

		}

        /// <summary>
        /// Chooses the icon and the lookup for an item: DbAlias for the database combo, Cube for
        /// the cube combo.
        /// </summary>
        internal enum ComboBoxItemType {
            DbAlias = 1,
            Cube = 2
        }

		/// <summary>
		/// Вызов диалога установки подключения к выбранной базе
		/// При неуспешном подключении делает ее выбранной по умолчанию
		/// </summary>
		private void DbSelected(IDatabaseAlias db) {
			// Logs in to the alias and lists its cubes while the busy cursor shows.
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			try {
			    // Reselecting the same alias (names compared case-insensitively) while it is
			    // connected does nothing more; the finally block still revalidates.
			    if (CurrentDb != null &&
				    string.Compare(db.UniqueName, CurrentDb.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0 &&
				    CurrentDb.Connected) {
				    return;
			    }

			    // CurrentDb is set before Login so that CheckDbErrorProvider reports a failed
			    // login as such.
			    CurrentDb = db;
			    // A false Login result skips filling the cube list.
			    if (!db.Login()) {
				    return;
			    }

			    FillCubeList(db);
			} catch (Exception) {
				// ignored
			} finally {
				// Always revalidates, which also rebuilds or clears the MDX text.
				CheckErrorProvider();
				Cursor.Current = cur;
			}
		}
		
		/// <summary>
		/// Установка БД для выбора в комбо боксе
		/// </summary>
		private void SelectDb(IDatabaseAlias db) {
			// Selects the item whose name matches case-insensitively. With no match, or an empty
			// list, the selection stays as it was.
			ComboBox.ObjectCollection lst = _cmbDatabase.Items;
			if (lst.Count < 1) {
				return;
			}

			int foundIndex = -1;

			for (int i = 0; i < lst.Count; i++) {
				if (string.Compare((lst[i] as ComboBoxItem).UniqueName, db.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0) {
					foundIndex = i;
					break;
				}
			}

			if (foundIndex != -1) {
				_cmbDatabase.SelectedItem = lst[foundIndex];
			}
		}
		#endregion

		#region Заполнение списка кубов
		/// <summary> 
		/// Заполнение списка кубов
		/// </summary>
		private void FillCubeList(IDatabaseAlias db) {
			try {
				_cmbCube.SuspendLayout();
				_cmbCube.BeginUpdate();

				// Cube-dependent state is reset before the connection test, so a null or
				// disconnected alias still leaves no cube, no measures and no dimensions.
				CurrentCube = null;
				CleanMeasuresAndDimensions();

				_cmbCube.Items.Clear();
			
				if (db == null || !db.Connected) {
					return;
				}

				_cubeList = new ArrayList();
			
				// Получаем список кубов и прочий мусор
				ICubes cubes = (db as IOlapDatabaseAlias).Cubes;
				// The alias is used as IOlapDatabaseAlias, and its cubes are listed sorted by
				// unique name.
				foreach (ICube c in cubes.OrderBy(x => x.UniqueName)) {
					_cubeList.Add(new ComboBoxItem(c.UniqueName, ComboBoxItemType.Cube));
				}

				_cmbCube.Items.AddRange(_cubeList.ToArray());
			} catch (Exception) {
				// ignored
			} finally {
				_cmbCube.EndUpdate();
				_cmbCube.ResumeLayout();
			}
		}

		/// <summary>
		/// Выбор куба и загрузка его мер и измерений
		/// </summary>
		private void CubeSelected(ICube cube) {
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try {
			    // Если выбираемый куб равен текущему - ничего не делаем
			    if (CurrentCube != null && 
				    string.Compare(cube.UniqueName, CurrentCube.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0) {
				    return;
			    }

			    // A different cube replaces CurrentCube and rebuilds both trees with nothing
			    // checked. The following CheckErrorProvider then fails on measures and empties the
			    // MDX box until items are checked. Reselecting the same cube keeps the trees and
			    // their check marks.
			    CurrentCube = cube;
			    FillMeasuresAndDimensions(cube);
			} catch (Exception) {
				// ignored
			} finally {
				CheckErrorProvider();
				Cursor.Current = cur;
			}
		}
		
		/// <summary>
		/// Установка Cube для выбора в комбо боксе 
		/// </summary>
		private void SelectCube(ICube cube) {
			ComboBox.ObjectCollection lst = _cmbCube.Items;
			if (lst.Count < 1) {
				return;
			}

			foreach (object o in lst) {
			}
		}
		#endregion

		#region Measures And Dimensions

		/// <summary>
		/// Captions from measures and dimensions
		/// </summary>
		private void FillMeasuresAndDimensions(ICube cube) {
			// Clearing first keeps a repeated fill from adding the nodes twice.
			CleanMeasuresAndDimensions();
			FillMeasures(cube);
			FillDimensions(cube);
		}

		/// <summary>
		/// Загрузка Measure для кнопки Measures
		/// </summary>
		private void FillMeasures(ICube cube) {
			if (cube == null) {
				return;
			}

			ITreeNode curDimNode = null;

			// A table with a single MEASURE_AGGREGATOR column is handed to GetMeasuresRowset.
			DataTable measureList = new DataTable();
			measureList.Columns.Add("MEASURE_AGGREGATOR");

			// The OLAP cube is asked, through IServiceProvider, for the database model's cube,
			// which supplies the measures rowset. Without it the list stays empty.
			IServiceProvider provider = (IServiceProvider)cube;
			EltaNor.DatabaseObjectModel.Olap.ICube dbCube = (EltaNor.DatabaseObjectModel.Olap.ICube)provider.GetService(typeof(EltaNor.DatabaseObjectModel.Olap.ICube));
			if (dbCube == null) {
				return;
			}

			IMeasureDataReader reader = dbCube.GetMeasuresRowset(measureList);
			if (reader == null) {
				return;
			}

			// The aggregator column is found by name in the schema table and then read by position
			// inside the loop.
			int indexOfAggregator = reader.GetSchemaTable().Columns.IndexOf("MEASURE_AGGREGATOR");

			try {
				// The aggregator value is unboxed as int. Any other type throws, the catch
				// swallows it, and the measures read so far stay in the list.
				while (reader.Read()) {
					// Не берем Members : ByAccount = 127 & Count = 8
					if ((int)reader.GetValue(indexOfAggregator) == 8 ||
						(int)reader.GetValue(indexOfAggregator) == 127) {
						continue;
					}

					// элемент добавляется только, если он не пуст
					if (!string.IsNullOrEmpty(reader.MEASURE_CAPTION)) {
						// Measures are leaf nodes directly under the root. UserData keeps the
						// caption, which ComposeMdx writes as MEASURE [cube].[caption].
						curDimNode = _listDocMeasures.RootNode.AddChild(reader.MEASURE_CAPTION, _measureIconList, true, false, _listDocMeasures.RootNode.Level + 1);

						curDimNode.UserData = reader.MEASURE_CAPTION;
						curDimNode.CheckState = CheckboxState.Unchecked;
						curDimNode.HasCheckBox = true;
					}
				}

				// Closed and nulled here so the finally block closes the reader only when the loop
				// threw.
				reader.Close();
                reader = null;
			} catch (Exception) {
				// ignored
			} finally {

				if (reader != null) {
					reader.Close();
                    reader = null;
				}
			}
		}

		/// <summary>
		/// Загрузка Dimensions и Hierarchies для кнопки Dimensions
		/// </summary>
		private void FillDimensions(ICube cube) {
            // One node per dimension, sorted by unique name, marked as a parent only when the
            // dimension has hierarchies. Its UserData holds the IDimension that FillTreeNode and
            // PrepareDimensionNodes read.
            IDimensions dimensions = cube.Dimensions;
			
			// Инициализируем значения первоначально
            ITreeNode curDimNode = null;

			foreach (IDimension dimension in dimensions.OrderBy(x => x.UniqueName)) {
				if (dimension != null) {
					curDimNode = _listDocDimensions.RootNode.AddChild(dimension.DisplayName, _dimensionIconList, true, dimension.Hierarchies.Count > 0, _listDocDimensions.RootNode.Level + 1);

					curDimNode.UserData = dimension;
					
					curDimNode.CheckState = CheckboxState.Unchecked;
					curDimNode.HasCheckBox = true;
				}
			}
		}

		/// <summary>
		/// Removes every node under both roots; the roots themselves remain.
		/// </summary>
		private void CleanMeasuresAndDimensions() {
            if (_listDocMeasures.RootNode.ChildCount > 0) {
                _listDocMeasures.RootNode.RemoveChilds(true);
            }
            if (_listDocDimensions.RootNode.ChildCount > 0) {
                _listDocDimensions.RootNode.RemoveChilds(true);
            }
		}

		#endregion

		/// <summary>
		/// Gets ICube from unique name of class ComboBoxItem
		/// </summary>
		/// <param name="uniqueName">
		///	CurrentDb have to alive
		///	</param>
		private ICube GetCubeFromUniqueName(string uniqueName) {
			if (CurrentDb == null) {
				return null;
			}

			return (CurrentDb as IOlapDatabaseAlias).Cubes[uniqueName];
		}

		/// <summary>
		/// Gets IDatabaseAlias from unique name of class ComboBoxItem
		/// </summary>
		private IDatabaseAlias GetDbFromUniqueName(string uniqueName) {
			if (_appConnection == null) {
				return null;
			}

			// The name is looked up among all aliases of the connection's OLAP subsystem, not only
			// those listed in the combo.
			return _appConnection.OlapSubSystem.DatabaseAliases[uniqueName];
		}

		/// <summary>
		/// Загружает подчиненные узлы
		/// </summary>
		private void FillTreeNode(ITreeNode expandingNode, bool removeChilds) {
			// Loads the children of one dimension-tree node according to the type of its UserData.
			// Below the hidden root this gives the depths dimension, hierarchy, level, member, and
			// each branch returns after handling its own kind.
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try {
			    // With removeChilds true, existing children are dropped first, so a reload does
			    // not duplicate them.
			    if (removeChilds) {
				    expandingNode.RemoveChilds(true);
			    }

			    // Инициализируем значения первоначально
			    ITreeNode curNode = null;

			    if (expandingNode.UserData is IDimension) {
				    IDimension dim = (expandingNode.UserData as IDimension);
				    foreach (IHierarchy hier in dim.Hierarchies.OrderBy(x => x.UniqueName)) {
					    if (hier != null) {              
						    // A hierarchy can be opened only if it has levels and is not a Time
						    // hierarchy. Time hierarchies show no levels even if opened.
						    curNode = expandingNode.AddChild(hier.DisplayName, _hierarchyIconList, true, hier.Levels.Count > 0 && hier.HierarchyType != HierarchyType.Time, expandingNode.Level + 1);
						    curNode.UserData = hier;
						    curNode.CheckState = CheckboxState.Unchecked;
						    curNode.HasCheckBox = true;
					    }
				    }

				    return;
			    }
			    if (expandingNode.UserData is IHierarchy) {
				    IHierarchy hier = (expandingNode.UserData as IHierarchy);
				    if (hier.HierarchyType == HierarchyType.Time) {
					    return;
				    }

				    // Levels are added in order of Number, and the icon follows it: 0 gives
				    // LevelOne, 1 gives LevelTwo, and so on up to 5 with LevelSix. Any higher
				    // number gets LevelAll, and Number 2 uses the LevelThree list.
				    foreach (ILevel lvl in hier.Levels.OrderBy(x => x.Number)) {
					    if (lvl != null) {
						    // Картинки для лвлов, в зависимости от лвла
						    int[] imageIndxs;
						    switch (lvl.Number) {
                                case 0:
						            imageIndxs = _levelOneIconList;				
						            break;
                                case 1:
						            imageIndxs = _levelTwoIconList;				
						            break;
                                case 2:
						            imageIndxs = _levelThreeIconList;				
						            break;
                                case 3:
						            imageIndxs = _levelFourIconList;				
						            break;
                                case 4:
						            imageIndxs = _levelFiveIconList;				
						            break;
                                case 5:
						            imageIndxs = _levelSixIconList;				
						            break;
						        default:
						            imageIndxs = _levelAllIconList;				
						            break;
						    }

						    // Every level is added as a parent so that opening it loads its
						    // members.
						    curNode = expandingNode.AddChild(lvl.DisplayName, imageIndxs, true, true, expandingNode.Level + 1);

						    curNode.UserData = lvl;
						    curNode.CheckState = CheckboxState.Unchecked;
						    curNode.HasCheckBox = true;
					    }
				    }
				    return;
			    }
			    if (expandingNode.UserData is ILevel) {
				    ILevel lvl = (expandingNode.UserData as ILevel);
				    IMemberDataReader members = null;
				    try {
					    // Members are read from the level's reader. Entries with no caption or
					    // with MemberType.None are skipped.
					    members = lvl.Members;
					    while (members.Read()) {
						    if (!string.IsNullOrEmpty(members.MEMBER_CAPTION) &&
							    members.MEMBER_TYPE != MemberType.None) {
							    // Members are leaves that store their unique name string.
							    // PrepareDimensionNodes uses it to recognise them, and ComposeMdx
							    // writes it after MEMBER.
							    curNode = expandingNode.AddChild(members.MEMBER_CAPTION, _memberIconList, true, false, expandingNode.Level + 1);
							    curNode.UserData = members.MEMBER_UNIQUE_NAME;
							    curNode.CheckState = CheckboxState.Unchecked;
							    curNode.HasCheckBox = true;
						    }
					    }
					    // Closed and nulled on success so the finally block closes the reader only
					    // after an exception.
					    members.Close();
                        members = null;
				    } catch (Exception) {
					    // ignored
				    } finally {
					    if (members != null) {
						    members.Close();
                            members = null;
					    }
				    }
			    }
            } catch(Exception) {
                // ignored
            } finally {
                // Errors in any branch are swallowed, and the node keeps whatever children were
                // added before the failure.
                Cursor.Current = cur;
            }
		}

		#region Compose Mdx Code and TreeNodeMdx
		/// <summary>
		/// Создание Mdx
		/// </summary>
		private void ComposeMdx() {
			// Called only from CheckErrorProvider after every check has passed, so a cube, at
			// least one measure, at least one dimension node and a file path exist. Take one
			// measure Amount and a level Month under a hierarchy of cube Sales. The result, each
			// part on its own line, is CREATE GLOBAL CUBE [Sales] STORAGE 'C:\x.cub' FROM [Sales]
			// ( MEASURE [Sales].[Amount], DIMENSION [Sales].<hierarchy unique name> ( LEVEL
			// [Month] ) ).
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

		    try {
			    Mdx.Clear();
			    // Single quotes in the path are doubled to fit the quoted STORAGE literal, so
			    // C:\it's.cub becomes 'C:\it''s.cub'.
			    Mdx.AppendFormat("CREATE GLOBAL CUBE [{0}]\nSTORAGE '{1}'\nFROM [{0}]\n(", CurrentCube.UniqueName, _tbFilepath.Text.Replace("'", "''"));
		
			    // Measures
			    foreach (ITreeNode node in _listDocMeasures.GetNodes(delegate(ITreeNode x) { return x.CheckState == CheckboxState.Checked; }) ) {					
				    // Every measure line ends with a comma, which works because at least one
				    // DIMENSION always follows.
				    Mdx.AppendFormat("\n\tMEASURE [{0}].[{1}],", CurrentCube.UniqueName, node.UserData);
			    }

			    // Dimesions
                ICollection<DimensionItem> dimNodes = PrepareDimensionNodes(_listDocDimensions.GetNodes(delegate (ITreeNode x) { return x.CheckState == CheckboxState.Checked; }));
			    // Checked dimension-tree nodes are grouped per dimension first, so each dimension
			    // is handled once however many of its nodes are checked. This flag clears after
			    // the first DIMENSION line, and each later one is preceded by a comma.
			    bool isFirstTh = true;
			    foreach(DimensionItem item in dimNodes) {
				    // Dimension data
				    if (item.ContainHierarchies) {
					    // A dimension with checked hierarchies writes one DIMENSION per hierarchy,
					    // using the hierarchy's unique name. A level list in parentheses follows
					    // only when levels were checked, and continue then skips the dimension's
					    // own line.
					    foreach (HierachyItem hierItem in item.CheckedHierarchies.Values) {					
						    if (!isFirstTh) {
							    Mdx.AppendFormat(",");
						    }
					
						    Mdx.AppendFormat("\n\tDIMENSION [{0}].{1}", CurrentCube.UniqueName, hierItem.Data.UniqueName);
						    isFirstTh = false;

						    if (hierItem.ContainLevels) {
							    bool isFirstLvl = true;
							    Mdx.AppendFormat("\n\t(");

							    foreach (ILevel lvl in hierItem.CheckedLevels.Values) {
								    if (!isFirstLvl) {
									    Mdx.AppendFormat(",");
								    }

								    // Levels are written by display name, not unique name, and
								    // separated by commas.
								    Mdx.AppendFormat("\n\t\tLEVEL [{0}]", lvl.DisplayName);
								    isFirstLvl = false;
							    }

							    // Members are only ever recorded together with their level, so a
							    // LEVEL always precedes them and every MEMBER line can start with
							    // a comma.
							    if (hierItem.ContainMembers) {
								    foreach (var mmb in hierItem.CheckedMembers) {
									    Mdx.AppendFormat(",");
									    Mdx.AppendFormat("\n\t\tMEMBER {0}", mmb);
								    }
							    }
							    Mdx.AppendFormat("\n\t)");
						    }
					    }
					    continue;
				    }

				    if (!isFirstTh) {
					    Mdx.AppendFormat(",");
				    }
				    // A dimension checked without any of its hierarchies is written under the
				    // dimension's own unique name, with no level list.
				    Mdx.AppendFormat("\n\tDIMENSION [{0}].{1}", CurrentCube.UniqueName, item.Data.UniqueName);
				    isFirstTh = false;
			    }
			    Mdx.Append("\n)");
			    // Only a completed statement reaches the text box; an exception leaves the box
			    // with its previous text.
			    _tbMdx.Text = Mdx.ToString();
            } catch (Exception) {
                // ignored
            } finally {
                Cursor.Current = cur;
            }
		}
	
		/// <summary>
		/// Создает набор DimensionNode
		/// </summary>
		private ICollection<DimensionItem> PrepareDimensionNodes(ITreeNodeCollection  nodes) {
            // Groups the checked nodes by dimension unique name. A node's kind is recognised from
            // its UserData: IDimension, IHierarchy, ILevel, or otherwise a member string. Its
            // dimension is reached through Parent: one step up from a hierarchy, two from a level,
            // three from a member.
            IDictionary<string, DimensionItem> dims = new Dictionary<string, DimensionItem>();

            DimensionItem dimItem = null;
            HierachyItem  hierItem   = null;
            IHierarchy    hierData   = null;

			foreach (ITreeNode node in nodes) {
				if (node.UserData is IDimension) {
					// This is a dimension (but no hierarchie and no level and no member would be added)
                    dimItem = new DimensionItem(node);
                    // If a hierarchy or level of this dimension was seen first, that entry is kept
                    // and the new one dropped, so the hierarchies already collected survive.
                    if (!dims.ContainsKey(dimItem.Data.UniqueName)) {
                        dims.Add(dimItem.Data.UniqueName, dimItem);
                    }
				} else if (node.UserData is IHierarchy) {
					// This is a hierarchy (but no level and no member would be added)
					dimItem = new DimensionItem((node.Parent as ITreeNode));
					if (!dims.ContainsKey(dimItem.Data.UniqueName)) {
						dims.Add(dimItem.Data.UniqueName, dimItem);
					} else {
						// The existing entry replaces the fresh one, so the hierarchy is added to
						// the shared entry.
						dims.TryGetValue(dimItem.Data.UniqueName, out dimItem);
					}
					
					dimItem.AddHierarchyNode(node);
				} else if (node.UserData is ILevel) {
					hierData = ((node.Parent as ITreeNode).UserData as IHierarchy);
					hierItem = new HierachyItem(hierData);

					dimItem = new DimensionItem((node.Parent.Parent as ITreeNode));
					if (!dims.ContainsKey(dimItem.Data.UniqueName)) {
						dims.Add(dimItem.Data.UniqueName, dimItem);
					} else {
						dims.TryGetValue(dimItem.Data.UniqueName, out dimItem);
					}

					// A level with Number 0 is not listed, but its hierarchy is still added.
					// Checking only such a level therefore writes the hierarchy without a level
					// list.
					if ((node.UserData as ILevel).Number != 0) {
						//this level is not all .. it can be added
						//normaly
						hierItem.AddLevelNode(node);
					}

					// AddHierarchyItem merges by hierarchy unique name, so two checked levels such
					// as Year and Month end in one DIMENSION line with both LEVEL entries.
					dimItem.AddHierarchyItem(hierItem);
				} else {
					// Any other node is a member: its parent is the level, its grandparent the
					// hierarchy and its great-grandparent the dimension.
					hierData = ((node.Parent.Parent as ITreeNode).UserData as IHierarchy);
					hierItem = new HierachyItem(hierData);

					dimItem = new DimensionItem((node.Parent.Parent.Parent as ITreeNode));	
					if (!dims.ContainsKey(dimItem.Data.UniqueName)) {
						dims.Add(dimItem.Data.UniqueName, dimItem);
					} else {
						dims.TryGetValue(dimItem.Data.UniqueName, out dimItem);
					}

					// A member and its level are recorded together, and only when the level's
					// Number is not 0. A member under level 0 adds just its hierarchy.
					if ((((node.Parent as ITreeNode)).UserData as ILevel).Number != 0) {
						hierItem.AddLevelNode(node.Parent as ITreeNode);
						hierItem.AddMemberNode(node);
					}

					dimItem.AddHierarchyItem(hierItem);
				}

                hierItem   = null;
                dimItem    = null;
                hierData   = null;
			}

			return dims.Values;
		}

        /// <summary>
        /// Stands for one dimension in the statement: the tree node it came from, plus its checked
        /// hierarchies keyed by hierarchy unique name.
        /// </summary>
        internal class DimensionItem {

            #region Items (properties)

            #region Node (property)

            public ITreeNode Node {
                get;
                private set;
            }

            #endregion // Node (property)

            #region CheckedHierarchies (property) 
            
            public IDictionary<string, HierachyItem> CheckedHierarchies {
                get;
                private set;
            }

            #endregion // CheckedHierarchies (property)

            #region Data (property) 

            public IDimension Data {
                // Read from the node each time, so Node must be a dimension node or Data is null.
                get { return Node.UserData as IDimension; }
            }

            #endregion // Data (property) 

            #region ContainHierarchies (property)
            
            public bool ContainHierarchies {
                get { return CheckedHierarchies.Count > 0; }
            }

            #endregion ContainHierarchies (property)

            #endregion // Items (properties)

            #region DimensionItem's creators

            public DimensionItem(ITreeNode dimensionNode) {
                Node        = dimensionNode;
                CheckedHierarchies = new Dictionary<string, HierachyItem>();
            }

            #endregion // DimensionItem's creators

            #region Dimension Item's methods
        
            public void AddHierarchyNode(ITreeNode hierNode) {
                // Only direct children of this dimension's node are accepted, compared by
                // reference. A hierarchy already present is kept as is, with any levels merged
                // into it earlier.
                if ((hierNode.Parent as ITreeNode) != this.Node) {
                    return;
                }

                if (hierNode.UserData is IHierarchy) {
                    IHierarchy hier = (hierNode.UserData as IHierarchy);

                    if (!CheckedHierarchies.ContainsKey(hier.UniqueName)) {
                        CheckedHierarchies.Add(hier.UniqueName, new HierachyItem(hierNode.UserData as IHierarchy));
                    }
                }
            }

            /// <summary>
            /// Adds a new hierarchy, or merges levels and members into the existing one with the
            /// same unique name; the level and member adders ignore duplicates.
            /// </summary>
            public void AddHierarchyItem(HierachyItem hi) {
                if (!CheckedHierarchies.ContainsKey(hi.Data.UniqueName)) {
                    CheckedHierarchies.Add(hi.Data.UniqueName, hi);
                } else {
                    HierachyItem foundHi = null;
                    CheckedHierarchies.TryGetValue(hi.Data.UniqueName, out foundHi);
                    if (foundHi != null) {
                        // объединяем два элемента
                        foundHi.AddLevels(hi.CheckedLevels.Values);
                        foundHi.AddMembers(hi.CheckedMembers);
                    }
                }
            }
            
            #endregion // Dimension Item's methods
        }

        /// <summary>
        /// Stands for one hierarchy in the statement: its checked levels keyed by level unique
        /// name, and its checked member unique names in insertion order without duplicates.
        /// </summary>
        internal class HierachyItem {
            #region Items (properties)

            #region CheckedLevels (property)
            
            public IDictionary<string, ILevel> CheckedLevels {
                get;
                private set;
            }

            #endregion // CheckedLevels (property)

            #region CheckedMembers (property)
            
            public IList<string> CheckedMembers {
                get;
                private set;
            }

            #endregion // CheckedMembers (property)

            #region Data (property)
            
            public IHierarchy Data {
                get;
                private set;
            }

            #endregion // Data (property)

            #region ContainLevels (property)
            public bool ContainLevels {
                get { return CheckedLevels.Count > 0; }
            }

            #endregion // ContainLevels (property)

            #region ContainMembers (property)

            public bool ContainMembers {
                get { return CheckedMembers.Count > 0; }
            }

            #endregion // ContainMembers (property)

            #endregion // Items (properties)

            #region HierachyItem's creators

            public HierachyItem(IHierarchy hierarchy) {
                Data = hierarchy;
                CheckedLevels = new Dictionary<string, ILevel>();
                CheckedMembers = new List<string>();
            }
            #endregion // HierachyItem's creators

            #region Hierachy Item's methods

            public void AddLevelNode(ITreeNode lvlNode) {
                // Only a level whose parent node holds this same hierarchy object is accepted; any
                // other is ignored.
                if (((lvlNode.Parent as ITreeNode).UserData as IHierarchy) != this.Data) {
                    return;
                }

                if (lvlNode.UserData is ILevel) {
                    ILevel lvl = (lvlNode.UserData as ILevel);

                    if (!CheckedLevels.ContainsKey(lvl.UniqueName)) {
                        CheckedLevels.Add(lvl.UniqueName, lvl);
                    }
                }
            }

            public void AddLevel(ILevel lvl) {
                if (!CheckedLevels.ContainsKey(lvl.UniqueName)) {
                    CheckedLevels.Add(lvl.UniqueName, lvl);
                }
            }
            
            public void AddLevels(ICollection<ILevel> lvls) {
                foreach (ILevel lvl in lvls) {
                    if (!CheckedLevels.ContainsKey(lvl.UniqueName)) {
                        CheckedLevels.Add(lvl.UniqueName, lvl);
                    }
                }
            }

            public void AddMemberNode(ITreeNode memberNode) {
                // The member's grandparent node must hold this hierarchy, otherwise nothing is
                // added.
                if ((memberNode.Parent.Parent as ITreeNode).UserData as IHierarchy != this.Data) {
                    return;
                }

                if (memberNode.UserData is string) {
                    string mmb = memberNode.UserData as string;
                    // Contains keeps each member name once while preserving the order in which
                    // members were recorded.
                    if (!CheckedMembers.Contains(mmb)) {
                        CheckedMembers.Add(mmb);
                    }
                }
            }

            public void AddMember(string mmb) {
                if (!CheckedMembers.Contains(mmb)) {
                    CheckedMembers.Add(mmb);
                }
            }

            public void AddMembers(ICollection<string> mmbs) {
                foreach (string mmb in mmbs) {
                    if (!CheckedMembers.Contains(mmb)) {
                        CheckedMembers.Add(mmb);
                    }
                }
            }

            #endregion // Hierachy Item's methods
        }
		
		#endregion

		/// <summary>
		/// Загрузка настроек из реестра
		/// </summary>
		private void LoadSettings() {
			// The stored size is read with defaults of 399 by 578 and never allowed below them, so
			// a stored 300 by 700 becomes 399 by 700.
			int width = (int)_wizardUIKey.GetValue(FormWidth, 399);
			int height = (int)_wizardUIKey.GetValue(FormHeight, 578);

			width = Math.Max(399, width);
			height = Math.Max(578, height);
			Size = new Size(width, height);

			// The last save folder becomes the file dialog's starting folder, or empty if none was
			// saved.
			_dlgFileName.InitialDirectory = (string)_wizardUIKey.GetValue(LastSavePath, string.Empty);
		}

		/// <summary>
		/// Cохранение настроек в реестре
		/// </summary>
		private void SaveSettings() {
			// Called from the close button handler; the size is always written.
			_wizardUIKey.SetValue(FormWidth, Width);
			_wizardUIKey.SetValue(FormHeight, Height);

			if (!string.IsNullOrEmpty(LastFileDlgPath)) {
				// Directory.GetParent of the chosen file gives its folder, so C:\cubes\Sales.cub
				// gives C:\cubes. The folder is stored only if it exists or is a drive root.
				DirectoryInfo dir = Directory.GetParent(LastFileDlgPath);
				if (dir != null) {
					if (dir.Exists || dir.Root.FullName == dir.FullName) 
						{
							_wizardUIKey.SetValue(LastSavePath, dir.FullName);
						}
				}
			}
		}

        #region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalCubeWizard));
			this._lblDatabase = new System.Windows.Forms.Label();
			this._lblCube = new System.Windows.Forms.Label();
			this._lvMeasures = new QuaneRaControls.ListViewBase();
			this._lblMeasures = new System.Windows.Forms.Label();
			this._listDocMeasures = new QuaneRaControls.ListDocBase();
			this._lvDimensions = new QuaneRaControls.ListViewBase();
			this._listDocDimensions = new QuaneRaControls.ListDocBase();
			this._lblDimensions = new System.Windows.Forms.Label();
			this._btnFilepath = new System.Windows.Forms.Button();
			this._tbFilepath = new System.Windows.Forms.TextBox();
			this._lblFilePath = new System.Windows.Forms.Label();
			this._lblDivider1 = new System.Windows.Forms.Label();
			this._btnSave = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this._tbMdx = new System.Windows.Forms.TextBox();
			this._lblMdx = new System.Windows.Forms.Label();
			this._cmbCube = new System.Windows.Forms.ComboBox();
			this._cmbDatabase = new System.Windows.Forms.ComboBox();
			this._btnHelp = new System.Windows.Forms.Button();
			this._dlgFileName = new System.Windows.Forms.OpenFileDialog();
			this._chbRegister = new System.Windows.Forms.CheckBox();
			this._tbAliasName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// _lblDatabase
			//
			resources.ApplyResources(this._lblDatabase, "_lblDatabase");
			this._lblDatabase.Name = "_lblDatabase";
			//
			// _lblCube
			//
			resources.ApplyResources(this._lblCube, "_lblCube");
			this._lblCube.Name = "_lblCube";
			//
			// _lvMeasures
			//
			this._lvMeasures.AllowDrop = false;
			resources.ApplyResources(this._lvMeasures, "_lvMeasures");
			this._lvMeasures.Caption = false;
			this._lvMeasures.MinimumSize = new System.Drawing.Size(359, 90);
			this._lvMeasures.Name = "_lvMeasures";
			this._lvMeasures.SelectParentOnCollapse = false;
			//
			// _lblMeasures
			//
			resources.ApplyResources(this._lblMeasures, "_lblMeasures");
			this._lblMeasures.Name = "_lblMeasures";
			//
			// _listDocMeasures
			//
			this._listDocMeasures.DataBufferSize = -1;
			this._listDocMeasures.ShowChildrensOfInvisibleNode = false;
			this._listDocMeasures.SortingComparer = null;
			//
			// _lvDimensions
			//
			this._lvDimensions.AllowDrop = false;
			resources.ApplyResources(this._lvDimensions, "_lvDimensions");
			this._lvDimensions.Caption = false;
			this._lvDimensions.MinimumSize = new System.Drawing.Size(359, 90);
			this._lvDimensions.Name = "_lvDimensions";
			this._lvDimensions.SelectParentOnCollapse = false;
			this._lvDimensions.TreeLines = true;
			//
			// _listDocDimensions
			//
			this._listDocDimensions.DataBufferSize = -1;
			this._listDocDimensions.ShowChildrensOfInvisibleNode = false;
			this._listDocDimensions.SortingComparer = null;
			//
			// _lblDimensions
			//
			resources.ApplyResources(this._lblDimensions, "_lblDimensions");
			this._lblDimensions.Name = "_lblDimensions";
			//
			// _btnFilepath
			//
			resources.ApplyResources(this._btnFilepath, "_btnFilepath");
			this._btnFilepath.Name = "_btnFilepath";
			this._btnFilepath.UseVisualStyleBackColor = true;
			this._btnFilepath.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnFilepath_OnMouseClick);
			//
			// _tbFilepath
			//
			resources.ApplyResources(this._tbFilepath, "_tbFilepath");
			this._tbFilepath.Name = "_tbFilepath";
			this._tbFilepath.TextChanged += new System.EventHandler(this.TbFilepath_OnTextChanged);
			//
			// _lblFilePath
			//
			resources.ApplyResources(this._lblFilePath, "_lblFilePath");
			this._lblFilePath.Name = "_lblFilePath";
			//
			// _lblDivider1
			//
			resources.ApplyResources(this._lblDivider1, "_lblDivider1");
			this._lblDivider1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblDivider1.Name = "_lblDivider1";
			this._lblDivider1.UseMnemonic = false;
			//
			// _btnSave
			//
			resources.ApplyResources(this._btnSave, "_btnSave");
			this._btnSave.Name = "_btnSave";
			this._btnSave.UseMnemonic = false;
			this._btnSave.UseVisualStyleBackColor = true;
			this._btnSave.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnSave_OnMouseClick);
			//
			// _btnClose
			//
			resources.ApplyResources(this._btnClose, "_btnClose");
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnClose.Name = "_btnClose";
			this._btnClose.UseMnemonic = false;
			this._btnClose.UseVisualStyleBackColor = true;
			this._btnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnClose_OnMouseClick);
			//
			// _tbMdx
			//
			this._tbMdx.AcceptsReturn = true;
			this._tbMdx.AcceptsTab = true;
			resources.ApplyResources(this._tbMdx, "_tbMdx");
			this._tbMdx.Name = "_tbMdx";
			//
			// _lblMdx
			//
			resources.ApplyResources(this._lblMdx, "_lblMdx");
			this._lblMdx.Name = "_lblMdx";
			//
			// _cmbCube
			//
			resources.ApplyResources(this._cmbCube, "_cmbCube");
			this._cmbCube.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this._cmbCube.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this._cmbCube.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cmbCube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbCube.FormattingEnabled = true;
			this._cmbCube.Name = "_cmbCube";
			this._cmbCube.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Cmb_DrawItem);
			this._cmbCube.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.Cmb_MeasureItem);
			this._cmbCube.SelectionChangeCommitted += new System.EventHandler(this.CmbCube_OnSelectionChangeCommited);
			//
			// _cmbDatabase
			//
			resources.ApplyResources(this._cmbDatabase, "_cmbDatabase");
			this._cmbDatabase.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this._cmbDatabase.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this._cmbDatabase.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cmbDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbDatabase.FormattingEnabled = true;
			this._cmbDatabase.Name = "_cmbDatabase";
			this._cmbDatabase.TabStop = false;
			this._cmbDatabase.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Cmb_DrawItem);
			this._cmbDatabase.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.Cmb_MeasureItem);
			this._cmbDatabase.SelectionChangeCommitted += new System.EventHandler(this.CmbDatabase_OnSelectionChangeCommited);
			//
			// _btnHelp
			//
			resources.ApplyResources(this._btnHelp, "_btnHelp");
			this._btnHelp.Name = "_btnHelp";
			this._btnHelp.UseMnemonic = false;
			this._btnHelp.UseVisualStyleBackColor = true;
			this._btnHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnHelp_OnMouseClick);
			//
			// _dlgFileName
			//
			this._dlgFileName.CheckFileExists = false;
			this._dlgFileName.DefaultExt = "cub";
			this._dlgFileName.FileName = "LocalCube";
			resources.ApplyResources(this._dlgFileName, "_dlgFileName");
			//
			// _chbRegister
			//
			resources.ApplyResources(this._chbRegister, "_chbRegister");
			this._chbRegister.Name = "_chbRegister";
			this._chbRegister.UseVisualStyleBackColor = true;
			this._chbRegister.CheckStateChanged += new System.EventHandler(this.ChbRegister_OnCheckStateChanged);
			//
			// _tbAliasName
			//
			resources.ApplyResources(this._tbAliasName, "_tbAliasName");
			this._tbAliasName.Name = "_tbAliasName";
			this._tbAliasName.TextChanged += new System.EventHandler(this.TbAliasName_OnTextChanged);
			//
			// LocalCubeWizard
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._tbAliasName);
			this.Controls.Add(this._chbRegister);
			this.Controls.Add(this._cmbDatabase);
			this.Controls.Add(this._cmbCube);
			this.Controls.Add(this._tbMdx);
			this.Controls.Add(this._btnClose);
			this.Controls.Add(this._btnHelp);
			this.Controls.Add(this._btnSave);
			this.Controls.Add(this._lblDivider1);
			this.Controls.Add(this._btnFilepath);
			this.Controls.Add(this._tbFilepath);
			this.Controls.Add(this._lblMdx);
			this.Controls.Add(this._lblFilePath);
			this.Controls.Add(this._lblDimensions);
			this.Controls.Add(this._lvDimensions);
			this.Controls.Add(this._lblMeasures);
			this.Controls.Add(this._lvMeasures);
			this.Controls.Add(this._lblCube);
			this.Controls.Add(this._lblDatabase);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocalCubeWizard";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region Component Designer methods

		/// <summary>
		/// Releases the designer component container when disposing, then the form's own resources
		/// through the base class.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion
    }
}
