/*
 * Applies member changes to a cube by building one XML document of requests with the Torvodex
 * SimpleModeller transmit API. The document is sent in a single MDSCHEMA_XMLREQUEST schema rowset
 * call on the shared AdomdConnection. ModifyStructure turns each Add or Move item into a dimension
 * request, flags the last request for processing and serializes the document. It then parses the
 * returned XML with the receive API and throws ApplicationException on the first document-level or
 * per-request error. GetDimensionType reads the dimension type from MDSCHEMA_DIMENSIONS exactly as
 * the AS2000 tools do.
 */
using System;
using System.Collections.Generic;

using Microsoft.AnalysisServices.AdomdClient;

using Torvodex.Designer.SimpleModellerAPI.Transmit;

using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
	internal class OlapClientToolsAlea : OlapClientTools
	{
		/// <summary>
		/// Private member to access the OLAP data
		/// </summary>
		private AdomdConnection _adomdConnection;

		/// <summary>
		/// Default constructor for this class
		/// </summary>
		/// <param name="adomdConnection">Olap connection object</param>
		public OlapClientToolsAlea(AdomdConnection adomdConnection)
		{
			// A null connection is rejected here so the methods below can use _adomdConnection
			// directly.
			if (adomdConnection == null)
			{
				throw new System.InvalidOperationException("Unable to use the olap connection object as an AdomdConnection object.");
			}

			this._adomdConnection = adomdConnection;
		}

		/// <summary>
		/// Modifies the structure for the entire list
		/// </summary>
		/// <param name="cubeName">Name of the cube to modify.</param>
		/// <param name="dimensionName">Name of the dimension to modify.</param>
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

			// Remove [ ] from the given dimension name
			if (dimensionName[0] == '[' && dimensionName[dimensionName.Length - 1] == ']')
			{
				// Surrounding brackets are stripped so the transmit API receives the plain name:
				// '[Account]' becomes 'Account' and '[]' becomes an empty name. Since the name was
				// already checked to be non-empty, indexing its first and last character cannot
				// fail.
				dimensionName = dimensionName.Substring(1, dimensionName.Length - 2);
			}

			// Create the document to be transmitted.
			Document document = new Document();

			// Go through the list of data, creating an XML document.
			TraceFormat.Verbose("Creating XML for structure changes", "");
			// The loop is index-based so that the last item can be recognised below.
			for (int index = 0; index < modifyMemberList.Count; index++)
			{
				ModifyMemberData modifyMemberData = modifyMemberList[index];

				// Undo changes made by OLAP engine for safety
				if (modifyMemberData.MemberParentName == string.Empty)
				{
					// Empty parent names are changed to null on the caller's own ModifyMemberData
					// objects, so the change is still visible after this method returns. Only
					// exactly empty strings are replaced, not whitespace.
					modifyMemberData.MemberParentName = null;
				}
				if (modifyMemberData.MemberParentUniqueName == string.Empty)
				{
					modifyMemberData.MemberParentUniqueName = null;
				}

				// Add a request for each member to be modified.
				Request request = document.AddRequest();

				if (modifyMemberData.EditAction == EditAction.Add)
				{
					// Set the values for adding a new member.
					request.Class = Request.ClassType.Dimension;
					// For Add, the new member gets its name, which is also used as its
					// description, and one parent with weight 1.0. It also gets a 'MemberKey'
					// attribute holding MemberID and one attribute per entry in MemberProperties.
					request.Method = Request.MethodType.AddAttributeValue;

					// Add member specific data.
					Torvodex.Designer.SimpleModellerAPI.Transmit.Dimension dimension = request.AddDimension(dimensionName);
					Torvodex.Designer.SimpleModellerAPI.Transmit.Member member = dimension.AddMember();
					member.Name = modifyMemberData.MemberName;
					member.Description = modifyMemberData.MemberName;
					member.AddParent(modifyMemberData.MemberParentName, modifyMemberData.MemberParentUniqueName, 1.0);

					// Create member key
					member.AddAttributeValue("MemberKey", modifyMemberData.MemberID);

					// Add attributes if there are any.
					foreach (KeyValuePair<string, string> memberProperty in modifyMemberData.MemberProperties)
					{
						// MemberProperties is enumerated without a null check, so it must be
						// non-null for Add items.
						member.AddAttributeValue(memberProperty.Key, memberProperty.Value);
					}
				}
				else if (modifyMemberData.EditAction == EditAction.Move)
				{
					// Set the values for moving a member.
					request.Class = Request.ClassType.Dimension;
					// For Move, the member is identified by its unique name rather than its plain
					// name.
					request.Method = Request.MethodType.Move;

					// Add member specific data
					Torvodex.Designer.SimpleModellerAPI.Transmit.Dimension dimension = request.AddDimension(dimensionName);
					Torvodex.Designer.SimpleModellerAPI.Transmit.Member member = dimension.AddMember();
					member.NameUnique = modifyMemberData.MemberUniqueName;

					// If the member is top level then this will move it to note one.
					member.AddParent(
						modifyMemberData.MemberParentName,
						modifyMemberData.MemberParentUniqueName,
						1.0);

					// Remove the member from all of its roll up associations
					member.AddOldParent(null, null);
					// An old parent with no names and RemoveFromAll set asks for the member to be
					// removed from all of its existing parents. AddParent above supplies its new
					// one.
					member.OldParent.RemoveFromAll = true;
				}

				// Only the last request carries Process = true, so a list of three items yields a
				// single processing flag, on the third request. Items that are neither Add nor
				// Move still add a request here with no class or method set.
				if (index == modifyMemberList.Count - 1)
				{
					request.Process = true;
				}
			}

			// Convert the document to an XML string for sending to the OLAP engine.
			string xml = document.SerializeToString();

			TraceFormat.Verbose("Modify Structure XML Request: " + xml, "");

			// Create the restricted collection to use the MDSCHEMA_XMLREQUEST method.
			AdomdRestrictionCollection restrictions = new AdomdRestrictionCollection();

			// Add the restriction to allow for MDSCHEMA_XMLREQUEST to work.
			restrictions.Add("XML", xml);

			// Execute the method to make the change to the structure.
			System.Data.DataSet schema = this._adomdConnection.GetSchemaDataSet("MDSCHEMA_XMLREQUEST", restrictions);

			string resultXml = string.Empty;
			if (schema != null && schema.Tables.Count > 0 && schema.Tables[0].Rows.Count > 0)
			{
				// Only the first cell of the first row holds the reply XML; with no rows,
				// resultXml stays empty.
				resultXml = schema.Tables[0].Rows[0][0].ToString();
			}
			TraceFormat.Verbose("Result from add structure: " + resultXml, "");

			// Verify that the request didn't return an error.
			Torvodex.Designer.SimpleModellerAPI.Receive.Document resultDoc = Torvodex.Designer.SimpleModellerAPI.Receive.Document.DeserializeFromString(resultXml);
			// A document-level error is checked first. After that the first failing request stops
			// the loop, so errors on later requests are not reported. Both cases throw
			// ApplicationException with the error ID and message.
			if (resultDoc.Error != null)
			{
				// Throw an application exception to report the error back to the user.
				throw new ApplicationException(
					"Error modifying structure (" +
					resultDoc.Error.ErrorID +
					"): " + resultDoc.Error.Message);
			}
			foreach (Torvodex.Designer.SimpleModellerAPI.Receive.Request request in resultDoc.RequestList)
			{
				if (request.Error != null)
				{
					// Throw an application exception to report the error back to the user.
					throw new ApplicationException(
						"Error modifying structure (" +
						request.Error.ErrorID +
						"): " + request.Error.Message);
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
			// Same lookup as the AS2000 tools: the result is Unknown unless the first
			// MDSCHEMA_DIMENSIONS row holds a type defined in DimensionTypeEnum.
			DimensionTypeEnum dimensionType = DimensionTypeEnum.Unknown;

			// Create the restricted collection to use the MDSCHEMA_DIMENSIONS method.
			AdomdRestrictionCollection restrictions = new AdomdRestrictionCollection();

			// Add the restriction for the cube name.
			restrictions.Add("CUBE_NAME", cubeName);

			// Add the restriction for the dimension name.
			restrictions.Add("DIMENSION_UNIQUE_NAME", dimensionName);

			// Get the schema.
			System.Data.DataSet schema = this._adomdConnection.GetSchemaDataSet("MDSCHEMA_DIMENSIONS", restrictions);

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

	}
}
