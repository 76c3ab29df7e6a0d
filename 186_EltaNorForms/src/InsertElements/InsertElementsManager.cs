using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.ObjectModel;
using EltaNor.ObjectProperties;
using EltaNor.OlapObjectModel;
using EltaNor.SecurityObjectModel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace EltaNor.Forms.InsertElements
{
	/// <summary>
	/// Turns elements taken from a data object into text for insertion, either from preview-pane
	/// XML or from an OLAP tree node.
	/// </summary>
	public class InsertElementsManager
	{
		/// <summary>
		/// Returns true when text was produced; converted is empty on every false return.
		/// </summary>
		public static bool GetConvertedData(InsertElementsInfo info, out string converted)
		{
			converted = string.Empty;

			// Ctrl held => silent mode, the picked elements are converted without showing the Insert Elements form
			bool silent = false;
			// Equality, not a flag test, so Ctrl combined with Shift or Alt still shows the form.
			if (Control.ModifierKeys == Keys.Control) {
				silent = true;
			}

			// Preview-pane data is tried first; OLAP pane data is only looked at when the preview
			// path returns false.
			if (GetConvertedPreviewPaneData(info, ref converted, silent))
				return true;
				
			if (GetConvertedOlapPaneData(info, ref converted, silent))
				return true;
				
			// Returns true with converted left empty, so callers cannot tell an empty result from
			// a converted one by the return value alone.
			if (info.ShowOlapBrowser)
				return true;
				
			return false;
		}
		
		
		
		    // preview Pane	
		#region Editor with preview pane
		private static bool GetConvertedPreviewPaneData(InsertElementsInfo info, ref string converted, bool silent)
		{
			if (!ContainsPreviewPaneData(info.Data))
				return false;
			
			// store preview pane data
			string previewXmlData = (string)info.Data.GetData("PreviewXML");
			QuateTo.Tools.Xml.XmlLoader loader = new QuateTo.Tools.Xml.XmlLoader(previewXmlData, false);
			
			// Only a root named Elements is handled; any other root falls through to the OLAP pane
			// path.
			if (!loader.NodeName.Equals("Elements"))
				return false;
								
			// Load the element type: <Elements Count="2">
			loader.SelectElement("Elements");
			int elementsCount;
			if (loader.ReadAttribute("Count", out elementsCount))
			{
				// Without a Count attribute both options keep the values they already had on info.
				info.DirectionOptionEnabled = elementsCount > 1;
				// Direction only matters for several elements and the name option only for one;
				// with a count of zero both are disabled.
				info.InsertNameOptionEnabled = elementsCount == 1;
			}
			
			// Load the attributes:  <Attributes Count="3">
			loader.SelectElement("Attributes");
				
			int attributesCount;
			loader.ReadAttribute("Count", out attributesCount);

			
			// The array is sized from the Count attribute, so more child elements than Count would
			// index past its end.
			info.Attributes = new string[attributesCount];

			int i = 0;
			loader.ForEachChildElement(() =>
				{
					loader.ReadElement(out info.Attributes[i]);
					i++;
				});
				
			// The loader is put back on Elements so the later loop walks its Element children, not
			// the attributes.
			loader.UnselectElement();
			
			// Execute insert element form
			using (var form = new InsertElementsForm(info))
			{
				// In silent mode the dialog is never shown, so the form's Tag must already hold
				// output data right after construction.
				if (silent || DialogResult.OK == form.ShowDialog(info.AppContext.MainWindow))
				{
					InsertElementsForm.Data outputFormatData = form.Tag as InsertElementsForm.Data;
					
					string delimiter = string.Empty; 
					StringBuilder convertedText = new StringBuilder(1024); 
					
					
					// Initialize the variables used when user wants SubsetExpression
					// if the user wants the SubsetDefinition and the count is more than one we write the "{", 
					// "}" will be written after all elements have been written in the convertedText StringBuilder
					if (outputFormatData.OutputType != InsertElementsForm.OutputType.ObjectName)
					{
						if (outputFormatData.OutputType == InsertElementsForm.OutputType.Horizontal)
						{
							delimiter = "\t";
						}
						else if (outputFormatData.OutputType == InsertElementsForm.OutputType.Vertical)
						{
							delimiter = Environment.NewLine;
						}
						else if (outputFormatData.OutputType == InsertElementsForm.OutputType.SubsetDefinition)
						{
							delimiter = ",";
							// Braces are only written for more than one node, so one element gives
							// a bare name, e.g. "[A]"; two give "{[A],[B]}".
							if (loader.NodesCount > 1)
								convertedText.Append("{");
						}
					}
					
					
					
					// Elements data
					loader.ForEachChildElement(() =>
													{
														#region Element
														
														// Non-Element children such as Attributes are
														// skipped and add no delimiter.
														if (loader.NodeName.CompareTo("Element") != 0)
															return;

														string outValue = string.Empty;

														if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.UniqueName)
														{
															loader.ReadAttribute("UniqueName", out outValue);
															convertedText.Append(outValue);
														}
														else if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.Name)
														{
															loader.ReadAttribute("Name", out outValue);
															convertedText.Append(outValue);
														}
														else if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.Caption)
														{
															loader.ReadAttribute("Caption", out outValue);
															convertedText.Append(outValue);
														}
														//User wants the requested attribute value
														else if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.Attribute)
														{
															// j counts the attribute children of the current
															// element and is compared with the index chosen in
															// the form.
															int j = 0;
															
															// ForEachChildElement contains all elements remaining to be iterated
															// do the following for each element
															/// 		1. Read the attribute
															/// 		2. Increment j
															/// 		3. check if the attribute read equal to the 
															/// 			attribute index chosen by the user
															/// 		4. If attribute index matches return false to stop
															/// 			 iterating remaining elements
															loader.ForEachChildElement(() =>
																{
																	loader.ReadElement(out outValue);
																				
																	//Stop read operation if the requested attribute is read 
																	if (j++ == outputFormatData.AttributeIndex)
																		return false;
																	else
																		return true;
																});
															
															//In case of no match the last value read is used
															convertedText.Append(outValue);
														}
														// A delimiter follows every element and the trailing
														// one is removed after the loop.
														convertedText.Append(delimiter);
														
														#endregion
													});
					if (convertedText.Length > 0)
					{
						// With ObjectName the delimiter is empty, so nothing is removed and the
						// names run together.
						convertedText.Remove(convertedText.Length - delimiter.Length, delimiter.Length);
					}
					
					// If the user wants the SubsetDefinition and the count is more than one then we need to write "}"
					// The total strings not including the parenthesis and delimiter is converted text length
					if ((outputFormatData.OutputType == InsertElementsForm.OutputType.SubsetDefinition) && loader.NodesCount > 1)
					{
						convertedText.Append("}");
					}
					converted = convertedText.ToString();
					return true;
				}
			}
			return false;
		}
		#endregion
		
		
		#region OlapPane Editor
		
		/// <summary>
		/// Converts the members under the first dragged OLAP tree node, or only the node's own name
		/// for ObjectName output.
		/// </summary>
		private static bool GetConvertedOlapPaneData(InsertElementsInfo info, ref string converted, bool silent)
		{
			converted = string.Empty;
			
			if (!ContainsOlapPaneData(info.Data))
				return false;
			
			info.DirectionOptionEnabled = info.InsertNameOptionEnabled = true;
			
			using (InsertElementsForm form = new InsertElementsForm(info))
			{
				if (silent || DialogResult.OK == form.ShowDialog(info.AppContext.MainWindow))
				{
					InsertElementsForm.Data outputFormatData = form.Tag as InsertElementsForm.Data;
					string delimiter = string.Empty;
					
				    StringBuilder convertedText = new StringBuilder(4096);
				    
					// The reader that will go through the elements the user picked
					IMemberDataReader dataReader = null;

				    object data = info.Data.GetData(typeof(ITreeNodeExt2[]).FullName);

				    var nodes = data as ITreeNodeExt2[];
                    // Only the first node is used; an empty array would throw here.
                    ITreeNodeExt2 node = nodes[0];

				    if (node != null)
					{
						IDimension userDataAsDimension = node.UserData as IDimension;
						if (userDataAsDimension != null)
						{
							// A dimension is read through its default hierarchy; when that
							// hierarchy is missing the reader stays null and nothing is produced.
							IHierarchy defaultHierarchy = userDataAsDimension.Hierarchies[userDataAsDimension.DefaultHierarchyUniqueName];
							//getting members of the data given by the dimension node (directly from the repository)
							if (defaultHierarchy != null)
								dataReader = defaultHierarchy.Members;
						}

						IHierarchy userDataAsHierarchy = node.UserData as IHierarchy;
						if (userDataAsHierarchy != null)
						{
							// getting members of the data given by the hierarchy node (directly from the repository)
							dataReader = userDataAsHierarchy.Members;
						}

						IList userDataAsList = node.UserData as IList;
						if (userDataAsList != null)
						{
							// getting members of the data given by the list node (directly from the repository)
							dataReader = userDataAsList.Calculate(false);
						}

						ILevel userDataAsLevel = node.UserData as ILevel;
						if (userDataAsLevel != null)
						{
							//getting members of the data given by the level node (directly from the repository)
							dataReader = userDataAsLevel.Members;
						}

						ISet userDataAsSet = node.UserData as ISet;
						if (userDataAsSet != null)
						{
							// getting members of the data given by the set node (directly from the repository)
							dataReader = userDataAsSet.Members;
						}

					}
				    // Node types other than dimension, hierarchy, list, level and set leave the
				    // reader null and give false.
				    if (dataReader == null)
                        return false;
				
					if (outputFormatData.OutputType == InsertElementsForm.OutputType.Horizontal)
					{
						delimiter = "\t";
					}
					else if (outputFormatData.OutputType == InsertElementsForm.OutputType.Vertical)
					{
						delimiter = Environment.NewLine;
					}
					else if (outputFormatData.OutputType == InsertElementsForm.OutputType.SubsetDefinition)
					{
						delimiter = ",";
						// Braces are always written on this path, even for a single member.
						convertedText.Append("{");
					}
					// This part will just write the object name (single object)
					else if (outputFormatData.OutputType == InsertElementsForm.OutputType.ObjectName)
					{
						// The reader is closed at once because ObjectName output needs no members.
						dataReader.Close();
						// For a plain IOlapObject only Caption and UniqueName return here; other
						// formats fall through to member conversion on the already closed reader.
						IOlapObject userDataAsOlapObject = node.UserData as IOlapObject;
						if (userDataAsOlapObject != null)
						{
							if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.Caption)
							{
								converted = userDataAsOlapObject.DisplayName;
								return true;
							}
							else if (outputFormatData.OutputFormat == InsertElementsForm.OutputFormat.UniqueName)
							{
								converted = userDataAsOlapObject.UniqueName;
								return true;
							}
						}
						IList userDataAsList = node.UserData as IList;
						if (userDataAsList != null)
						{
							// A list is assumed to also implement INamedObject; the cast throws if
							// it does not.
							converted = userDataAsList.UniqueName;
							return true;
						}

					}
					
					if (GetConvertedData(dataReader, outputFormatData.OutputFormat, delimiter, convertedText))
					{
						if (outputFormatData.OutputType == InsertElementsForm.OutputType.SubsetDefinition)
						{
							convertedText.Append("}");
						}
						converted = convertedText.ToString();
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Appends each member in the chosen format followed by the delimiter, then removes the
		/// last delimiter; always returns true.
		/// </summary>
		private static bool GetConvertedData(IMemberDataReader reader, InsertElementsForm.OutputFormat format, string delimiter, StringBuilder converted)
		{
			bool hasMembers = false;
			while (reader.Read())
			{
				hasMembers = true;
				if (format == InsertElementsForm.OutputFormat.Caption)
					converted.Append(reader.MEMBER_CAPTION);
				else if (format == InsertElementsForm.OutputFormat.UniqueName)
					converted.Append(reader.MEMBER_UNIQUE_NAME);
				else if (format == InsertElementsForm.OutputFormat.Attribute)
					converted.Append(reader.Columns.GetEnumerator().Current);
				converted.Append(delimiter);
			}
			// Without members nothing was appended, so removing a delimiter would cut into the
			// opening brace.
			if (hasMembers)
				converted.Remove(converted.Length - delimiter.Length, delimiter.Length);
			// The reader is closed here, so callers must not read from it afterwards.
			reader.Close();
			return true;
		}
		#endregion
		
		
		/// <summary>
		/// True when the data carries either preview-pane XML or a supported OLAP tree node.
		/// </summary>
		public static bool ContainsAllowedData(IDataObject data)
		{
			return ContainsOlapPaneData(data) ||
					ContainsPreviewPaneData(data);
		}
		
		
		private static bool ContainsPreviewPaneData(IDataObject data)
		{
			string value = (string)data.GetData("PreviewXML");
			// A prefix check only; the full XML is parsed later in GetConvertedPreviewPaneData.
			if (value != null && value.StartsWith("<Elements"))
				return true;
			return false;
		}
		
		
		private static bool ContainsOlapPaneData(IDataObject data)
		{

		    object o = data.GetData(typeof(ITreeNodeExt2[]).FullName);
		    if (o == null)
				return false;
			
			// A non-array value under this format name makes nodes null and the index throws.
			var nodes = o as ITreeNodeExt2[];
            ITreeNodeExt2 node = nodes[0];
		    if (node != null)
			{
				// below are the node types that make the insert elements task available
				IDimension userDataAsDimension = node.UserData as IDimension;
				if (userDataAsDimension != null)
					return true;
				
				IHierarchy userDataAsHierarchy = node.UserData as IHierarchy;
				if (userDataAsHierarchy != null)
					return true;
				
				IList userDataAsList = node.UserData as IList;
				if (userDataAsList != null)
					return true;
				
				ILevel userDataAsLevel = node.UserData as ILevel;
				if (userDataAsLevel != null)
					return true;
				
				ISet userDataAsSet = node.UserData as ISet;
				if (userDataAsSet != null)
					return true;
			}
			
			return false;
		}
		
	}
}
