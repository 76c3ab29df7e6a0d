/*
 * Applies member changes to an Analysis Services 2000 cube by turning each ModifyMemberData into
 * an ALTER CUBE MDX statement and running it over the shared AdomdConnection. ModifyStructure
 * walks the list in order and calls CreateMDX to build each statement. CreateMDX uses the escaping
 * helpers and AddPropertyChangesToMDX, then ModifyStructure hands the statement to ExecuteMDX,
 * which logs the running Windows identity and a password-masked connection string before executing
 * it. When an add fails because the member already exists, CreateUniqueMemberName supplies a
 * temporary name and the add is retried as a create-and-rename. GetDimensionType reads the
 * dimension's type from the MDSCHEMA_DIMENSIONS schema rowset.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Principal;

using Microsoft.AnalysisServices.AdomdClient;

using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Olap Client Tools AS 2000 is a light-weight wrapper for unmanaged tasks that can be done using an AdomdConnecton to Analysis Services 2000 (AS200)
	/// </summary>
	internal class OlapClientToolsAS2000 : OlapClientTools
	{
		/// <summary>
		/// The maximum length of a plug-in member name.
		/// </summary>
		private const int MaxMemberNameLength = 50;

		/// <summary>
		/// The MDX used to create a member.
		/// </summary>
		private const string CreateMemberMDX = "ALTER CUBE [{0}] CREATE DIMENSION MEMBER {1}.[{2}], KEY='{3}'";

		/// <summary>
		/// The MDX used to create a member and rename another member.
		/// </summary>
		private const string CreateMemberAndRenameMDX = "ALTER CUBE [{0}] CREATE DIMENSION MEMBER {1}.[{2}], KEY='{3}' UPDATE DIMENSION MEMBER {4}, Name='{5}'";

		/// <summary>
		/// The MDX used to update a member's properties.
		/// </summary>
		private const string UpdateMemberPropertiesMDX = "ALTER CUBE [{0}] UPDATE DIMENSION MEMBER {1}";

		/// <summary>
		/// The MDX used to move a member together with its descendants.
		/// </summary>        
		private const string MoveMemberWithDescendentsMDX = "ALTER CUBE [{0}] MOVE DIMENSION MEMBER {1} WITH DESCENDANTS UNDER {2}";

		/// <summary>
		/// The error that is thrown by Analysis services when a member already exists in the dimension.
		/// </summary>
		private const string MemberAlreadyExistsError = "the dimension member already exists";

		/// <summary>
		/// Private member to access the OLAP data
		/// </summary>
		private AdomdConnection _adomdConnection;

		/// <summary>
		/// Default constructor for this class
		/// </summary>
		/// <param name="adomdConnection">Olap connection object</param>
		public OlapClientToolsAS2000(AdomdConnection adomdConnection)
		{
			// A null connection is rejected at construction, so the methods below can use
			// _adomdConnection without checking it again.
			if (adomdConnection == null)
			{
				throw new System.InvalidOperationException(
					"Unable to use the olap connection object as an AdomdConnection object.");
			}

			this._adomdConnection = adomdConnection;
		}

		/// <summary>
		/// Modifies the structure for the entire list
		/// </summary>
		/// <param name="cubeName">Name of the cube.</param>
		/// <param name="dimensionName">Name of the dimension.</param>
		/// <param name="modifyMemberList">List of modifications to save.</param>
		public override void ModifyStructure
		(
			string cubeName,
			string dimensionName,
			List<ModifyMemberData> modifyMemberList
		)
		{
			if (string.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}

			if (string.IsNullOrEmpty(dimensionName))
			{
				throw new ArgumentNullException("dimensionName", "You must specify the dimension name.");
			}

			if (modifyMemberList == null)
			{
				throw new ArgumentNullException("modifyMemberList", "You must specify the modification data.");
			}

			// Modify the member.
			foreach (ModifyMemberData modifyMemberData in modifyMemberList)
			{
				// Get the mdx for this particular action
				string mdx = CreateMDX(cubeName, modifyMemberData, null);

				// Each item is sent as its own command in list order, and an exception ends the
				// loop while items already run stay applied. Errors thrown by CreateMDX above are
				// outside this try and propagate without being traced here.
				try
				{
					// Execute the created MDX.
					ExecuteMDX(_adomdConnection, mdx);
				}
				catch (AdomdErrorResponseException e)
				{
					// Starts true so that every error response is rethrown unless it is a
					// duplicate-member add that the retry below recovers.
					Boolean shouldReThrow = true;

					// Check to see if the create failed because the member already exists. This is a hack because
					// currently there is no way to check to see if the member already exists when performing 
					// member changes via ADOMD.
					if (modifyMemberData.EditAction == EditAction.Add)
					{
						System.Exception innerException = e.GetBaseException();
						// GetBaseException gives the innermost exception, and its message is
						// matched case-insensitively as a substring, so 'The Dimension Member
						// Already Exists.' counts as a match.
						if (innerException.Message.ToLower().IndexOf(MemberAlreadyExistsError.ToLower(), 0) >= 0)
						{
							// Create a member that does not already exist.
							string temporaryMemberName = CreateUniqueMemberName(modifyMemberData.MemberName);

							// Get the new mdx for this particular action
							string temporaryMemberNameMdx = CreateMDX(cubeName, modifyMemberData, temporaryMemberName);

							// Execute the created temporary
							try
							{
								// The retry creates the member under the temporary name and, in
								// the same statement, renames the member at MemberUniqueName to
								// MemberName. For MemberName 'Sales' the newly created member is
								// named 'Sales Copy(<guid>)'.
								ExecuteMDX(_adomdConnection, temporaryMemberNameMdx);

								// Only a successful retry clears the flag, so the original error
								// response is swallowed in just that case and the loop moves on to
								// the next item.
								shouldReThrow = false;
							}
							catch (Exception ex)
							{
								// The original create failed, but we still need to throw an exception.  Make sure the original exception
								// is logged, but make sure we throw the exception for the failure that actaully happened, which is i.e.
								// the second one, which would be the "Create" of the temporary member name.
								TraceFormat.Exception(@"Attempt to add member with name [" + modifyMemberData.MemberName + @"] failed.", e);
								TraceFormat.Exception(@"Attempt to update member with name [" + modifyMemberData.MemberName + @"] also failed.", ex);
								// This bare throw rethrows the retry's exception, not the first
								// one. Both exceptions are traced beforehand so neither is lost
								// from the log.
								throw;
							}
						}
					}

					if (shouldReThrow == true)
          {
            // Rethrows the original error response unchanged, keeping its stack trace.
            throw;
          }
				}
				catch (Exception e)
				{
					// Exceptions raised inside the catch block above do not reach this handler.
					// Only other failures from the first ExecuteMDX are traced here together with
					// their MDX.
					TraceFormat.Exception("Error occurred while modifying the structure. mdx=[" + mdx + "]", e);
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the dimension type for the given Dimension.
		/// </summary>
		/// <param name="cubeName">Name of the cube.</param>
		/// <param name="dimensionName">Name of the dimension.</param>
		/// <returns>Dimension type of the given dimension.</returns>
		public override DimensionTypeEnum GetDimensionType(string cubeName, string dimensionName)
		{
			// Returned as is when the schema rowset has no rows or reports a type that
			// DimensionTypeEnum does not define.
			DimensionTypeEnum dimensionType = DimensionTypeEnum.Unknown;

			// Create the restricted collection to use the MDSCHEMA_DIMENSIONS method.
			AdomdRestrictionCollection restrictions = new AdomdRestrictionCollection();

			// Add the restriction for the cube name.
			restrictions.Add("CUBE_NAME", cubeName);

			// Add the restriction for the dimension name.
			restrictions.Add("DIMENSION_UNIQUE_NAME", dimensionName);

			// Get the schema.
			System.Data.DataSet schema = this._adomdConnection.GetSchemaDataSet("MDSCHEMA_DIMENSIONS", restrictions);

			// Only the first row of the first table is read; any further rows are ignored.
			if (schema != null && schema.Tables.Count > 0 && schema.Tables[0].Rows.Count > 0)
			{
				int type = Ixritra.PM.Convert.ToInt32(schema.Tables[0].Rows[0]["DIMENSION_TYPE"]);

				// Check to see that the given value falls within the enum's range.
				if (Enum.IsDefined(typeof(DimensionTypeEnum), type) == true)
				{
					// The given value is in the enum's range so it is valid.  Cast it accordingly.
					dimensionType = (DimensionTypeEnum)type;
				}
			}

			return dimensionType;
		}

		/// <summary>
		/// Gets the mdx using the given parameters.
		/// </summary>
		/// <param name="cubeName">The name of the cube to add the member to.</param>
		/// <param name="modifyMemberData">The contents of the new member.</param>
		/// <param name="temporaryName">The temporary name.</param>
		/// <returns>Returns the mdx for the given parameters.</returns>
		private string CreateMDX(string cubeName, ModifyMemberData modifyMemberData, string temporaryName)
		{
			if (string.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}

			if (modifyMemberData == null)
			{
				throw new ArgumentNullException("modifyMemberList", "You must specify the modification data.");
			}

			// Create the mdx to add.
			string mdx = null;
			// Each action maps to one statement template. Add and Edit also get property
			// assignments appended, while Move gets none.
			switch (modifyMemberData.EditAction)
			{
				case EditAction.Add:
					{
						// Without a temporary name the member is created under its own name: cube
						// 'Budget', parent [Account].[All], name 'Cash' and ID 7 give ALTER CUBE
						// [Budget] CREATE DIMENSION MEMBER [Account].[All].[Cash], KEY='7'. Parent
						// and member unique names are inserted unescaped, so they must already be
						// valid MDX unique names.
						if (string.IsNullOrEmpty(temporaryName))
						{
							mdx = string.Format
							(
								CreateMemberMDX,
								EscapeIdentifier(cubeName),
								modifyMemberData.MemberParentUniqueName,
								EscapeIdentifier(modifyMemberData.MemberName),
								EscapeSpecialCharacters(System.Convert.ToString(modifyMemberData.MemberID))
							);
						}
						else
						{
							// With a temporary name the new member takes that name and the member
							// at MemberUniqueName is renamed to MemberName. The rename value sits
							// inside quotes, so it is quote-escaped rather than bracket-escaped.
							mdx = string.Format
							(
								CreateMemberAndRenameMDX,
								EscapeIdentifier(cubeName),
								modifyMemberData.MemberParentUniqueName,
								EscapeIdentifier(temporaryName),
								EscapeSpecialCharacters(System.Convert.ToString(modifyMemberData.MemberID)),
								modifyMemberData.MemberUniqueName,
								EscapeSpecialCharacters(modifyMemberData.MemberName)
							);
						}

						// Property assignments are appended after the whole statement, so in the
						// rename form they follow the Name='...' clause.
						mdx = AddPropertyChangesToMDX(mdx, modifyMemberData);
					}
					break;

				case EditAction.Edit:
					{
						mdx = string.Format(
							UpdateMemberPropertiesMDX,
							EscapeIdentifier(cubeName),
							modifyMemberData.MemberUniqueName);

						mdx = AddPropertyChangesToMDX(mdx, modifyMemberData);
					}
					break;

				// Moves the member and all its descendants under MemberParentUniqueName; any
				// property changes on the item are not applied for a move.
				case EditAction.Move:
					{
						mdx = string.Format(
							MoveMemberWithDescendentsMDX,
							EscapeIdentifier(cubeName),
							modifyMemberData.MemberUniqueName,
							modifyMemberData.MemberParentUniqueName);
					}
					break;

				default:
					// Any other action value is rejected here instead of producing empty MDX.
					throw new System.InvalidOperationException("Unknown state [" + modifyMemberData.EditAction + "] found while attempting to create MDX.");
			}

			return mdx;
		}

		/// <summary>
		/// Executes the given mdx.
		/// </summary>
		/// <param name="adomdConnection">The connection to the olap database.</param>
		/// <param name="mdx">The mdx to execute.</param>
		private void ExecuteMDX(AdomdConnection adomdConnection, string mdx)
		{
			if (string.IsNullOrEmpty(mdx))
			{
				throw new ArgumentNullException("mdx", "The mdx to add properties to cannot be empty.");
			}

			if (adomdConnection == null)
			{
				throw new ArgumentNullException("adomdConnection", "The adomdConnection object cannot be null.");
			}

			AdomdCommand adomdCommand = new AdomdCommand();
			try
			{
				// The log records the Windows identity of the running process and the connection
				// string with its password values masked by MaskPassword.
				string logMessage = string.Format
				(
					"Attempting to execute MDX as user={0} with connection string={1} mdx={2}",
					"[" + WindowsIdentity.GetCurrent().Name + "]",
					"[" + MaskPassword(adomdConnection.ConnectionString) + "]",
					"[" + mdx + "]"
				);
				TraceFormat.Verbose(logMessage, "OlapCli2000");

				adomdCommand.Connection = adomdConnection;
				adomdCommand.CommandText = mdx;
				// Runs the statement without reading any result; failures surface as exceptions
				// from this call.
				adomdCommand.ExecuteNonQuery();
			}
			catch (AdomdException e)
			{
				// Both handlers only trace and rethrow, so callers still see the original
				// exception type.
				TraceFormat.Exception("Adomd error occurred. " + e.Message, e);
				throw;
			}
			catch (Exception e)
			{
				TraceFormat.Exception("An unknown exception occurred." + e.GetType() + ";" + e.Message, e);
				throw;
			}
		}

		/// <summary>
		/// Adds property changes to the given mdx string.
		/// </summary>
		/// <param name="mdx">The mdx to add the properties to.</param>
		/// <param name="modifyMemberData">The modification data to add to the mdx.</param>
		/// <returns>A string of mdx that has all the given changes.</returns>
		private string AddPropertyChangesToMDX(string mdx, ModifyMemberData modifyMemberData)
		{
			if (string.IsNullOrEmpty(mdx))
			{
				throw new ArgumentNullException("mdx", "The mdx to add properties to cannot be empty.");
			}

			if (modifyMemberData == null)
			{
				throw new ArgumentNullException("modifyMemberList", "You must specify the modification data.");
			}

			// Take every attribute for the member and add it to the mdx.
			if (modifyMemberData.MemberProperties != null)
			{
				// Each key/value pair becomes ", [key]='value'" appended to the statement in
				// enumeration order. For key 'Note' and value O'Neil the added text is ,
				// [Note]='O''Neil'.
				System.Collections.IDictionaryEnumerator i = modifyMemberData.MemberProperties.GetEnumerator();
				// Both branches produce the same form. Non-strings go through Convert.ToString, so
				// a null value becomes an empty quoted string ''.
				while (i.MoveNext() == true)
				{
					// Get the type of this attribute.
					if (i.Value is string)
					{
						// The attribute is a string, so add it using a string key character ('), include the key character in the value.
						mdx += ", [" + EscapeIdentifier(System.Convert.ToString(i.Key)) + "]='" + EscapeSpecialCharacters(i.Value.ToString()) + "'";
					}
					else
					{
						// The attribute is not a string, so add its text form with quotes escaped.
						mdx += ", [" + EscapeIdentifier(System.Convert.ToString(i.Key)) + "]='" + EscapeSpecialCharacters(System.Convert.ToString(i.Value)) + "'";
					}
				}
			}

			return mdx;
		}

		/// <summary>
		/// Escapes all special characters for the ADOMD connection.
		/// </summary>
		/// <param name="inputString">The input string to escape.</param>
		/// <returns>A string in an escaped format.</returns>
		private string EscapeSpecialCharacters(string inputString)
		{
			// Only single quotes are escaped.
			return inputString.Replace("'", "''");
		}

		/// <summary>
		/// Escapes a name that is placed between square brackets.
		/// </summary>
		/// <param name="inputString">The name to escape.</param>
		/// <returns>The name with closing brackets doubled.</returns>
		private string EscapeIdentifier(string inputString)
		{
			// Doubling ']' keeps a name such as 'A]B' inside one bracketed identifier: [A]]B].
			// Null passes through as null, whereas EscapeSpecialCharacters needs a non-null input.
			return inputString == null ? null : inputString.Replace("]", "]]");
		}

		/// <summary>
		/// Hides the password of the given connection string.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <returns>The connection string without the password value.</returns>
		private static string MaskPassword(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				return connectionString;
			}

			// Replaces every password or pwd key=value pair, in any letter case, up to the next
			// semicolon. 'Data Source=x;Password = abc;' becomes 'Data Source=x;Password=*****;',
			// and $1 keeps the key's original casing.
			return Regex.Replace(connectionString, @"(password|pwd)\s*=\s*[^;]*", "$1=*****", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Creates a unique member name for the given member.
		/// </summary>
		/// <param name="originalName">The original name.</param>
		/// <returns>A string containing a unique temporary name.</returns>
		private string CreateUniqueMemberName(string originalName)
		{
			// Build a unique suffix for the temporary member name.
			string copyText = string.Format("Copy({0})", Guid.NewGuid().ToString());
			// Guid.ToString() gives 36 characters, so copyText is 'Copy(' + 36 + ')' = 42
			// characters. With the separating space that makes 43, below the limit of 50, so this
			// check does not fire with the current constants.
			if ((copyText.Length + 1) >= MaxMemberNameLength)
			{
				// String is longer than the maximum substring.  We cannot create a temporary member name, since temporary name is longer
				// than the maximum member name.
				throw new System.InvalidOperationException(
					"Unable to generate a new unique member name because the maximum size of a member name is too small."
				);
			}

			// Get the size of the new string.
			string newMemberName = null;
			// The +1 counts the space placed between the name and the suffix.
			int desiredMemberNameLength = originalName.Length + copyText.Length + 1;
			if (desiredMemberNameLength > MaxMemberNameLength)
			{
				// We need to remove some of the characters to make the member name acceptable.
				int memberLengthToRemove = desiredMemberNameLength - MaxMemberNameLength;
				// Trims the original name from its end. For a 20-character name the desired length
				// is 20 + 42 + 1 = 63, so 13 characters are cut, leaving 7 and a final name of
				// exactly 50. originalName must not be null.
				originalName = originalName.Substring(0, originalName.Length - memberLengthToRemove);
			}

			// Create the temporary name
			newMemberName = originalName + " " + copyText;

			return newMemberName;
		}
	}
}
