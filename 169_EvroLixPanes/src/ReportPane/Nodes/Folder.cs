using System;
using System.Collections.Generic;
using System.Linq;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using CheckStatusFilter = AlnoLix.ObjectModel.CheckStatus;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;
using EltaNor.Forms;
using EltaNor.ObjectProperties;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EvroLix.Forms.ReportWizard;
using EvroLix.Panes.ContentPane;
using EvroLix.Panes.Resources;
using EvroLix.Utilities;
using EvroLix.Panes;
using System.Windows.Forms;

namespace EvroLix.Panes.ReportPane.Nodes
{
	internal class Folder : ReportPaneObject<IFolder>
	{
		private FolderAddNodeInfo addInfo;

		/// <summary>
		/// Inicializálja az osztály egy új példányát.
		/// </summary>
		/// <param name="folder">A ReportPane-ben megjelenítendő mappa.</param>
		public Folder(IFolder folder) : base(folder) 
		{
			this.addInfo = FolderAddNodeInfo.Default;
		}

		/// <summary>
		/// Lekérdezi a fa csomópontjának objektumtípusát.
		/// </summary>
		protected override System.Enum PaneObjectType { get { return ReportPaneObjectType.Folder; } }

		/// <summary>
		/// Lekérdezi a fa csomópontjának megjelenítendő nevét.
		/// </summary>
		/// <returns>A fa csomópontjának megjelenítendő neve.</returns>
		protected override string GetNodeText()
		{
			return this.inner.LocalizedName;
		}

		/// <summary>
		/// Lekérdezi a fa csomópontjának tooltip szövegét.
		/// </summary>
		/// <returns>A megjelenítendő tooltip szöveg.</returns>
		protected override string GetNodeTooltip()
		{
			return this.inner.Description;
		}

		/// <summary>
		/// Lekérdezi a fa csomópontjának szöveg mellett megjelenő képet.
		/// </summary>
		/// <param name="icon">
		/// Az az ikon (nagy vagy kicsi), amelyiknek a képét meg kell jeleníteni.
		/// </param>
		/// <returns>A nézet csomópontjának ikonja.</returns>
		protected override EltaNor.Common.Images GetNodeIcon(IconType icon)
		{
			// szerkesztési állapotban levő mappák esetén eltérő ikonokat használunk, ezért külön-külön
			// megvizsgáljuk minden állapotot.
			var status = this.inner.CheckStatus;
			switch (this.inner.Type)
			{
				case FolderType.Report:
					// Only designer users see the edit or view variants. A fully checked-in
					// folder, or any folder seen by a non-designer, shows the plain icon of its
					// type.
					if (status != CheckStatus.Checked && Document.Session.IsDesignerUser)
					{
						return status == CheckStatus.CheckedOut ? Images.FolderReportEdit : Images.FolderReportView;
					}
					return Images.FolderReport;

				case FolderType.Style:
					if (status != CheckStatus.Checked && Document.Session.IsDesignerUser)
					{
						return status == CheckStatus.CheckedOut ? Images.FolderStyleEdit : Images.FolderStyleView;
					}
					return Images.StyleBook;

				case FolderType.Template:
					if (status != CheckStatus.Checked && Document.Session.IsDesignerUser)
					{
						return status == CheckStatus.CheckedOut ? Images.FolderTemplateEdit : Images.FolderTemplateView;
					}
					return Images.TemplateBook;

				default:
					// Folders whose type is not Report, Style or Template get the generic folder
					// icon.
					return Images.tiFolder;
			}
		}

		/// <summary>
		/// Lekérdezi a fa csomópontjának magyereit.
		/// </summary>
		protected override IEnumerator<ITreeItemData> GetChildren()
		{
			// először a mappák
			foreach (IFolder folder in this.inner.Folders)
			{
				// Subfolders are yielded before reports, and both are produced lazily as the tree
				// enumerates them.
				yield return new Folder(folder);
			}

			// majd a jelentések
			foreach (IReportBase report in this.inner.Reports)
			{
				yield return ReportBase.CreateReport(report);
			}
		}

		/// <summary>
		/// A <see cref="PaneObject{ReportPaneDocument, ReportPaneCommands}" /> aktuális példányát összehasonlítja a megadott példánnyal és jelzi, hogy a két példány értékeinek relációja milyen.
		/// </summary>
		/// <param name="other">A példány, amelyhez képest történjen az összehasonlítás.</param>
		protected override int Compare(EltaNor.Panes.PaneObject<ReportPaneDocument, ReportPaneCommands> other)
		{
			Folder folder = other as Folder;
			// ha mappa, akkor a típusok összeahsonlítása
			if (folder != null)
			{
				// ha azonos típusúak, akkor a pozícióval
				if (folder.inner.Type == this.inner.Type)
				{
					// Folders of the same type are ordered by stored position. Folders of
					// different types are ordered by the numeric value of FolderType.
					return this.inner.Position.CompareTo(folder.inner.Position);
				}
				// egyébként a típusokkal.
				return ((int)this.inner.Type).CompareTo((int)folder.inner.Type);
			}
			// ha nem mappa, akkor a ReportMappákat hátrébb raknám, igazából mindegy, hogy ha másik típusú, akkor
			// hogyan rendezzük, explicit azért jobb így tárolni, mert ha valaki leszármaztatott a ReportPane-ból, akkor
			// egyértelmű, hogy milyen típusú itemeknél milyen legyen a sorrend, ha meg nem, akkor is tradícionálisan legels jelennek meg.
			else if (other is ReportBase)
			{
				// Folders always sort before reports, book folders and scheduled tasks. Any other
				// kind of node compares as equal.
				return -1;
			}
			else if (other is BookFolder)
			{
				return -1;
			}
			else if (other is ScheduledTasks)
			{
				return -1;

			}
			return 0;
		}

		/// <summary>
		/// Visszaadja, hogy hozzá lehet-e adni apra mappát vagy koppra riportot a mappához.
		/// </summary>
		/// <param name="showMessage">
		/// Ha nincs hozzáadási lehetőség, akkor visszakapjuk ugye hogy erről tájékoztatni kell-e a felhasználót.
		/// </param>
		protected override bool CanAddNode(ref bool showMessage)
		{
			showMessage = false;
			// addInfo decides which permission applies: folder creation for AddFolder, report
			// creation for everything else, including links and snapshots.
			return this.addInfo.AddingFolder ? this.CanAddFolder() : this.CanAddReport();
		}

		protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			// The folder itself must be checked out before anything is added to it. If the
			// check-out fails, DoAddNode returns false and nothing is created.
			if (this.Document.CheckOut(this.inner,false, true, false) == EvroLix.Application.ActionResult.Success)
			{
				// most mappát adunk hozzá
				if (this.addInfo.AddingFolder)
				{
					// alapból New folder elnevezéssel rakja be a mappakat
					IFolder folder = this.inner.Folders.Add(Strings.NewFolderName);
					data = new Folder(folder);
				}
				else 
				{
					// nincs AddNodeAndEdit, mert csak akkor léphetünk ide, ha a felhasználó tényleg új jelentést
					// akar létrehozni, tehát egy jól meghatározott objektumot szeretne látni. Ekkor viszont már
					// valamilyen szinten kezelni kell a jelentést.
					this.Document.AddNodeAndEdit = false;
					IReportBase report = null;
					if (!this.addInfo.UseCreatedReport)
					{
						// beállítjuk a létrehozandó jelentés/sablon/stílus pontos típusát
						ReportType reportType = this.inner.Type == FolderType.Style ? ReportType.ReportStyle :
								(this.inner.Type == FolderType.Template ? ReportType.ReportTemplate : ReportType.Report);

						// megjelenítjük a jelentéskészítő ablakot
						using (CreateReportForm wnd = new CreateReportForm(Document.Session.Connection.Connection, reportType))
						{
							wnd.ReportName = ReportBase.GetNewReportName(this.inner.Type);

							if (wnd.ShowDialog(Document.Session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
							{
								try
								{
									// StartOperation is paired with EndOperation in the finally
									// below. The early returns after a cancelled wizard or a
									// failed import still run EndOperation.
									this.StartOperation();
									// készítsünk saját jelentést
									switch (wnd.TemplateSelection)
									{
										case CreateReportForm.TemplateSelectionType.Empty:

											// a mappába tegyük be az üres jelentést a megadott névvel
											report = this.inner.Reports.Add(wnd.ReportName);
											break;
										case CreateReportForm.TemplateSelectionType.Template:

											// mappa és név beállítása a varázslónak
											ReportWizardInfo info = new ReportWizardInfo(Document.Session, Document.EngineContext, Document.ViewMode == ViewMode.ReportView) { Folder = this.inner, Template = wnd.ReportTemplate, PreselectionPurpose = false, ReportName = wnd.ReportName };
											// ez a riport varázsló :)
											using (ReportWizard wizard = new ReportWizard(info, false))
											{
												if (wizard.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
												{
													// a varázsló OK-ra záródott be, akkor kérjük le a készített jelentésta varázslóból
													report = wizard.Tag as IReportBase; 
												}
												else
												{
													// a varázslóból kilépéskor ne tűnjön el a dialógus
													showMessage = false;
													// Cancelling the wizard aborts the whole add.
													// showMessage is cleared so the user is not told
													// that the add failed.
													return false;
												}
											} // using varazsló
											break;
										case CreateReportForm.TemplateSelectionType.OtherReport:

											// meghívjuk hogy a régi jelentésből csináljunk ÚJ neI jelentést
											//Export the existing report into a stream
											var packageImporter = new ReportPackageImporter(this.Document.Session, this.inner, null, true);
											IEnumerable<IRepositoryObject> importedObjects;
											// Copying another report works by exporting it and
											// importing the package into this folder. The imported
											// copy is then renamed to the name typed in the
											// dialog.
											if (packageImporter.ImportPackage(wnd.OtherReport.Export(), out importedObjects) == EvroLix.Application.ActionResult.Success)
											{
												// csak egy jelentés van a tömbben, ezért azt kérjük le
												report = importedObjects.First() as IReportBase;
												report.LocalizedName = wnd.ReportName;
											}
											else
											{
												return false;
											}
											break;
										default:
											throw new ArgumentOutOfRangeException();
									}
									// beállítjuk a stílust
									if (report is IReport)
									{
										(report as IReport).Style = wnd.ReportStyle;
									}
									else if (report is IReportTemplate)
									{
										(report as IReportTemplate).Style = wnd.ReportStyle;
									}

									// beállítjuk az alapértelmezett stílust, ha kérték
									if (wnd.ReportStyle != null)
									{
										// A failure while copying styles or setting the default
										// style is swallowed. The new report is still given its
										// unique name and saved below.
										try
										{
											using (SpreadsheetBase sb = new SpreadsheetBase(Document.Session, Spreadsheets.ExportEngineID))
											{
												if (sb.LoadRawReport(report))
												{
													sb.CopyStyles();
													sb.SaveReport(true);
												}
												// ez laza blabla, esetleges megnyitás utáni mentés esetén ne akarja menteni a jelentést, amit nem kell.
												sb.LoadRawReport(null); 
											}

											if (wnd.SetDefaultStyle)
											{
												Document.Session.Connection.Connection.ReportCatalog.RealReporting.Settings.DefaultStyleUName = wnd.ReportStyle.UniqueName;
											}
										}
										catch
										{
										}
									}

									// mentsük a formról kért pl. unique name-t
									report.UniqueName = wnd.ReportUniqueName;
									report.Update();
								}
								finally
								{
									this.EndOperation();
								}
							}
							else
							{
								showMessage = false;
								return false;
							}
						}
					}
					else
					{
						// a már előre létrehozott jelentést használjuk
						if (this.addInfo.CreatedReport == null)
						{
							// This happens when the createReport callback threw or returned null.
							return false;
						}
						report = this.addInfo.CreatedReport;
					}
					// legyen meg a folder-objektum alapértelmezett pozicója
					report.Refresh();
					// hogy ittlegyen egy munkaablak, createeljük be a folderbe
					data = ReportBase.CreateReport(report);
				}
				return true;
			}

			return false;
		}

		protected override bool CanDeleteNode(ref bool showMessage)
		{
			if (this.inner.IsBuiltIn)
			{
				showMessage = false;
				return false;
			}

			// This is the non-interactive check (last argument false). DoDeleteNode repeats it
			// with true before actually deleting.
			if (!this.Document.CanDelete(this.inner, this.inner, false))
			{
				return false;
			}
			
			if (showMessage)
			{
				// Only a Yes answer allows the delete. Any other answer also suppresses the
				// generic message.
				if (this.Messages.Question(Strings.Question_DeleteFolder, this.inner.LocalizedName) != QuestionResult.Yes)
				{
					showMessage = false;
					return false;
				}
			}
			return true;
		}

		protected override bool DoDeleteNode(ref bool recursive)
		{
			// ellenőrzés, hogy törölhető-e
			if (this.Document.CanDelete(this.inner, this.inner, true))
			{
				// szerkesztési állapotba hozás a szülő és a mappa esetén is
				if (this.Document.CheckOut(this.inner.Parent, false, false, false) == EvroLix.Application.ActionResult.Success)
				{
					if (this.Document.CheckOut(this.inner, true, false, false) == EvroLix.Application.ActionResult.Success)
					{
						// This tells the caller that the children go away with the folder.
						recursive = true;
                        return inner.Delete();
					}
				}
			}
			return false;
		}

		protected override bool OnNodeEditing()
		{
			// builtin objektumokon ne lehessen felülírni
			if (this.inner.IsBuiltIn)
			{
				return false;
			}
			// csak akkor lehessen átnevezni, ha joga van
			if ((this.inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
			{
				return false;
			}
			// ha a mappa már szerkesztési állapotban van, akkor ne lehessen rajta módosítani
            if (inner.CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOutByOtherUser)
            {
                return false;
            }
			
			// szerkesztési állapotba hozzuk a mappát
			if (this.Document.CheckOut(this.inner, false, true, true) == EvroLix.Application.ActionResult.Success)
			{
				return true;
			}
            
			// meghiúsult a művelet
            return false;
		}

		protected override bool OnValidateNodeChange(ref string value)
		{
			// beállítjuk a mappa új nevét
			this.inner.LocalizedName = value;
			// updatelés
			this.inner.Update();
			// tájékoztatjuk a dokumentumot, hogy módosult valamelyik objektum
			this.ActiveObjectChanged();
			return true;
		}

		/// <summary>
		/// Visszaadja, hogy a riport átrakható-e a cél folderbe.
		/// </summary>
		/// <param name="target">A cél folder objektum.</param>
		protected override bool CanMoveNode(EltaNor.Panes.IPaneObjectAccessor<ReportPaneCommands> target)
		{
			// csak folderről recoursive vagyunk szülei miatt
			if (!ReportPaneObjectType.Folder.Equals(target.Type))
			{
				return false;
			}
			// nem builtinek
			if (this.inner.IsBuiltIn)
			{
				return false;
			}
			// csak akkor lehessen mozgatni, ha legalább modify van a folderen
			if ((this.inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
			{
				return false;
			}
			// ha szerkesztich van, akkor ne lehessen átmozgatni
            if (inner.CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOutByOtherUser)
            {
                return false;
            }
            // The move is allowed only if the target folder would accept a new subfolder, that is,
            // it has Create permission and is not checked out by another user.
            return target.PaneObject<Folder, ReportPaneDocument>().CanAddFolder();
		}

		/// <summary>
		/// Áthelyezi a konténer objektumot.
		/// </summary>
		/// <param name="target">A folder új szülője.</param>
		/// <param name="position">Ez a viszony objektum pozíciója az új konténerben.</param>
		protected override bool DoMoveNode(EltaNor.Panes.IPaneObjectAccessor<ReportPaneCommands> target, int position, ref bool showMessage, out EltaNor.Panes.PaneObject<ReportPaneDocument, ReportPaneCommands> newImplementation)
		{
			#region Local variables
			Folder folderToEval = target.PaneObject<Folder, ReportPaneDocument>();
			showMessage = true;
			newImplementation = null;
			#endregion

			// ellenőrzés, hogy mozgatns-e, ha kompatibilisek az objektumok
			if (!this.Document.AreCompatible(this.inner, folderToEval.inner))
			{
				return false;
			}

			// szerkesztési állapotba hozás az új szülő esetén
			if (this.Document.CheckOut(folderToEval.inner,false, false, false) == EvroLix.Application.ActionResult.Success)
			{
				// szerkesztési állapotba hozás a mappa esetén
				if (this.Document.CheckOut(this.inner,true, false, false) == EvroLix.Application.ActionResult.Success)
				{
					// indikáljuk, hogy módosítanak-e a jelentések gyűjteményében, ez alapból nem.
					bool reportListCollectionChanged = false;
					// ha mozgatjuk köztes szintek között a mappát (Klasszikus - Riport munka alatt stb)
					if (this.inner.Parent.Type != folderToEval.InnerObject.Type)
						reportListCollectionChanged = true;

                    if (!this.inner.Move(folderToEval.inner, position))
					{
						return false;
					}

					// ha szoktunk a jelentéseket, akkor frissítsük
					if (reportListCollectionChanged)
						this.Refresh(true);

					return true;
				}
			}
			return false;
		}

		protected override bool OnRefreshNode()
		{
            try
            {
                // Refresh errors are ignored. Whether the node stays depends only on IsDeleted.
                this.inner.Refresh();
            }
            catch //when build in object
            {                
            }
			// visszatérés, hogy frissültbe a mappa vagy sem (törölték-e azóta)
			return !this.inner.IsDeleted;
		}

		protected override bool CanCopy()
		{
			return !this.inner.IsBuiltIn;
		}

		protected override bool CanCut()
		{
			return !this.inner.IsBuiltIn && this.Document.CanDelete(this.inner, this.inner, false);
		}

		protected override bool CanPaste(System.Windows.Forms.IDataObject data)
		{
			// Nothing can be pasted into a folder held by another user. Otherwise the clipboard
			// format decides which collection's Create right is required.
			if (this.inner.CheckStatus == CheckStatus.CheckedOutByOtherUser)
			{
				return false;
			}
			// azt, hogy be tudja-e illeszteni a mappát
			if (data.GetDataPresent(FolderFormatName))
			{
				return ((this.inner.Folders.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Create) == AlnoLix.ObjectModel.CollectionPermissionAccess.Create);
			}
			// azt, hogy be tudja-e illeszteni a jelentést
			else if (data.GetDataPresent(ReportFormatName))
			{
				return ((this.inner.Reports.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Create) == AlnoLix.ObjectModel.CollectionPermissionAccess.Create);
			}

			return false;
		}

		protected override System.Windows.Forms.IDataObject DoCopy()
		{
			// a mappa másolásánál elég ha az exportált adatait eltároljuk.
			DataObject obj = new DataObject();
			// The clipboard holds the exported package under the folder format. DoPaste reads it
			// back as a string and imports it.
			obj.SetData(FolderFormatName, this.inner.Export());
			return obj;
		}

		protected override bool DoPaste(System.Windows.Forms.IDataObject data)
		{
			// először meg kell szerezni a szerkesztési jogot.
			ActionResult result = this.Document.CheckOut(this.inner, false, false, false);
			// ha sikerült beszerezni, akkor lekérjük az adatokat
			if (result == ActionResult.Success)
			{
				string str = null;
				// lekérjük a mappa adatait
				if (data.GetDataPresent(FolderFormatName))
				{
					str = (string)data.GetData(FolderFormatName);
				}
				// azt, hogy be tudja-e illeszteni a jelentést
				else if (data.GetDataPresent(ReportFormatName))
				{
					str = (string)data.GetData(ReportFormatName);
				}

				// ha van valami adat akkor kérjük le a csomagboló varázslót importálásra.
				if (!string.IsNullOrEmpty(str))
				{
					// hozzunk létre egy csomagolt objektum importálásához szükséges varázslót.
					ReportPackageImporter wiz = new ReportPackageImporter(this.Document.Session, this.inner, null, true);
					// ha a csomagolt objektum importálása sikeres, akkor frissítünk
					if (wiz.ImportPackage(str) == ActionResult.Success)
					{
						this.Refresh(true);
						return true;
					}
				}
			}

			return false;
		}
		
		protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			// Non-designer users get no menu entries at all, including the base entries.
			if (!this.Document.Session.IsDesignerUser)
			{
				return;
			}

			register.BeginSubMenu(Strings.Command_New);
            register.AddItem(ListViewCommands.New);
			register.AddItem(ReportPaneCommands.AddFolder);
			register.AddItem(ReportPaneCommands.AddBookFromFolder);
			register.EndSubMenu();

			register.BeginSubMenu(Strings.Command_Check);
			register.AddItem(ReportPaneCommands.CheckIn);
			register.AddItem(ReportPaneCommands.CheckOut);
			register.AddItem(ReportPaneCommands.UndoCheckOut);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.History);
			register.EndSubMenu();

			register.BeginSubMenu(Strings.Command_ExportImport);
			register.AddItem(ReportPaneCommands.Export);
			register.AddItem(ReportPaneCommands.Import);
			register.EndSubMenu();

			register.AddSeparator();
			register.AddItem(ReportPaneCommands.EditPointOfViews);
			register.AddSeparator();
            register.AddItem(ListViewCommands.Cut);
			register.AddItem(ListViewCommands.Copy);
			register.AddItem(ListViewCommands.Paste);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Rename);
            register.AddItem(ListViewCommands.Delete);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Permissions);
			base.RegisterMenuCommands(register);
		}

		protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			// Non-designer users get no toolbar entries, including the base entries.
			if (!this.Document.Session.IsDesignerUser)
			{
				return;
			}

            register.AddItem(ListViewCommands.New);
			register.AddItem(ReportPaneCommands.AddFolder);
			register.AddSeparator();
			base.RegisterToolbarCommands(register);
		}

		protected override bool UpdateCommandText(ListViewCommands command, out string text, out string tooltip)
		{
			// Commands other than New return false with null text, so the default text is kept.
			text = tooltip = null;
            if (command == ListViewCommands.New)
			{
				switch (this.inner.Type)
				{
					case FolderType.Report:
						text = Strings.Command_NewReport;
						tooltip = Strings.Command_NewReport_Tooltip;
						break;
					case FolderType.Style:
						text = Strings.Command_NewStyle;
						tooltip = Strings.Command_NewStyle_Tooltip;
						break;
					case FolderType.Template:
						text = Strings.Command_NewTemplate;
						tooltip = Strings.Command_NewTemplate_Tooltip;
						break;
					default:
						// New has no label for folder types other than Report, Style and Template,
						// and asking for one throws.
						throw new ArgumentOutOfRangeException();
				}
				return true;
			}
			return false;
		}

		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			bool permission= (this.inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify;
			switch (command)
			{
				case ReportPaneCommands.AddFolder:
					return this.CanAddFolder();
				case ReportPaneCommands.AddBookFromFolder:
					BookFolder c = this.Document.RootBookFolder;
					// The && chain binds before ?:. CanAddBook is consulted only for non-built-in
					// report folders when a root book folder exists.
					return this.inner.Type == FolderType.Report && !this.inner.IsBuiltIn && c != null ? c.CanAddBook() : false;
				case ReportPaneCommands.CheckOut:
					// This tests the recursive status flags, so the command is enabled if any item
					// in the subtree matches the filter.
					return permission ? (long)(this.inner.CheckStatusRecursive & CheckStatusFilter.NotCheckedOut) != 0 : false;
				case ReportPaneCommands.CheckIn:
					return permission ? (long)(this.inner.CheckStatusRecursive & CheckStatusFilter.CheckedOutByMe) != 0 : false;
				case ReportPaneCommands.UndoCheckOut:
					// Undo check-out is enabled under exactly the same condition as check-in.
					return permission ? (long)(this.inner.CheckStatusRecursive & CheckStatusFilter.CheckedOutByMe) != 0 : false;
				case ReportPaneCommands.History:
					return permission ? this.Document.IsHistoryEnabled : false;
				case ReportPaneCommands.Export:
					return this.Document.Session.IsDesignerUser;
				case ReportPaneCommands.Import:
					// Import needs both report and folder creation, since a package may contain
					// either.
					return permission && this.CanAddReport() && this.CanAddFolder();
				case ReportPaneCommands.EditPointOfViews:
					return !this.inner.IsBuiltIn && permission && this.inner.Type == FolderType.Report;
				case ReportPaneCommands.Rename:
					return permission && !this.inner.IsBuiltIn && this.inner.CheckStatus != CheckStatus.CheckedOutByOtherUser;
				case ReportPaneCommands.Permissions:
					// Managing permissions depends on the Security right, not Modify.
					return this.inner.CheckStatus != CheckStatus.CheckedOutByOtherUser && (this.inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Security) == AlnoLix.ObjectModel.ObjectPermissionAccess.Security;

				default:
					return base.UpdateCommand(command);
			}
		}

		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.AddFolder:
					this.AddFolder();
					return true;

				case ReportPaneCommands.AddBookFromFolder:
					this.Document.RootBookFolder.AddBook(this.inner);
					return true;

				case ReportPaneCommands.CheckOut:
					this.Document.CheckOut(this.inner,false, true, true);
					this.ActiveObjectChanged();
					return true;

				case ReportPaneCommands.CheckIn:
					// Pending edits in the content pane are saved before the check-in, so they are
					// included in it.
					if (this.Document.Panes.ContentPane.IsSelected(this.inner))
					{
						this.Document.Panes.ContentPane.Save();
					}
					if (this.Document.CheckIn(this.inner, true, true) == ActionResult.Success)
					{
						this.ActiveObjectChanged();
						// ha nézet módban van és publikálva lett
						IReportBase report = this.Document.Panes.ContentPane.OpenedReport;
						if (report != null)
						{
							// After a successful check-in, if the open report is now checked in
							// and lies anywhere under this folder, the panes switch to report
							// view.
							if (report.CheckStatus == CheckStatus.Checked)
							{
								if (this.inner.AllReports.Contains(report))
								{
									this.Document.Panes.Mode = ViewMode.ReportView;
								}
							}
						}
						// ha jelenleg írható, akkor legyen csak olvasható
						if (this.Document.Panes.ContentPane.IsSelected(this.inner) && !this.Document.Panes.ContentPane.ReadOnly)
						{
							this.Document.Panes.ContentPane.ReadOnly = true;
						}
					}
					return true;

				case ReportPaneCommands.UndoCheckOut:
					if (this.Document.UndoCheckOut(this.inner, true, true) == ActionResult.Success)
					{
						// The subtree is refreshed because undoing the check-out can restore
						// earlier children.
						this.Refresh(true);
						this.ActiveObjectChanged();
                        // ha nézet módban van és publikálva lett
						IReportBase report = this.Document.Panes.ContentPane.OpenedReport;
						if (report != null)
						{
							if (report.CheckStatus == CheckStatus.Checked)
							{
								if (this.inner.AllReports.Contains(report))
								{
									this.Document.Panes.Mode = ViewMode.ReportView;
								}
							}
						}
						// ha jelenleg írható, akkor legyen csak olvasható
						if (this.Document.Panes.ContentPane.IsSelected(this.inner) && !this.Document.Panes.ContentPane.ReadOnly)
						{
							this.Document.Panes.ContentPane.ReadOnly = true;
						}
					}
					return true;

				case ReportPaneCommands.History:
					using (ObjectHistoryForm wnd = new ObjectHistoryForm(this.Document.Session.Application.Context))
					{
						wnd.Initialize(this.inner);
						wnd.ShowDialog(Document.Session.Application.Context.MainWindow);
						this.Refresh(true);
					}
					this.ActiveObjectChanged();
					return true;

				case ReportPaneCommands.Export:
					this.Document.Export(this.inner);
					return true;

				case ReportPaneCommands.Import:
                    if (this.Document.ImportPackage(this.inner) == ActionResult.Success)
					{
						this.Refresh(true);
					}
					return true;

				case ReportPaneCommands.EditPointOfViews:
					this.Document.ShowPOVSettings(this.inner, null);
					return true;

				case ReportPaneCommands.Rename:
					// Renaming requires a successful check-out. If it fails, the dialog is not
					// shown.
					if (Document.CheckOut(this.inner, false, true, true) == ActionResult.Success)
					{
						using (RenameForm form = new RenameForm(this.Document.Session.Connection.Connection))
						{
							form.Id = this.inner.ID.ToString();
							form.UniqueName = this.inner.UniqueName;
						    // if there is no localized description, the description has to be reset
						    if (this.inner.LocalizedDescription == null)
						    {
                                this.inner.Description = this.inner.Description;
						    }
							form.SetLocalizedNameAndDescription(this.inner.Name, this.inner.LocalizedDescription);
							
							if (form.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
							{
								bool changed = false;
								// frissítvek van-e a unique-name
								if (string.Compare(this.inner.UniqueName, form.UniqueName) != 0)
								{
									this.inner.UniqueName = form.UniqueName;
									changed = true;
								}
                                //if localized Name has changed, we have to restor the Name
                                if (form.UpdateLocalizedName(inner.Name))
								{
									changed = true;
								}

								if (form.UpdateLocalizedDescription(inner.LocalizedDescription))
								{
									changed = true;
								}

								// updatelnünk kell
								if (changed)
								{
									this.inner.Update();
									this.ActiveObjectChanged();
								}
							}
						} // using
					}
					return true;

				case ReportPaneCommands.Permissions:
					using (ManagePermissionsForm wnd = new ManagePermissionsForm(Document.Session.Connection.Connection, this.inner))
					{
						if (wnd.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
						{
							// ha a built-in folderen módosított, akkor frissítünk
							if (this.inner.IsBuiltIn)
							{
								this.inner.Catalog.Refresh();
							}
							else
							{
								this.inner.Parent.Refresh();
							}
							this.Refresh(true);
							this.ActiveObjectChanged();
						}
					}
					return true;
				default:
					return base.ExecuteCommand(command);
			}
		}

		internal bool CanAddReport()
		{
			// Report creation needs the Create right on the Reports collection, and the folder
			// must not be held by another user.
			return (this.inner.Reports.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Create) == AlnoLix.ObjectModel.CollectionPermissionAccess.Create &&
				   this.inner.CheckStatus != CheckStatus.CheckedOutByOtherUser;
		}

		internal void AddReportLink(IReport report)
		{
			DoAddReport(()=>
							 {
                                 IReportBase res = this.inner.Reports.Add(ReportBase.GetNewReportName(ReportType.ReportLink, report), report);
								 // The style is copied only when the source has one. Otherwise the
								 // link keeps whatever default Add gave it.
								 if(report.Style != null)
								 {
									var link = res as IReportLink;
									link.Style = report.Style;
									res.Update();
								 }
							     return res;
							 });
		}

		internal void AddReportSnapshot(IReport report)
		{
			DoAddReport(()=>
			                 {
                                 var res = this.inner.Reports.AddSnapshot(ReportBase.GetNewReportName(ReportType.ReportSnapshot, report), report, Document.EngineContext);
                                 if(report.Style != null)
                                 {
                                 	res.Style = report.Style;
                                 	res.Update();
                                 }
                                 return res;
			                 });
		}

		internal void AddReportSnapshot(IReportLink report)
		{
			DoAddReport(()=>
			                 {
			                     var res = this.inner.Reports.AddSnapshot(ReportBase.GetNewReportName(ReportType.ReportSnapshot, report), report, Document.EngineContext);
                                 if(report.Style != null)
                                 {
                                 	res.Style = report.Style;
                                 	res.Update();
                                 }
                                 return res;
			                 });
		}

		private void DoAddReport(Func<IReportBase> createReport)
		{
			try
			{
				IReportBase baseObject = null;
				try
				{
					this.StartOperation();
					// An exception here is swallowed and leaves baseObject null. DoAddNode then
					// sees a null CreatedReport and returns false, so no node is added.
					baseObject = createReport();
				}
				catch
				{
				}
				finally
				{
					this.EndOperation();
				}

				// The node is selected first, so the New command that follows runs against this
				// folder.
				this.Document.SelectNode(this.treeNode.ID, true, 0);

				// DoAddReport reuses the generic New command path. It sets addInfo so that
				// DoAddNode takes the report built by createReport instead of opening the creation
				// dialog.
				addInfo = new FolderAddNodeInfo(baseObject);
				ExecuteCommand(ListViewCommands.New);				
			}
			finally
			{
				// addInfo is reset in finally so that every later New command goes back to the
				// interactive path, even if selection or ExecuteCommand throws.
				addInfo = FolderAddNodeInfo.Default;
			}
		}

		private bool CanAddFolder()
		{
			// Folder creation needs the Create right on the Folders collection, under the same
			// check-out rule as reports.
			return (this.inner.Folders.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Create) == AlnoLix.ObjectModel.CollectionPermissionAccess.Create &&
				   this.inner.CheckStatus != CheckStatus.CheckedOutByOtherUser;
		}

		private void AddFolder()
		{
			// For a folder, the node goes straight into name editing after it is added. The report
			// branch of DoAddNode turns this off again.
			this.Document.AddNodeAndEdit = true;
			try
			{
				// The flag makes CanAddNode and DoAddNode create a subfolder instead of a report.
				addInfo = new FolderAddNodeInfo(true);
				ExecuteCommand(ListViewCommands.New);
			}
			finally
			{
				addInfo = FolderAddNodeInfo.Default;
			}
		}
	}
}
