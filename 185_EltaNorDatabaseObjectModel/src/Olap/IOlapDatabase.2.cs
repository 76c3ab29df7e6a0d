using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;
using EltaNor.Common;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Connection-level contract for an OLAP database: queries, transactions, writeback and
    /// metadata lookups.
    /// </summary>
    public interface IOlapDatabase : IDatabase, IDisposable
    {
        /// <summary>
        /// Return member datareader
        /// </summary>
        /// <param name="query">Record set to be returnd</param>   
        IMemberDataReader ExecuteQuery(string query);

        /// <summary>
        /// Return member datareader
        /// </summary>
        /// <param name="query">Record set to be returnd</param>
        IMemberDataReader ExecuteQuery(string query, CalcProperties prop);
        /// <summary>
        /// executes mdx query updating database
        /// </summary>
        bool ExecuteUpdateQuery(string query);

        /// <summary>
        /// Executes query without any result.
        /// NEVER do query that returns data!.
        /// for example : 
        /// 
        /// Query : create session subcube as 
        /// select filter([hiername].children,[hiername].currentmember is [hiername]) on 0
        /// from [cubename];
        /// 
        /// Query : select filter([hiername].children,[hiername].currentmember is [hiername])
        ///        on 0 from [cubename]; -- This is definitely bad!!
        /// </summary>
        bool ExecuteQueryNoResult(string query);

        /// <summary>
        /// Runs an MDX query and returns the full cell set; the caller disposes the result.
        /// </summary>
        IDataSet ExecuteDataSet(string query);

        /// <summary>
        /// Writeback transaction control; each call returns whether it succeeded.
        /// </summary>
        bool IsTransactionStarted
        {
            get;
        }
        bool StartTransaction();
        bool CommitTransaction();
        bool AbortTransaction();

        /// <summary>
        /// Helper that spreads written values across leaf cells.
        /// </summary>
        ISpreading SpreadingHelper
        {
            get;
        }

        /// <summary>
        /// Granularity used when fetching rowsets; it can be read and set.
        /// </summary>
        int RowsetGranularity
        {
            get;
            set;
        }
        /// <summary>
        /// Cubes of this database.
        /// </summary>
        ICubes Cubes
        {
            get;
        }

        /// <summary>
        /// Refresh reloads metadata, and KeepAlive keeps an idle connection open.
        /// </summary>
        void Refresh();
        void KeepAlive();
        string CertificateFingerprint {get;}

        /// <summary>
        /// Checks if current database has compatibility features, responsible for optimized MDX functions with
        /// effectiveness level of 4 or better.
        /// </summary>
        /// <returns>True, if current database can highly optimized MDX functions (e.g.: optimized versions of filter).</returns>
        bool CanExecuteOptimizedMDXFunctions();

        /// <summary>
        /// Gets member or level captions for given unique names
        /// </summary>
        string GetCaptionForUniqueName(OlapObjectType type, string cube, string uniqueName);
        /// <summary>
        /// List overload: returns captions in the order of the given unique names.
        /// </summary>
        List<string> GetCaptionForUniqueName(OlapObjectType type, string cube, List<string> uniqueNames);
        /// <summary>
        /// Generic overload: reads a unique name from each element through getUniqueName and stores
        /// its caption through setCaption.
        /// </summary>
        void GetCaptionForUniqueName<T>(OlapObjectType type, string cube, IEnumerable<T> elements, GetUniqueName<T> getUniqueName, SetCaption<T> setCaption);
        /// <summary>
        /// Reads the named attributes for the given members of the cube.
        /// </summary>
        List<string> GetAttributeForUniqueName(string cube, List<string> memberNames, List<string> attributeNames);

        /// <summary>
        /// Validates member unique name, that is, checks if there exist specified 
        /// dimension, hierarchy, level, or members
        /// </summary>
        /// <param name="uniqueName">Unique name of member to be validated</param>
        /// <returns>Validated unique name - name already translated to Database.IdentifierSeparator
        /// or null in case not any of given element is not valid</returns>
        string ValidateUniqueName(OlapObjectType type, string cube, string uniqueName);

        /// <summary>
        /// Determines whether this database can add calculated members to data model.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <returns>
        /// 	<c>true</c> if can add calculated members; otherwise, <c>false</c>.
        /// </returns>
        bool CanAddCalculatedMembers(string cube);

        /// <summary>
        /// Registers the calculated member in the cube, or removes it when unregister is true.
        /// </summary>
        bool RegisterCalculatedMember(string member, string cube, bool unregister);
        /// <summary>
        /// Tells whether any of the given members is a calculated member of the cube.
        /// </summary>
        bool CheckForCalculatedMembers(List<string> members, string cube);
        /// <summary>
        /// Reads the requested cell properties of the single cell addressed by the members.
        /// </summary>
        CellProperties ReadSingleCell(string cubeName, IList<string> members, IList<string> propertyNames);
        /// <summary>
        /// Sends an XMLA command that writes a cell and reports success.
        /// </summary>
        bool WriteCell(string xmlaCommand);
        /// <summary>
        /// Reads a named catalog property as a string.
        /// </summary>
        string GetCatalogProperty(string propertyName);
    }

#if SETCAPTION_185_COPY // a repeat: the built SetCaption<T> stands in 180_EltaNor (EltaNor.Common/Delegates.cs)
    /// <summary>
    /// Callback that stores the caption found for one element.
    /// </summary>
    public delegate void SetCaption<T>(T element, string caption);
#endif
}
