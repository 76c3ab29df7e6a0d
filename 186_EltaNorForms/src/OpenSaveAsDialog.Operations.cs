/*
 * Private helpers of the open/save dialog that fill the lvReports list view with rows for folders,
 * catalog folders, drives and network computers, and translate between report types, file
 * extensions, icon indexes and the entries of the cbType combo box. Filtering compares each file
 * or report extension against the extenstions field and the text of cbType, and XML files are told
 * apart by opening them and scanning for marker elements. FolderChanged turns a requested location
 * into a folder object, refills the view and keeps the back history in selectedFolder and
 * bJustOneRound. Rename and delete act on either catalog objects or the file system, always with a
 * wait cursor that is restored afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

using QuateTo.Tools;
using QuateTo.Controls;
using QuaneRaControls;
using EltaNor.Controls;
using EltaNor.Forms.Resources;
using EltaNor.ObjectModel;
using SharedNetwork;

namespace EltaNor.Forms
{
	public partial class OpenSaveAsDialog : System.Windows.Forms.Form
	{
		#region Private Operations

		/// <summary>
		/// Adds a file-system directory row and returns it. Sub-item Tags 1 to 3 number the detail
		/// columns: type text, last access time formatted with currentCulture, and full path.
		/// </summary>
		private ListViewItem AddFolderItem( DirectoryInfo dir )
		{
			int iImageIndex = GetImageIndexForLocation(dir, false);
		
			// Item.Name is the list view key, so the row can later be found by the directory name.
			ListViewItem item = lvReports.Items.Add(dir.Name, iImageIndex);
			item.Tag = dir;
			item.Name = dir.Name;

			ListViewItem.ListViewSubItem subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_FolderType_Directory);
			subItem.Tag = 1;
			subItem = item.SubItems.Add(dir.LastAccessTime.ToString(currentCulture));
			subItem.Tag = 2;
			subItem = item.SubItems.Add(dir.FullName);
			subItem.Tag = 3;

			return item;
		}

		/// <summary>
		/// Adds a catalog folder row, or returns null without adding anything when
		/// GetImageIndexForLocation gives no image (-1 or below).
		/// </summary>
		private ListViewItem AddFolderItem(IFolder folder)
		{
			int iImageIndex = GetImageIndexForLocation(folder, false);

			if (iImageIndex <= -1)
				return null;

			ListViewItem item = lvReports.Items.Add(folder.LocalizedName, iImageIndex);
			item.Tag = folder;
			item.Name = folder.LocalizedName;

			ListViewItem.ListViewSubItem subItem = null;
			// Local and local-root folders share one type text; the global root and templates
			// folders each get their own.
			switch (folder.FolderType)
			{
				case FolderTypeEnum.ftLocalRoot:
				case FolderTypeEnum.ftLocal:
					subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_FolderType_LocalF);
					break;
				case FolderTypeEnum.ftGlobalRoot:
					subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_FolderType_GlobalF);
					break;
				case FolderTypeEnum.ftTemplates:
					subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_FolderType_TemplatesF);
					break;
			}
			subItem.Tag = 1;
			// Unlike directory rows, column 2 holds the folder description and column 3 its unique
			// name instead of a date and a path.
			subItem = item.SubItems.Add(folder.Description);
			subItem.Tag = 2;
			subItem = item.SubItems.Add(folder.UniqueName);
			subItem.Tag = 3;
			
			return item;
		}

		/// <summary>
		/// Adds a drive row to lvReports and to listMyComputer, or returns null when the drive has
		/// no image; driveIsReady decides the label, the image and whether free space is read.
		/// </summary>
		private ListViewItem AddDrive(DriveInfo drive)
		{
			string sDriveType = "";
			string sDriveLabel = "";

			// If there is nothing in the dvd drive, this call will hang.
			// Therefore the check runs with a timeout of 3 seconds.
			bool driveIsReady = ExecuteWithTimeout<bool>(() => IsDriveReady(drive), 3000);

			// Reading VolumeLabel can still throw on a ready drive, so any failure replaces the
			// label with the inaccessible text; drive types not listed keep an empty type and
			// label.
			try
			{
				switch(drive.DriveType)
				{
					case DriveType.CDRom:
						sDriveType = EltaNor.Forms.Resources.Strings.UIOpenSave_DriveType_DVD;
						sDriveLabel = driveIsReady ? drive.VolumeLabel : EltaNor.Forms.Resources.Strings.UIOpenSave_DVD_Empty;
						break;
					case DriveType.Fixed:
						sDriveType = EltaNor.Forms.Resources.Strings.UIOpenSave_DriveType_HDD;
						sDriveLabel = driveIsReady ? drive.VolumeLabel : EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible;
						break;
					case DriveType.Network:
						sDriveType = EltaNor.Forms.Resources.Strings.UIOpenSave_DriveType_LAN;
						sDriveLabel = driveIsReady ? drive.VolumeLabel : EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible;
						break;
					case DriveType.Removable:
						sDriveType = EltaNor.Forms.Resources.Strings.UIOpenSave_DriveType_Flash;
						sDriveLabel = driveIsReady ? drive.VolumeLabel : EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible;
						break;
				}
			}
			catch
			{
				sDriveLabel = EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible;
			}

			// The readiness flag is passed on, so a ready and a not-ready drive can get different
			// images.
			int iImageIndex = GetImageIndexForLocation(drive, driveIsReady);

			if (iImageIndex > -1)
			{
				ListViewItem item = lvReports.Items.Add(drive.Name, iImageIndex);
				item.Tag = drive;
				item.Name = drive.Name;

				// For a mapped network drive the displayed text becomes the value
				// GetMappedLocations holds for the drive name, while item.Name stays the drive
				// name, so key lookups still work.
				if (drive.DriveType == DriveType.Network)
				{
					IDictionary<string, string> mappedNetworks = GetMappedLocations();
					if (mappedNetworks != null && mappedNetworks.Count > 0)
					{
						if (mappedNetworks.Keys.Contains(drive.Name))
							item.Text = mappedNetworks[drive.Name];
					}
				}

				ListViewItem.ListViewSubItem subItem = item.SubItems.Add(sDriveType);
				subItem.Tag = 1;
				subItem = item.SubItems.Add(sDriveLabel);
				subItem.Tag = 2;

				try
				{
					// Free space is shown in the largest unit that gives a value of at least 1,
					// cut to two decimals. Example: 1325400064 bytes / 1073741824 = 1.2343...
					// gives "1.2343...", the separator is at index 1, the length is above 5, so
					// the text becomes "1.23 GB". Zero or negative space gives "0 bytes".
					if (driveIsReady)
					{
						string sFreeDiskSpace = "";
						long lFreeDiskSpace = drive.AvailableFreeSpace;
						string sSuffix = "GB";
						double dFreeSpace = 0;

						if (lFreeDiskSpace > 0)
						{
							// 1073741824 is 1024^3 and 1048576 is 1024^2, so the units are binary
							// GB, MB and KB.
							dFreeSpace = (lFreeDiskSpace / 1073741824.0);
							if (dFreeSpace < 1)
							{
								sSuffix = "MB";
								dFreeSpace = lFreeDiskSpace / 1048576.0;
								if (dFreeSpace < 1)
								{
									sSuffix = "KB";
									dFreeSpace = lFreeDiskSpace / 1024.0;
								}
							}

							sFreeDiskSpace = dFreeSpace.ToString(currentCulture.NumberFormat);
							if (sFreeDiskSpace.Length > 0)
							{
								// The text is cut only when more than three characters follow the
								// culture's decimal separator.
								int dotIndex = sFreeDiskSpace.IndexOf(currentCulture.NumberFormat.NumberDecimalSeparator);
								if (sFreeDiskSpace.Length > (dotIndex + 4))
									sFreeDiskSpace = sFreeDiskSpace.Substring(0, dotIndex + 3);
							}

							sFreeDiskSpace += " " + sSuffix;
						}
						else
							sFreeDiskSpace = "0 bytes";
						
						subItem = item.SubItems.Add(sFreeDiskSpace);
					}
					else
					{
						subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible);
					}
				}
				catch
				{
					subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible);
				}

				// Whichever branch filled the third column, it is tagged 3 like the other row
				// types.
				subItem.Tag = 3;
				
				listMyComputer.Add(item);
				// The list view is refreshed after each drive, so drives appear one by one while
				// slow drives are still being checked.
				lvReports.Refresh();
				
				return item;
			}
			return null;
		}

		/// <summary>
		/// Adds a network computer row using the image of the MY_NETWORK location; columns are the
		/// computer type, the host name and its comment, and the row is also kept in listMyNetwork.
		/// </summary>
		private ListViewItem AddNetworkComp(SharedComputerInfo sci)
		{
			int iImageIndex = GetImageIndexForLocation(MY_NETWORK, true);
			if (iImageIndex > -1)
			{
				ListViewItem item = lvReports.Items.Add(sci.ComputerName, iImageIndex);
				item.Tag = sci;
				item.Name = sci.ComputerName;

				ListViewItem.ListViewSubItem subItem = item.SubItems.Add(sci.Type);
				subItem.Tag = 1;
				subItem = item.SubItems.Add(sci.HostEntry.HostName);
				subItem.Tag = 2;

				// Reading the comment may throw, in which case the inaccessible text is shown
				// instead.
				try
				{
					subItem = item.SubItems.Add(sci.Comment);
				}
				catch
				{
					subItem = item.SubItems.Add(EltaNor.Forms.Resources.Strings.UIOpenSave_DriveUnAccesible);
				}

				subItem.Tag = 3;
				
				listMyNetwork.Add(item);

				return item;
			}
			return null;
		}

		/// <summary>
		/// Renames whatever object a row carries in its Tag. Catalog folders and reports only
		/// change LocalizedName and call Update, while directories and files are moved on disk. Any
		/// exception is swallowed, so a failed rename leaves the target unchanged without a
		/// message.
		/// </summary>
		private void RenameItem(object target, string newName)
		{
			System.Windows.Forms.Cursor bakCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				if (target is IFolder)
				{
					IFolder folder = target as IFolder;
					folder.LocalizedName = newName;
					folder.Update();
				}
				else if (target is System.IO.DirectoryInfo)
				{
					System.IO.DirectoryInfo folder = target as System.IO.DirectoryInfo;
					string destPath = "";
					// The new directory is placed next to the old one; a separator is added only
					// when the parent path does not already end with a backslash.
					if (folder.Parent != null)
						destPath = folder.Parent.FullName + (folder.Parent.FullName.EndsWith("\\") ? "" : System.IO.Path.DirectorySeparatorChar.ToString()) + newName;
					else
						destPath = folder.Root + newName;

					// An existing destination ends the rename with an information message and no
					// move; the finally block still restores the cursor.
					if (System.IO.Directory.Exists(destPath))
					{
						appContext.Messages.Information(EltaNor.Forms.Resources.Strings.Msg_UIOpenSave_DirectoryAlreadyExists);
						return;
					}

					folder.MoveTo(destPath);
				}
				else if (target is IReport)
				{
					IReport report = target as IReport;
					report.LocalizedName = newName;
					report.Update();
				}
				else if (target is System.IO.FileInfo)
				{
					System.IO.FileInfo fileInfo = target as System.IO.FileInfo;
					
					string destPath = fileInfo.DirectoryName;
					// The original extension is kept: renaming "Q1.xlsx" to "Q2" moves the file to
					// "Q2.xlsx" in the same directory.
					destPath = destPath + (destPath.EndsWith("\\") ? "" : System.IO.Path.DirectorySeparatorChar.ToString()) + newName + Path.GetExtension(fileInfo.Name);
					
					fileInfo.MoveTo(destPath);
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = bakCursor;

			}
		}
		
		#endregion //Private Operations

		#region Private UI Data Tranlation Operations
		/// <summary>
		/// Refills cbType with the choices for a report type and selects one. Every branch of
		/// GetAvailableExtensionsForReportType adds at least one entry, so index 0 always exists.
		/// </summary>
		private void fillReportType(ReportType reportType)
		{
			// Fill the combo box depending on the chosen report type.
			
			cbType.SuspendLayout();
			cbType.Items.Clear();

			ArrayList extensions = GetAvailableExtensionsForReportType(reportType);

			if( extensions.Count > 0 )
			{
				cbType.Items.AddRange( extensions.ToArray() );

				int selectedIndex = 0;

				// The indexes follow the order in which GetAvailableExtensionsForReportType adds
				// the Excel entries: with the newer formats xls, xlsx, xlsm, xlt, xltx, xltm, xml,
				// csv, txt (0 to 8), otherwise xls, xlt, xml, csv, txt (0 to 4). Example: ".csv"
				// selects 7 with the flag and 3 without.
				if( reportType == ReportType.Excel )
				{
					switch ( DefaultExtension )
					{
						case ".xls"  :  selectedIndex = 0;  break;
						case ".xlsx" :  selectedIndex = (bSupportXL2k7Formats ? 1 : 0);  break;
						case ".xlsm" :  selectedIndex = (bSupportXL2k7Formats ? 2 : 0);  break;
						case ".xlt"  :  selectedIndex = (bSupportXL2k7Formats ? 3 : 1);  break;
						// .xlsx, .xlsm, .xltx and .xltm only exist when bSupportXL2k7Formats is
						// set. Without it, they fall back to index 0.
						case ".xltx" :  selectedIndex = (bSupportXL2k7Formats ? 4 : 0);  break;
						case ".xltm" :  selectedIndex = (bSupportXL2k7Formats ? 5 : 0);  break;
						case ".xml"  :  selectedIndex = (bSupportXL2k7Formats ? 6 : 2);  break;
						case ".csv"  :  selectedIndex = (bSupportXL2k7Formats ? 7 : 3);  break;
						case ".txt"  :  selectedIndex = (bSupportXL2k7Formats ? 8 : 4);  break;
						default      :  selectedIndex = 0;  break;
					}
				}

				// Non-Excel report types always select their single entry at index 0.
				cbType.SelectedItem = cbType.Items[selectedIndex];
				cbType.ResumeLayout();
			}
		}
		
		/// <summary>
		/// Builds the combo box entries as "description (*.ext)". The "*" in each entry is what
		/// GetAvailableExtenstionsFromcbType and GetSelectedExtensionIncbType later split on to
		/// recover the extension.
		/// </summary>
		private ArrayList GetAvailableExtensionsForReportType( ReportType rt )
		{
			ArrayList extensions = new ArrayList();

			string ext = "";
			string description = "";

			switch (rt)
			{
				case ReportType.Adhoc:
					ext = ".xml";
					description = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AdHoc;
					extensions.Add(description + " (*" + ext + ")");
					break;
				case ReportType.DataLinkAdhoc:
					ext = ".dar";
					description = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_DataLinkAdHoc;
					extensions.Add(description + " (*" + ext + ")");
					break;
				case ReportType.AleaAdhoc:
					ext = ".alv";
					description = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AleaView;
					extensions.Add(description + " (*" + ext + ")");
					break;
				case ReportType.Excel:
					{
						description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xls;
						extensions.Add(description + " (*.xls)");

						// The newer Excel formats are inserted around .xlt only when
						// bSupportXL2k7Formats is set; fillReportType depends on this exact order.
						if( bSupportXL2k7Formats )
						{
							description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xlsx;
							extensions.Add(description + " (*.xlsx)");

							description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xlsm;
							extensions.Add(description + " (*.xlsm)");
						}

						description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xlt;
						extensions.Add(description + " (*.xlt)");

						if( bSupportXL2k7Formats )
						{
							description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xltx;
							extensions.Add(description + " (*.xltx)");

							description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xltm;
							extensions.Add(description + " (*.xltm)");
						}

						description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xml;
						extensions.Add(description + " (*.xml)");
		
						description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_csv;
						extensions.Add(description + " (*.csv)");

						description = EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_txt;
						extensions.Add(description + " (*.txt)");
					}
					break;
				// Unsupported types get a bare description with no "*", so no extension can be
				// parsed back from it.
				default:
					description = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_Unsupported;
					extensions.Add(description);
					break;
			}

			return extensions;
		}

		/// <summary>
		/// Maps a catalog report to the file extension used for filtering; Excel reports use their
		/// own Extension and fall back to ".xls", and types not listed give an empty string.
		/// </summary>
		private string GetExtensionFromIReport(IReport rep)
		{
			switch (rep.Type)
			{
				case ReportType.Adhoc:
					return ".xml";
				case ReportType.DataLinkAdhoc:
					return ".dar";
				case ReportType.AleaAdhoc:
					return ".alv";
				case ReportType.Excel:
					if (rep != null && !string.IsNullOrEmpty(rep.Extension))
						return rep.Extension;
					else
						return ".xls";
			}

			return "";
		}

		/// <summary>
		/// Checks the content first, so an .xml file with the ad hoc markers is Adhoc and any other
		/// .xml file is Excel. The extension is trimmed and lower-cased before the plain
		/// comparisons.
		/// </summary>
		private ReportType GetReportTypeFromExtension(System.IO.FileInfo file)
		{
			string ext = file.Extension.Trim().ToLowerInvariant();

			if (TestForAdhoc(file))
				return ReportType.Adhoc;
			else if (TestForDataLinkAdhoc(file))
				return ReportType.DataLinkAdhoc;
			else if (ext == ".alv")
				return ReportType.AleaAdhoc;
			else if (	ext == ".xls"  ||
						ext == ".xlsx" ||
						ext == ".xlsm" ||
						ext == ".xlt"  ||
						ext == ".xltx" ||
						ext == ".xltm" ||
						ext == ".xml"  ||
						ext == ".csv"  ||
						ext == ".txt")
				return ReportType.Excel;
			else
				return ReportType.Unknown;
		}
		
		/// <summary>
		/// Opens and scans the whole file, so calling it costs a file read. It returns true only
		/// when a VIEW element appears and a VIEWDEFINITION element appears somewhere after it in
		/// document order, not necessarily as its child.
		/// </summary>
		private bool TestForAdhoc(System.IO.FileInfo file)
		{
			if( !CompareStrings(file.Extension, ".XML", /*bIgnoreCase*/false ))
				return false;

			bool bRetVal = false;
			XmlReader _xmlTextReader = null;
			try 
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ConformanceLevel = ConformanceLevel.Document;
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
				// Comments and whitespace are skipped so that only element nodes need to be
				// tested.
				_xmlTextReader = XmlReader.Create(file.FullName, settings);

				while (_xmlTextReader.Read())
				{
					if( _xmlTextReader.NodeType == XmlNodeType.Element
						&& CompareStrings(_xmlTextReader.Name, "VIEW", /*bIgnoreCase*/false) )
					{
						bRetVal = true;
						break;
					}
				}

				if (bRetVal)
				{
					while (_xmlTextReader.Read())
					{
						if( _xmlTextReader.NodeType == XmlNodeType.Element
							&& CompareStrings(_xmlTextReader.Name, "VIEWDEFINITION", /*bIgnoreCase*/false) )
						{
							_xmlTextReader.Close();
							return true;
						}
					}
				}

				_xmlTextReader.Close();
				return false;
			}
			catch 
			{
				return false;
			}
			finally
			{
				// The finally block also closes the reader when an exception left it open; closing
				// it again after an explicit Close has no further effect.
				if (_xmlTextReader != null)
					_xmlTextReader.Close();
			}
		}

		/// <summary>
		/// Same scan as TestForAdhoc, for .DAR files: a DATALINKVIEW element followed later by a
		/// DATALINKLIST element.
		/// </summary>
		private bool TestForDataLinkAdhoc(System.IO.FileInfo file)
		{
			if (!CompareStrings(file.Extension, ".DAR", false))
				return false;

			bool bRetVal = false;
			XmlReader _xmlTextReader = null;
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ConformanceLevel = ConformanceLevel.Document;
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
				_xmlTextReader = XmlReader.Create(file.FullName, settings);

				while (_xmlTextReader.Read())
				{
					if (_xmlTextReader.NodeType == XmlNodeType.Element
						&& CompareStrings(_xmlTextReader.Name, "DATALINKVIEW", false))
					{
						bRetVal = true;
						break;
					}
				}

				if (bRetVal)
				{
					while (_xmlTextReader.Read())
					{	// Find the central DataLinkList element.
						if ((_xmlTextReader.NodeType == XmlNodeType.Element)
							&& CompareStrings(_xmlTextReader.Name, "DATALINKLIST", false))
						{
							_xmlTextReader.Close();
							return true;
						}
					}
				}

				_xmlTextReader.Close();
				return false;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (_xmlTextReader != null)
					_xmlTextReader.Close();
			}
		}



		/// <summary>
		/// Same scan for .BAR files: a BISVIEW element followed later by a BISLIST element.
		/// </summary>
		private bool TestForBisAdhoc(System.IO.FileInfo file)
		{
			if (!CompareStrings(file.Extension, ".BAR", false))
				return false;

			bool bRetVal = false;
			XmlReader _xmlTextReader = null;
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ConformanceLevel = ConformanceLevel.Document;
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
				_xmlTextReader = XmlReader.Create(file.FullName, settings);

				while (_xmlTextReader.Read())
				{
					if (_xmlTextReader.NodeType == XmlNodeType.Element
						&& CompareStrings(_xmlTextReader.Name, "BISVIEW", false))
					{
						bRetVal = true;
						break;
					}
				}

				if (bRetVal)
				{
					while (_xmlTextReader.Read())
					{	// Find the central BisList element.
						if ((_xmlTextReader.NodeType == XmlNodeType.Element)
							&& CompareStrings(_xmlTextReader.Name, "BISLIST", false))
						{
							_xmlTextReader.Close();
							return true;
						}
					}
				}

				_xmlTextReader.Close();
				return false;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (_xmlTextReader != null)
					_xmlTextReader.Close();
			}
		}



		/// <summary>
		/// Returns the image index for a catalog report and sets the localized type text through
		/// the ref parameter; types not listed get the unsupported text and index 331.
		/// </summary>
		private int GetIconIndexFromIReport(IReport rep, ref string sLocalizedTypeDescriptor)
		{
			switch (rep.Type)
			{
				case ReportType.Adhoc:
					sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AdHoc;
					return 76;
				case ReportType.DataLinkAdhoc:
					sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_DataLinkAdHoc;
					return 18;
				case ReportType.AleaAdhoc:
					sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AleaView;
					return 8;
				case ReportType.Excel:
					sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_Formula;
					return 34;
			}

			sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_Unsupported;
			return 331;
		}

		/// <summary>
		/// File counterpart of GetIconIndexFromIReport. .xml and .dar files count as ad hoc types
		/// only when their content passes the XML test; otherwise .xml falls through to the Excel
		/// group, and anything unmatched gets the unsupported text and index 119.
		/// </summary>
		private int GetIconIndexFromFileInfo(FileInfo fi, ref string sLocalizedTypeDescriptor)
		{
			string lowerCaseExt = fi.Extension.ToLowerInvariant();
			if (TestForAdhoc(fi) && CompareStrings(lowerCaseExt, ".xml", false))
			{
				sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AdHoc;
				return 76;
			}
			else if (TestForDataLinkAdhoc(fi) && CompareStrings(lowerCaseExt, ".dar", false))
			{
				sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_DataLinkAdHoc;
				return 18;
			}
			else
			{
				switch (lowerCaseExt)
				{
					case ".alv":
						sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AleaView;
						return 8;
					// The Excel extensions are listed here so that they are not shown as unsupported and can be opened.
					case ".xls" :
					case ".xlsx":
					case ".xlsm":
					case ".xlt" :
					case ".xltx":
					case ".xltm":
					case ".xml":
					case ".csv":
					case ".txt":
					case ".xlk":
						sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_Formula;
						return 34;
				}
			}
			sLocalizedTypeDescriptor = EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_Unsupported;
			return 119;
		}

		/// <summary>
		/// Gets every extension named in the selected cbType text. Example: "Report (*.xls,
		/// *.xlsx)" splits on "*" into "Report (", ".xls, " and ".xlsx)", giving ".xls" and
		/// ".xlsx"; the first piece is the description and is skipped.
		/// </summary>
		private ArrayList GetAvailableExtenstionsFromcbType()
		{
			ArrayList testExtensions = new ArrayList();
			string[] Temp = cbType.Text.Split("*".ToCharArray());

			for (int i = 1; i < Temp.Length; i++)
				testExtensions.Add(Temp[i].Replace(",", "").Replace(")", "").Trim());

			return testExtensions;
		}

		#endregion //Private UI Data Tranlation Operations
		
		#region Private UI data filtering operations

		/// <summary>
		/// True when the extension matches an entry of extenstions, or when any entry is "." as
		/// produced by "*.*". Empty entries, such as the one left by the ")" after "*.*", are
		/// skipped.
		/// </summary>
		private bool FilterReportsBycbTypeAndExtensionSelection(string reportExt)
		{
			string testExt = "";
			foreach (object ext in extenstions)
			{
				testExt = ext as string;
				if (!string.IsNullOrEmpty(testExt))
				{
					if ((!string.IsNullOrEmpty(reportExt) && CompareStrings(reportExt, testExt, false)
						|| CompareStrings(testExt, ".", false)))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Like FilterReportsBycbTypeAndExtensionSelection, but ad hoc and Excel XML reports both
		/// map to ".xml". When opening, a matching report passes only if its type fits the selected
		/// entry: Excel for the formula XML text, Adhoc for the ad hoc text.
		/// </summary>
		private bool FilterIReportsBycbTypeAndExtensionSelection(EltaNor.ObjectModel.IReport rep)
		{
			string testExt;

			string reportExt = GetExtensionFromIReport(rep);

			// The selected entry is recognized by its localized description together with ".xml",
			// so the test relies on the resource texts appearing in the combo box text.
			bool xmlRequested = cbType.Text.Contains(EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xml)
			&& cbType.Text.ToLowerInvariant().Contains(".xml");
			bool adhocRequested = cbType.Text.Contains(EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AdHoc)
				&& cbType.Text.ToLowerInvariant().Contains(".xml");

			foreach (object ext in extenstions)
			{
				testExt = ext as string;
				if (!string.IsNullOrEmpty(testExt))
				{
					if (!string.IsNullOrEmpty(reportExt) && CompareStrings(reportExt, testExt, false))
					{
						if (!IsSavingDialog
						&& xmlRequested)
						{
							return rep.Type == ReportType.Excel;
						}
						else if (!IsSavingDialog
							&& adhocRequested)
						{
							return rep.Type == ReportType.Adhoc;
						}

						// When saving, or when neither XML entry is selected, any extension match
						// is enough.
						return true;
					}
					else if (CompareStrings(testExt, ".", false))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// File-system version of the filter: .lnk shortcut files always pass so they can be
		/// followed. When opening with an XML entry selected, TestForAdhoc reads each matching .xml
		/// file to decide whether it belongs to the formula or the ad hoc choice.
		/// </summary>
		private bool FilterFilesBycbTypeAndExtensionSelection(System.IO.FileInfo fi)
		{
			string testExt;
			string fileExt = fi.Extension.ToLowerInvariant();

			bool xmlRequested = cbType.Text.Contains(EltaNor.Forms.Resources.Strings.UIOpenSave_FormulaReport_xml)
				&& cbType.Text.ToLowerInvariant().Contains(".xml");
			bool adhocRequested = cbType.Text.Contains(EltaNor.Forms.Resources.Strings.UIOpenSave_ReportType_AdHoc)
				&& cbType.Text.ToLowerInvariant().Contains(".xml");

			if( CompareStrings(fileExt, ".lnk", false))
				return true;

			foreach (object ext in extenstions)
			{
				testExt = ext as string;
				if (!string.IsNullOrEmpty(testExt))
				{
					// Here the "." wildcard is checked before the extension, so "*.*" passes every
					// file, including files without an extension.
					if (CompareStrings(testExt, ".", false))
					{
						return true;
					}
					else if (!string.IsNullOrEmpty(fileExt) && CompareStrings(fileExt, testExt, false))
					{
						if (!IsSavingDialog
							&& xmlRequested)
						{
							return !TestForAdhoc(fi);
						}
						else if (!IsSavingDialog
							&& adhocRequested)
						{
							return TestForAdhoc(fi);
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns only the first extension in the cbType text, or an empty string when there is
		/// none or the entry is "*.*".
		/// </summary>
		private string GetSelectedExtensionIncbType()
		{
			string[] Temp = cbType.Text.Split("*".ToCharArray());
			if (Temp.Length < 2)
				return "";
			string retVal = Temp[1].Replace(",", "").Replace(")", "").Trim();
			if (string.IsNullOrEmpty(retVal) || CompareStrings(retVal, ".", false))
				retVal = "";

			return retVal;
		}

		#endregion //Private UI data filtering operations

		#region Private Operation Data Tranlation Operations

		/// <summary>
		/// Creates a new catalog report of the given type in the folder. Only Excel reports take
		/// the extension; the name is trimmed, and other types return null without creating
		/// anything.
		/// </summary>
		private EltaNor.ObjectModel.IReport CreateIReportInFolder(EltaNor.ObjectModel.IFolder chosenFolder, EltaNor.ObjectModel.ReportType rt, string sName, string sDescription, string sExt)
		{
			switch (rt)
			{
				case ReportType.Excel:
					return chosenFolder.Reports.AddExcelReport(sName.Trim(), sExt, sDescription, null);
				case ReportType.AleaAdhoc:
					return chosenFolder.Reports.AddAleaViewReport(sName.Trim(), sDescription, null);
				case ReportType.Adhoc:
					return chosenFolder.Reports.AddExcelAdhocReport(sName.Trim(), sDescription, null);
				case ReportType.DataLinkAdhoc:
					return chosenFolder.Reports.AddDataLinkAdhocReport(sName.Trim(), sDescription, null);
			}
			return null;
		}

		#endregion //Priate Operation Data Translation Operations

		#region Private Operation Execution Operations

		/// <summary>
		/// Deletes a directory by removing each child first and then the now empty directory
		/// itself; the wait cursor is restored in every case.
		/// </summary>
		private void DeleteDir(DirectoryInfo directory)
		{
			System.Windows.Forms.Cursor bakCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				// Subdirectories are deleted with their contents. Any failure is swallowed, which
				// can leave the directory partly emptied.
				foreach (FileSystemInfo childFile in directory.GetFileSystemInfos())
				{
					DirectoryInfo childDir = childFile as DirectoryInfo;
					if (childDir != null)
						childDir.Delete(true);
					else
						childFile.Delete();
				}

				directory.Delete();
			}
			catch (System.Exception)
			{
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = bakCursor;
			}
		}

		#endregion //Private Operation Execution Operations

		#region Private Navigation Operations

		/// <summary>
		/// Navigates to a location given as a string, drive, shortcut or folder object. Strings
		/// that cannot be resolved stay strings and are handed to FillReportView as they are. A
		/// null result returns early without the UI refresh in finally.
		/// </summary>
		void FolderChanged(object oLocation, bool bJumpBack)
		{
			bool bJustOneRoundForChangedFolder = true;

			if (oLocation is string)
				GetLocationFromString(ref oLocation);
			else if (oLocation is DriveInfo)
				oLocation = (oLocation as DriveInfo).RootDirectory;
			else if (oLocation is OpenSaveAsDialog.ShortcutInfo)
			{
				OpenSaveAsDialog.ShortcutInfo shortcut = oLocation as OpenSaveAsDialog.ShortcutInfo;
				// An invalid shortcut turns into null, which ends the navigation quietly.
				if (shortcut.IsValid == true)
				{
					object targetPath = shortcut.TargetPath;
					GetLocationFromString(ref targetPath);
					oLocation = targetPath;
				}
				else
					oLocation = null;
			}

			try
			{
				if (oLocation == null)
				{
					bJustOneRoundForChangedFolder = false;
					return;
				}

				UncheckLocationButtons();
				CleanColumnsInView();

				// When the view cannot be filled, the failed location is first pushed onto the
				// history and the back handler is run to return to the previous folder. While it
				// runs, bJustOneRound is false, so any FolderChanged call that fails during that
				// time does not start another jump back.
				if (FillReportView(oLocation) == false)
				{
					if (bJustOneRound == true)
					{
						bJustOneRound = false;
						FillPreviousFolders(selectedFolder, oLocation);
						ddbtnBack_Click(null, null);
						bJustOneRound = true;

						return;
					}
				}

				// Navigation caused by going back does not add to the history.
				if (bJumpBack == false)
				{
					FillPreviousFolders(selectedFolder, oLocation);
				}

				selectedFolder = oLocation;
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Runs after every outcome except the null location, including a swallowed
				// exception and the jump-back path, so the address, columns, appearance and
				// buttons match whatever is shown.
				if (bJustOneRoundForChangedFolder == true)
				{
					SetLocationIfChanged();

					UpdateColumnsInView();

					UpdateAppearanceToLocation();

					UpdateButtonStates();
				}
			}
		}
		/// <summary>
		/// Replaces a location string with a resolved object when it can: a string matching the
		/// "&amp;:\\" pattern through FindFolderFromCatalogPathLocalized, "\\name" with one part as
		/// a network computer, a UNC or local path as an existing DirectoryInfo. In every other
		/// case oLocation keeps its original, untrimmed string.
		/// </summary>
		private void GetLocationFromString(ref object oLocation)
		{
			string sLocation = oLocation as string;
			// Whitespace is trimmed first, then any invalid path characters at either end.
			sLocation = sLocation.Trim().Trim(System.IO.Path.GetInvalidPathChars());

			if (string.IsNullOrEmpty(sLocation))
				return;


			if (sLocation != MY_COMPUTER && sLocation != MY_NETWORK)
			{
				if (ContainsSubPath(	  sLocation
									    , "&:\\"
									    , /*caseSensitive*/false))
				{
					// With bFileSystemOnly set, catalog paths are refused with a warning and the
					// location stays a string.
					if (bFileSystemOnly)
					{
						appContext.Messages.Warning(EltaNor.Forms.Resources.Strings.Warning_NoConnection2);
						return;
					}

					oLocation = FindFolderFromCatalogPathLocalized(sLocation);
				}
				else if (sLocation.StartsWith("\\\\"))
				{
					// Example: "\\srv\share" splits into two parts and is opened as a directory if
					// it exists, while "\\srv" has one part and is looked up as a computer by name
					// or IP.
					string[] parts = sLocation.Split(new string[] { @"\" }, System.StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length < 1)
						return;

					if (parts.Length > 1)
					{
						DirectoryInfo dir = new System.IO.DirectoryInfo(sLocation);
						if (dir.Exists)
						{
							oLocation = dir;
							return;
						}
					}
					else
					{
						SharedComputerInfo comp = null;
						if (GetComputerFromIpOrName(sLocation
							, out comp)
							)
						{
							oLocation = comp;
							return;
						}
					}
				}
				else
				{
					DirectoryInfo dir = new System.IO.DirectoryInfo(sLocation);
					if (dir.Exists)
					{
						oLocation = dir;
					}
				}
			}
			// *MY* objects must remain strings. They will be handled downstream in the pipeline.
		}

		#endregion //Private Navigation Operations
		
		#region Private UI Manipulation Operations

		/// <summary>
		/// Disables the delete, level-up, new-folder, back, open/save and default controls,
		/// including their context menu copies.
		/// </summary>
		private void DisableAppropriateButtons()
		{
			btnDelete.Enabled = false;
			cmiDelete.Enabled = false;
			btnLevelUp.Enabled = false;
			btnNewFolder.Enabled = false;
			cmiNewFolder.Enabled = false;
			ddbtnBack.Enabled = false;
			cmiBack.Enabled = false;
			btnOpenSave.Enabled = false;
			checkDefault.Enabled = false;
		}

		/// <summary>
		/// Clears the check mark on every item of the given drop-down collection.
		/// </summary>
		private void UncheckMenuItems(ToolStripItemCollection DropDownItems)
		{
			foreach (ToolStripMenuItem item in DropDownItems)
				item.Checked = false;
		}
		/// <summary>
		/// Checks both the toolbar item and the context menu item for the given View value; other
		/// view items are not unchecked here.
		/// </summary>
		private void CheckViewButtonIcon(int iView)
		{
			switch (iView)
			{
				case (int)View.LargeIcon: // view = 0
					ddbtnViewLargeIcons.Checked = true;
					cmiLargeIcons.Checked = true;
					break;
				case (int)View.Details: // view = 1
					ddbtnViewDetails.Checked = true;
					cmiDetails.Checked = true;
					break;
				case (int)View.SmallIcon: // view = 2
					ddbtnViewSmallIcons.Checked = true;
					cmiSmallIcons.Checked = true;
					break;
				case (int)View.List: // view = 3
					ddbtnViewList.Checked = true;
					cmiList.Checked = true;
					break;
				case (int)View.Tile: // view = 4
					ddbtnViewTile.Checked = true;
					cmiTile.Checked = true;
					break;
			}
		}
	
		/// <summary>
		/// Clears all six location shortcut buttons; FolderChanged calls this before filling the
		/// view for a new location.
		/// </summary>
		private void UncheckLocationButtons()
		{
			btnGlobal.Checked = false;
			btnLocal.Checked = false;
			btnTemplates.Checked = false;
			btnMyComp.Checked = false;
			btnMyDocs.Checked = false;
			btnMyNet.Checked = false;
		}

		#endregion //Private UI Manipulation Operations
	}
}
