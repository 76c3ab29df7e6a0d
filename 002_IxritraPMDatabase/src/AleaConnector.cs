/*
 * Connects the planning layer to a multidimensional cube server over ADOMD.NET and specializes the
 * base XMLA connector for the Alea formula syntax. Queries run MDX and return the cellset as XML,
 * and metadata reads can swap captions for descriptions. WriteStructureAndData applies a change
 * set in a fixed order: new members, whose IDs come from the model-manager web service, then moved
 * members, then cell values through a top-down spread session. Member formulas are found in two
 * phases: PrepareForMemberFormulas stores the cube's rules in _rulesXPath, and GetMemberFormulas
 * later matches each rule target to member rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.XPath;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Olap;
using Ixritra.PM.Planning;
using Microsoft.AnalysisServices.AdomdClient;
using Convert = Ixritra.PM.Convert;

namespace Ixritra.PM.Database
{
	public class AleaConnector : XMLAConnector
	{
		/// <summary>
		/// Namespace bound to the "Alea" prefix when Target and Formula nodes are selected from the
		/// rules reply; it must match the namespace written into the GetRules request.
		/// </summary>
		public const string AleaUri = "http://www.misag.com";
		/// <summary>
		/// Rules reply parsed by PrepareForMemberFormulas. It is null until that call succeeds, and
		/// while it is null GetMemberFormulas returns without touching any rows.
		/// </summary>
		private XPathDocument _rulesXPath;

		public AleaConnector()
		{
			// This syntax type is what GetMemberFormulas uses to parse each rule target
			// expression.
			_formulaSyntaxType = Expression.SyntaxTypes.Alea;
		}

		public override string GetData(string connectionString, string mdxQuery)
		{
			// Null and empty are both rejected with ArgumentNullException, before any connection
			// is opened.
			if (connectionString == null || connectionString == String.Empty)
			{
				throw new ArgumentNullException("connectionString", "Connection string must not be empty.");
			}

			if (mdxQuery == null || mdxQuery == String.Empty)
			{
				throw new ArgumentNullException("mdxQuery", "MdxQuery must not be empty.");
			}

			AdomdConnection adomdConnection = null;
			XmlReader xmlReader = null;
			string msgHeader = null;
			try
			{
				// The password is stripped from the connection string before it goes into the
				// trace header, which is also reused in the MDX error message below.
				msgHeader = String.Format("Attempting to execute MDX as user={0} with connection string={1} MDXQuery={2}",
					System.Security.Principal.WindowsIdentity.GetCurrent().Name,
					CommunicationException.RemoveConnectionStringPassword(connectionString), mdxQuery);
				TraceFormat.Verbose(msgHeader, "XMLAConnect");

				adomdConnection = new AdomdConnection(connectionString);
				AdomdCommand adomdCommand = new AdomdCommand(mdxQuery, adomdConnection);
				adomdConnection.Open();
				// The cellset comes back as XML and is loaded whole into an XmlDocument, so the
				// result is the full reply as one string.
				xmlReader = adomdCommand.ExecuteXmlReader();
				XmlDocument doc = new XmlDocument();
				doc.Load(xmlReader);

				//Append an xmlns:xsd attribute at the root.
				XmlAttribute nameSpaceAttr = doc.CreateAttribute("xmlns", "xsd", "http://www.w3.org/2000/xmlns/");
				nameSpaceAttr.Value = "http://www.w3.org/2001/XMLSchema";
				doc.FirstChild.Attributes.Append(nameSpaceAttr);

				string ReturnValue = doc.OuterXml;
				return ReturnValue;
			}
			catch (AdomdErrorResponseException exc)
			{
				// Each server error is traced with its code before the exception is rethrown to
				// the caller.
				TraceFormat.Error("AdomdErrorResponse (" + exc.Errors.Count + "): " + exc.Message);
				foreach (AdomdError adomdError in exc.Errors)
				{
					TraceFormat.Error("   AdomdError: " + adomdError.ErrorCode + " - " + adomdError.Message);
				}
				TraceFormat.Exception("", exc);
				throw exc;
			}
			catch (Exception mdxException)
			{
				// A reader in the Error state means reading the server reply failed; its Value
				// holds the details, which are wrapped with the original exception as the inner
				// exception.
				if (xmlReader != null && xmlReader.ReadState == ReadState.Error)
				{
					//MDX parsing error.
					string err = String.Format("MDX error details = {0}\n", xmlReader.Value.ToString());
					InvalidOperationException se = new InvalidOperationException(err, mdxException);

					TraceFormat.Exception(err + msgHeader, se);
					throw se;
				}
				throw mdxException;
			}
			finally
			{
				// Cleanup runs on success and on failure: the reader is closed first, then the
				// connection is closed if still open, and it is disposed whenever it was created.
				if (xmlReader != null)
				{
					if (xmlReader.ReadState != ReadState.Closed)
					{
						xmlReader.Close();
					}
				}
				if ((adomdConnection != null) && (adomdConnection.State != System.Data.ConnectionState.Closed))
				{
					adomdConnection.Close();
				}
				if (adomdConnection != null)
				{
					adomdConnection.Dispose();
				}
			}
		}

		public override DataSet GetMetaData(string connectionString, string schema, object[] restrictions)
		{
			// The base result is returned unchanged unless descriptions are enabled and at least
			// one table came back.
			DataSet ds = base.GetMetaData(connectionString, schema, restrictions);
			if (_useDescriptions && ds != null && ds.Tables.Count > 0)
			{
				// Trimming and lowercasing make the schema match loose, so " Dimensions " selects
				// the DIMENSION_CAPTION column; other schemas return the base result untouched.
				schema = schema.ToLower().Trim();
				string descriptionColName = string.Empty;
				if (schema == "dimensions")
					descriptionColName = "DIMENSION_CAPTION";
				else if (schema == "hierarchies")
					descriptionColName = "HIERARCHY_CAPTION";
				else
					return ds;

				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					dr.BeginEdit();
					// Each row's caption is overwritten with its DESCRIPTION value.
					dr[descriptionColName] = dr["DESCRIPTION"];
					dr.EndEdit();
				}
				// AcceptChanges leaves the edited rows in the Unchanged state, so the caption swap
				// does not show up as a pending change.
				ds.AcceptChanges();
			}
			return ds;
		}

		/// <summary>
		/// Write Data and Structure changes to an Alea cube
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cubeName"></param>
		/// <param name="changes"></param>
		public override void WriteStructureAndData(string connectionString, string cubeName, DataSet changes,
			string mmsURL, CredentialCache mmsCredCache)
		{
			try
			{
				// Filled by AddNewMembers with temporary reference name to assigned member name;
				// MoveMembers reads it, so adding must come before moving for a moved member to
				// hang under a newly added parent.
				Hashtable newMemberTable = new Hashtable();

				DataTable addedTable = changes.Tables["NewMembers"];
				if (addedTable != null && (addedTable.Rows.Count != 0))
				{
					AddNewMembers(connectionString, cubeName, addedTable, ref newMemberTable, mmsURL, mmsCredCache);
				}
				DataTable movedTable = changes.Tables["MovedMembers"];
				if (movedTable != null && (movedTable.Rows.Count != 0))
				{
					MoveMembers(connectionString, cubeName, movedTable, newMemberTable);
				}

				// Cell values are written last, after every structure change has been applied.
				if (changes.Tables.Contains("Data"))
				{
					SaveData(connectionString, cubeName, changes.Tables["Data"]);
				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("An exception occurred in WriteStructureAndData: ", ex);
				// The exception is traced here and rethrown as is.
				throw;
			}
		}

		/// <summary>
		/// Builds one Add edit per row of the new-members table, asks the model-manager service for
		/// each member's ID, and sends the edits in one ModifyStructure call per dimension.
		/// </summary>
		private void AddNewMembers(string connectionstring, string cubeName,
			DataTable newMembersTable, ref Hashtable newMembers, string mmsURL, CredentialCache mmsCredCache)
		{
			// temp - parse temporary member name for parent dimension uniquename and 
			// new reference name

			string newMemberName = null;
			string newMemberParentName = null;
			string parentDimensionName = null;
			string newMemberRefName = null;

			int dotPos = -1;
			int bracClosePos = -1;

			ModelManagerService.ModelManagerService _modelManagerService = null;

			// Without a service URL no member IDs can be obtained, so the method throws before
			// anything is created.
			if (mmsURL != null && mmsURL != string.Empty)
			{
				_modelManagerService = new ModelManagerService.ModelManagerService();
				_modelManagerService.Url = mmsURL;
				_modelManagerService.PreAuthenticate = true;
				_modelManagerService.Credentials = mmsCredCache;								
			}
			else
            {
				throw new System.ApplicationException("Can not save new members. ModelManagerService has not been installed.");
			}

			TraceFormat.Verbose("ModelManagerService created.", "Message");

			// The server name taken from DataSourceInfo is what the ID service receives.
			string fullServerName = GetServerNameFromConnectionString(connectionstring);

			OlapServer us = new OlapServer();
			us.AdomdConnect(connectionstring);

			try
			{
				// addedMemberArray holds member lists and is keyed by parent 
				// dimension name.  This is used to create blocks for  modify structure,
				// since they can't span dimensions.  uniquename parameters must be
				// unique and unexisting, child parameters must be previously created or
				// modified.
				Dictionary<string, List<ModifyMemberData>> addedMemberArray = new Dictionary<string, List<ModifyMemberData>>();

				for (int i = newMembersTable.Rows.Count, j = 0; j < i; j++)
				{

					DataRow dr = newMembersTable.Rows[j];
					ModifyMemberData mmd = new ModifyMemberData();
					mmd.EditAction = EditAction.Add;
					foreach (DataColumn dc in newMembersTable.Columns)
					{
						if (String.Compare(dc.ColumnName, "Name", true) == 0)
						{
							// For "[Account].[Travel]", the first "].[" is at 8, so the dimension
							// is "[Account]"; the name starts at 11 and drops the closing bracket,
							// giving "Travel".
							newMemberName = newMemberRefName = dr[dc.ColumnName].ToString();
							bracClosePos = newMemberName.IndexOf("].[");

							if (bracClosePos != -1)
							{
								parentDimensionName = newMemberName.Substring(0, bracClosePos + 1);
							}
							else
							{
								throw new ArgumentException("The new member name is not in right format.");
							}

							if (!addedMemberArray.ContainsKey(parentDimensionName))
							{
								addedMemberArray.Add(parentDimensionName, new List<ModifyMemberData>());
                            }
							// Edits are grouped by dimension because a single ModifyStructure call
							// covers one dimension.
							addedMemberArray[parentDimensionName].Add(mmd);

							// temp - take member name from string that was format:
							// TempDimRefName.[:aNewMemberName]

							dotPos = newMemberName.LastIndexOf("].[") + 3;
							newMemberName = newMemberName.Substring(dotPos, newMemberName.Length - (dotPos + 1));
							mmd.MemberName = newMemberName;
						}
						else if (String.Compare(dc.ColumnName, "ParentName", true) == 0)
						{
							newMemberParentName = dr[dc.ColumnName].ToString();
						}
						else if (String.Compare(dc.ColumnName, "MEMBER_CAPTION", true) == 0)
						{
							// A non-empty caption replaces the name parsed from the Name column.
							if (dr[dc.ColumnName].ToString().Length != 0)
							{
								mmd.MemberName = dr[dc.ColumnName].ToString();
							}
						}
						else if ((dr[dc.ColumnName] != null) && (dr[dc.ColumnName] != DBNull.Value) && (String.Compare(dc.ColumnName.ToString(), "MEMORDER", true) != 0))
						{
							// Every other non-null column except MEMORDER is passed along as a
							// member property under its column name.
							mmd.MemberProperties.Add(dc.ColumnName, dr[dc.ColumnName].ToString());
						}
					}

					// The ID is requested from the service once per row, after all of that row's
					// columns have been read.
					int newMemberID = _modelManagerService.GetNewMemberID(fullServerName, cubeName,
						parentDimensionName, 3, 3);
					mmd.MemberID = newMemberID.ToString();

					// A parent that is itself a new member is found in newMembers only if its row
					// came earlier in the table; it is then referenced by its new member name,
					// otherwise by the parent unique name as given.
					if (newMembers.Contains(newMemberParentName))
					{
						mmd.MemberParentName = newMembers[newMemberParentName].ToString();
					}
					else
					{
						mmd.MemberParentUniqueName = newMemberParentName;
					}

					// set account values
					Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum dimType =
						us.GetDimensionType("unused", cubeName, parentDimensionName, OlapServerVersion.Version80);
					// Members added to an Accounts dimension get two fixed properties on top of
					// the row's own.
					if (dimType == Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum.Accounts)
					{
						mmd.MemberProperties.Add("AccountTyp", "PE");
						mmd.MemberProperties.Add("Type", "D");
					}

					// The reference name maps to the final member name; Hashtable.Add throws if
					// two rows share the same reference name.
					newMembers.Add(newMemberRefName, mmd.MemberName);
				}

				foreach (string parentDimensionUName in addedMemberArray.Keys)
				{

					// Do the new members for this dimension
					us.ModifyStructure("unused", cubeName, parentDimensionUName,
						addedMemberArray[parentDimensionUName], OlapServerVersion.Version80);
				}
			}
			finally
			{
				// The server session is disconnected and disposed even when adding fails.
				us.AdomdDisconnect();
				us.Dispose();
			}
		}

		/// <summary>
		/// Builds one Move edit per row, with the parent resolved against members added earlier in
		/// the same change set, and sends one ModifyStructure call per dimension.
		/// </summary>
		private void MoveMembers(string connectionString, string cubeName, DataTable movedMembersTable, Hashtable newMembers)
		{
			string memberUName = null;
			string dimensionUName = null;

			Dictionary<string, List<ModifyMemberData>> modArray = new Dictionary<string, List<ModifyMemberData>>();

			foreach (DataRow dr in movedMembersTable.Rows)
			{
				ModifyMemberData mmd = new ModifyMemberData();
				mmd.EditAction = EditAction.Move;
				foreach (DataColumn dc in movedMembersTable.Columns)
				{
					if (String.Compare(dc.ColumnName, "Name", true) == 0)
					{
						memberUName = dr[dc.ColumnName].ToString();
						int blpos = memberUName.IndexOf("[");
						int brpos = memberUName.IndexOf("].");
						// The dimension key has no brackets here: "[Account].[Travel]" gives blpos
						// 0 and brpos 8, so the key is "Account".
						dimensionUName = memberUName.Substring(blpos + 1, (brpos - blpos) - 1);
						mmd.MemberUniqueName = memberUName;

						if (!modArray.ContainsKey(dimensionUName))
						{
							modArray.Add(dimensionUName, new List<ModifyMemberData>());
                        }
						modArray[dimensionUName].Add(mmd);
					}
					else if (String.Compare(dc.ColumnName, "ParentName", true) == 0)
					{
						string parentName = dr[dc.ColumnName].ToString();
						// Parent lookup follows the same rule as in AddNewMembers.
						if (newMembers.Contains(parentName))
						{
							mmd.MemberParentName = newMembers[parentName].ToString();
						}
						else
						{
							mmd.MemberParentUniqueName = parentName;
						}
					}
					else if ((dr[dc.ColumnName] != null) && (dr[dc.ColumnName] != DBNull.Value) && (String.Compare(dc.ColumnName.ToString(), "MEMORDER", true) != 0))
					{
						mmd.MemberProperties.Add(dc.ColumnName, dr[dc.ColumnName].ToString());
					}
				}
			}
			{
				// ModifyStructure
				OlapServer us = new OlapServer();
				// One ModifyStructure call is made per dimension key collected above.
				us.AdomdConnect(connectionString);
				foreach (string key in modArray.Keys)
				{
					us.ModifyStructure("unused", cubeName, key, modArray[key],	OlapServerVersion.Version80);
				}
				us.AdomdDisconnect();
			}
		}

		/// <summary>
		/// Writes each row as one cell value: the string columns form the cell coordinates and the
		/// double column gives the value.
		/// </summary>
		private void SaveData(string connectionString, string cubeName, DataTable changedDataTable)
		{
			int dimensionCount = 0;

			// The number of string columns fixes the coordinate array length.
			foreach (DataColumn dc in changedDataTable.Columns)
			{
				if (dc.DataType == typeof(string))
				{
					dimensionCount++;
				}
			}

			{
				AleaTopDownSpread tds = new AleaTopDownSpread();
				tds.BeginTopDownSpread(connectionString, cubeName, null);
				{
					try
					{
						double value = 0;
						// The array is reused for every row; each row overwrites all of its
						// entries, in the table's column order.
						string[] cellIndex = new string[dimensionCount];

						foreach (DataRow dr in changedDataTable.Rows)
						{
							int i = 0;
							foreach (DataColumn dc in changedDataTable.Columns)
							{
								if (dc.DataType == typeof(string))
								{
									cellIndex[i] = dr[dc.ColumnName].ToString();
									i++;
								}
								else if (dc.DataType == typeof(double))
								{
									value = (Convert.ToDouble(dr[dc.ColumnName]));
								}
							}
							// One spread call per row, with the coordinates and value taken from
							// that row.
							tds.TopDownSpread(cellIndex, value, -1);
						}
						// The session is ended only after all rows have been written; any
						// exception cancels the session instead and is rethrown.
						tds.EndTopDownSpread();
					}
					catch (Exception)
					{
						tds.CancelTopDownSpread();
						throw;
					}
				}
			}
		}

		protected override void PrepareForMemberFormulas(CredentialCache mmsCredCache, string mmsURL, string connectionString, string cube)
		{
			// Clearing first means that a failed fetch leaves no rules from an earlier cube.
			_rulesXPath = null;

			// The request asks for the rules of the named cube.
			string xmlRequest = string.Format("<Alea:Document xmlns:Alea=\"http://www.misag.com\"><Alea:Request RequestID=\"1\" Class=\"Cube\"" +
				" Method=\"GetRules\"><Alea:Cube Name=\"{0}\"/></Alea:Request></Alea:Document>", cube);

			AdomdConnection conn = null;
			try
			{
				conn = new AdomdConnection(connectionString);
				conn.Open();
				AdomdRestrictionCollection renamedRestrictions = new AdomdRestrictionCollection();
				renamedRestrictions.Add("XML", xmlRequest);
				// The XML request travels as the XML restriction of the MDSCHEMA_XMLREQUEST schema
				// rowset, and the reply comes back as a DataSet.
				DataSet ds = conn.GetSchemaDataSet("MDSCHEMA_XMLREQUEST", renamedRestrictions);
				conn.Close();
				string xml = string.Empty;
				if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// The reply XML is taken from the first cell of the first row.
					xml = ds.Tables[0].Rows[0][0].ToString();
                }
				StringReader sr = new StringReader(xml);
				_rulesXPath = new XPathDocument(sr);
				sr.Close();
            }
			catch (Exception exc)
			{
				// Errors are logged and not rethrown, so formula lookup just yields nothing when
				// the rules can't be read or parsed.
				TraceFormat.Exception("There was an error getting Alea rules: " + exc.Message, exc);
				if (conn != null && (conn.State == ConnectionState.Open))
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Matches each rule target that names a single member of this dimension and copies the
		/// rule's formula into the MemberFormula column of the matching rows.
		/// </summary>
		protected override void GetMemberFormulas(AdomdConnection conn, string serverName, string cubeName, DataView dvMems, string dimUniquename)
		{
			if (_rulesXPath == null)
				return;

			try
			{
				// FindRows searches on the sort key, so the view must be sorted by MEMBER_NAME
				// before the lookups.
				dvMems.Sort = "MEMBER_NAME";
				XPathNavigator foo = _rulesXPath.CreateNavigator();
				XmlNamespaceManager nsman = new XmlNamespaceManager(foo.NameTable);
				nsman.AddNamespace("Alea", AleaUri);

				XPathNodeIterator it = foo.Select("//Alea:Target", nsman);
				while (it.MoveNext())
				{
					string val = it.Current.Value;

					Expression ex = new Expression();
					ex.LoadExpression(val, _formulaSyntaxType);
					List<ExpressionElement> exElem = ex.GetExpressionElements();
					// Only targets whose outermost element is a one-parameter UniqueNameFmt (UN)
					// operator are used. Other rule targets are skipped.
					if (exElem[exElem.Count - 1].Type == ExpressionElement.ElementTypes.Operator
						&& ((ExpressionOperator)exElem[exElem.Count - 1]).ID == Expression.SupportedOperators.UniqueNameFmt
						&& ((ExpressionOperator)exElem[exElem.Count - 1]).ParameterCount == 1)
					{
						ExpressionElement ee = ((ExpressionOperator)exElem[exElem.Count - 1]).GetParameterObject(0);
						string dimension = dimUniquename;
						// A nested operator carries the dimension as parameter 0 and the member as
						// parameter 1; a bare parameter is a member of the current dimension.
						if (ee is ExpressionOperator)
						{
							dimension = ((ExpressionOperator)ee).GetParameterObject(0).Value.ToString();
							ee = ((ExpressionOperator)ee).GetParameterObject(1);
						}

						string member = ee.Value.ToString();
						if (String.Compare(dimension, dimUniquename, StringComparison.OrdinalIgnoreCase) == 0)
						{
							DataRowView[] rows = dvMems.FindRows(member);
							if (rows != null && rows.Length > 0)
							{
								// The formula is the Formula node that shares a parent with the
								// Target node.
								string targetFormula = it.Current.SelectSingleNode("../Alea:Formula", nsman).Value;
								foreach (DataRowView r in rows)
								{
									r["MemberFormula"] = targetFormula;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception from any target ends the whole loop; rows already set keep their
				// formulas.
				TraceFormat.Warning(String.Format("Error getting formulas for {0}:{1}", dimUniquename, ex.Message.ToString()));
			}
		}

		/// <summary>
		/// Maps the member's weight to an operator string: 0 gives "~", 1 gives "+", -1 gives "-",
		/// and 0.5 gives "+0.5*"; without a weight the result is null.
		/// </summary>
		protected override string GetUnaryOperator(MemberPropertyCollection memberPropertyCollection)
		{
			//retrieve the weight
			MemberProperty i = memberPropertyCollection.Find("MEMBER_WEIGHT");
			if (i != null && i.Value!=null)
			{
				double val = Convert.ToDouble(i.Value);
				if (val == 0)
					return "~";
				else if (val == 1)
					return "+";
				else if (val == -1)
					return "-";
				else return "+" + val.ToString() + "*";
			}
			return null;
		}

		protected override string GetAccountType(MemberPropertyCollection memberPropertyCollection)
		{
			//Account Type is stored in MemberProperty ATT1_ACCOUNTTYP
			MemberProperty at = memberPropertyCollection.Find("ATT1_ACCOUNTTYP");
			// Null when the property is absent or has no value.
			if (at != null && at.Value!=null)
				return at.Value.ToString();
			return null;
		}

		/// <summary>
		/// Returns one entry per operand: the member unique name when the operand belongs to this
		/// dimension and is found, otherwise an empty string. The entries of ops are rewritten in
		/// place.
		/// </summary>
		protected override string[] ConvertFormulaOperandsToUniquenames(string[] ops, DataView dvMems, string dimUniquename)
		{
			dvMems.Sort = "MEMBER_NAME";
			string[] newOps = new string[ops.Length];
			for (int i = 0; i < ops.Length; ++i)
			{
				newOps[i] = string.Empty;
				string tmpDimUname = dimUniquename;
				if (ops[i].Contains("].")) //Contains a dimension uniquename
				{
					// For "[Account].[Travel]" the dimension becomes "[Account]" and the operand
					// becomes "[Travel]".
					tmpDimUname = ops[i].Substring(0, ops[i].IndexOf("].") + 1);
					ops[i] = ops[i].Substring(ops[i].IndexOf("].") + 2);
				}
				if (String.Compare(tmpDimUname, dimUniquename, StringComparison.OrdinalIgnoreCase) == 0)
				{
					string intRef = ops[i];
					// Surrounding brackets are stripped, so "[Travel]" is looked up as "Travel".
					if (intRef[0] == '[' && intRef[intRef.Length - 1] == ']')
						intRef = intRef.Substring(1, intRef.Length - 2);
					// Find depends on the MEMBER_NAME sort set above and returns -1 when there is
					// no match.
					int j = dvMems.Find(intRef);
					if (j >= 0)
					{
						newOps[i] = dvMems[j]["MEMBER_UNIQUE_NAME"].ToString();
					}
				}
			}
			return newOps;
		}

		/// <summary>
		/// Overrides default QueryViz's GetServerNameFromConnectionString(string dsName)
		/// QueryViz returns a complete db server name including ".dbo" 
		/// if the data source parameter doesn't contain "\".  Alea does not
		/// use ".dbo" in the database name.
		/// </summary>
		protected override string GetServerNameFromConnectionString(string adomdConnectString)
		{
			// Uppercasing makes the key match case-insensitive, and the returned name is uppercase
			// too: "...;DataSourceInfo=srv1;Catalog=c" gives "SRV1".
			adomdConnectString = adomdConnectString.ToUpper();
			int start = adomdConnectString.IndexOf("DATASOURCEINFO");
			start = adomdConnectString.IndexOf("=", start) + 1;
			int end = adomdConnectString.IndexOf(";", start);
			// When DataSourceInfo is the last pair, the value runs to the end of the string.
			if (end == -1)
			{
				end = adomdConnectString.Length;
			}
			string serverName = adomdConnectString.Substring(start, end - start);
			
			return serverName;
		}
	}
}
