using System;
using System.Data;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// A cube of the database; lookups, cell writeback and Alea value entry and spreading all go
    /// through this contract.
    /// </summary>
    public interface ICube : IOlapObject
    {
        /// <summary>
        /// Normal == ordinary measure stored in database as table
        /// Virtual means measure is created by user 
        /// (virtual measures are possible ONLY with virtual dimensions)
        /// </summary>
        CubeType CubeType
        {
            get;
        }

        /// <summary>
        /// This method returns DataTable containing information about column names and
        /// types of measure reader. Internal use only.
        /// </summary>
        DataTable MeasuresColumnNamesAndTypes
        {
            get;
        }

        /// <summary>
        /// Internal use method only
        /// </summary>
        DataTable MembersColumnNamesAndTypes
        {
            get;
        }

        /// <summary>
        /// Overload that limits the measure reader to the columns described in the given table, as
        /// returned by MeasuresColumnNamesAndTypes.
        /// </summary>
        IMeasureDataReader GetMeasuresRowset(DataTable columnTypesOrNames);
        /// <summary>
        /// Method returns IMeasureDataReader on references the selected measures,
        /// get specified measures and MEASURE_CAPTION etc. try MembersColumnNamesAndTypes
        /// to get more info. Returns EMPTY reader in case of error.
        /// </summary>
        /// <returns>IMeasureDataReader</returns>
        IMeasureDataReader GetMeasuresRowset();
        /// <summary>
        /// Regular dimensions of the cube; measures are exposed separately through
        /// MeasureDimensions.
        /// </summary>
        IDimensions Dimensions
        {
            get;
        }
        IDimensions MeasureDimensions
        {
            get;
        }
        /// <summary>
        /// Writes a numeric value into the cell named by one member per hierarchy; the update
        /// method and weight expression decide how it is spread to leaf cells.
        /// </summary>
        bool UpdateCell(IList<string> memberNames,double newValue,
            CellUpdateMethod updateMethod, string weightValueExpression);
        /// <summary>
        /// String-valued overload of UpdateCell with the same cell addressing and spreading rules.
        /// </summary>
        bool UpdateCell(IList<string> memberNames, string newValue, 
            CellUpdateMethod updateMethod, string weightValueExpression);
        /// <summary>
        /// enter alea value into cell
        /// </summary>
        /// <param name="memberNames">member names in different hierarchies indicating cell</param>
        /// <param name="strValue">value to be put into cell</param>
        /// <returns>success indicator</returns>
        bool AleaWriteValue(IList<string> memberNames, string strValue);
        /// <summary>
        /// spread alea value through cells
        /// </summary>
        /// <param name="iAllocationMode">allocation mode</param>
        /// <param name="memberNames">names of dimensions</param>
        /// <param name="sourceCells">elements of dimensions</param>
        /// <param name="strValue">value to be spread</param>
        bool AleaSplashValue(int iAllocationMode, List<string> memberNames,
                List<string> sourceCells, string strValue);
        /// <summary>
        /// Checks if a string is a data member
        /// </summary>
        bool IsItDataMember(string member);
        /// <summary>
        /// checks if it is memeber of cube
        /// </summary>
        bool ValidateMember(string member);
        /// <summary>
        /// checks if it is memeber of cube
        /// </summary>
        bool ValidateMember(string member, string dimension, string hier, IOlapMemberInfo info);
        /// <summary>
        /// Schema and data timestamps of the cube, usable to decide whether cached metadata is
        /// stale.
        /// </summary>
        DateTime LastSchemaUpdate
        {
            get;
        }
        DateTime LastDataUpdate
        {
            get;
        }
        DateTime DateOfCreation
        {
            get;
        }
        /// <summary>
        /// Identity and free-form annotations of the cube.
        /// </summary>
        Guid CubeGUID
        {
            get;
        }
        string Annottations
        {
            get;
        }

        SapVariables SapVariables
        {
            get;
        }

        /// <summary>
        /// Contains information if 
        /// cube is writable or not
        /// </summary>
        CubeWritableState IsWritable 
        { 
            get;
        }

        /// <summary>
        /// KPIs defined on this cube.
        /// </summary>
        IKPIs KPIs
        {
            get;
        }

        string AleaRules
        {
            get;
        }

        /// <summary>
        /// Tells whether the string is a member unique name rather than a caption.
        /// </summary>
        bool IsMemberUniqueName(string memberUniqueName);
        /// <summary>
        /// Resolves a caption to a member unique name and its hierarchy; the bool reports success
        /// and the out values are meaningful only when it is true.
        /// </summary>
        bool GetMemberUNamefromCaption(string memberCaption, out string memberUName, out string hierarchyUName);
    }
}
