/*
 * Handles the FilterReports metadata request. Deserialize turns the JSON request text into a
 * FilterReportsRequestDefinition, and Initialize copies its language and locale into Parameters.
 * Validate rejects an invalid definition. Execute builds a FilterReportsCommand from the folder
 * and the criteria, runs it, and converts the returned metadata into Report objects.
 * GetResponseCreator hands those reports to a ResponseWriter, so Execute must run first; otherwise
 * the writer gets the empty list created in the constructor.
 */
using EvroLix.WebServices.Commands;
using System.Collections.Generic;
using System.Web;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using EvroLix.WebServices.Application.Classes.Commands;
using EvroLix.WSDataProvider.Reports;
using ReportFilter = EvroLix.WSDataProvider.Reports.ReportFilter;
using Operator = EvroLix.WSDataProvider.Reports.Operator;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;
using System.Web.Script.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.FilterReports;
using EvroLix.WebServices.Services;
using Report = EvroLix.WebServices.Handlers.FilterReports.Report;

namespace EvroLix.WebServices.Handlers.FilterReports
{
    using LogIDs = EvroLix.WebServices.LogIDs;

    /// <summary>
    /// Request handler
    /// </summary>
    internal class RequestHandler : RequestHandlerBase
    {
        #region constants
        /// <summary>
        /// METADATAREQUEST_PARAM_NAME constant
        /// </summary>
        public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.FilterReports";
        #endregion
        /// <summary>
        /// The results
        /// </summary>
        private List<Report> _results;

        /// <summary>
        /// Constructor
        /// </summary>
        public RequestHandler()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.ctor");

            // Starting with an empty list means GetResponseCreator never passes null, even if
            // Execute has not run.
            _results = new List<Report>();
        }

        /// <summary>
        /// Request parameter name
        /// </summary>
        public override string RequestParameterName
        {
            get { return METADATAREQUEST_PARAM_NAME; }
        }

        #region Methods that are called in order by the base handler

        /// <summary>
        /// Deserialize request
        /// </summary>
        /// <returns></returns>
        protected override RequestDefinitionBase Deserialize()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.Deserialize");

            var serializer = new JavaScriptSerializer();
            // JavaScriptSerializer maps the JSON properties onto FilterReportsRequestDefinition by
            // name.
            var metadataRequest = this.GetMetaDataRequest();
            return serializer.Deserialize<FilterReportsRequestDefinition>(metadataRequest);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.Initialize");

            base.Initialize();
            // This relies on RequestDefinition being the FilterReportsRequestDefinition made by
            // Deserialize; with any other type the as cast yields null.
            var definition = this.RequestDefinition as FilterReportsRequestDefinition;
            if (definition.HasCurrentLanguage)
            {
                // Language and locale are set only when the request supplies them, and they are
                // lower-cased, so "EN-US" becomes "en-us". When a value is absent, Parameters
                // keeps the value it already had.
                this.Parameters.CurrentLanguage = definition.CurrentLanguage.ToLower();
            }

            if (definition.HasCurrentLocale)
            {
                this.Parameters.Locale = definition.CurrentLocale.ToLower();
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        public override void Execute()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.Execute");

            // The list is reset so that a repeated Execute does not keep reports from an earlier
            // run.
            this._results = new List<Report>();

            var definition = this.RequestDefinition as FilterReportsRequestDefinition;
            ReportMetadatas metadatas;
            var command = this.GetFilterReportCommand(definition);
            var status = command.Execute(out metadatas);
            // Any status other than Success throws a ValidationException with the command's error
            // text, so no conversion runs and _results stays empty.
            if (status != CommandStatus.Success)
            {
                throw new ValidationException(command.ErrorDescription);
            }
            // The conversion to Report objects is done by whichever IReportMetaDataConverter the
            // service locator returns, and it is given the request definition as well as the
            // metadata.
            var converter = ServiceLocator.Instance.GetService<IReportMetaDataConverter>();
            this._results = converter.ToFilterReports(definition, metadatas);
        }

        /// <summary>
        /// Validate
        /// </summary>
        public override bool Validate()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.Validate");
            // The result of the base call is ignored. Here an invalid definition fails by
            // throwing, not by returning false, so whenever this method returns, it returns true.
            base.Validate();

            if (!this.RequestDefinition.IsValid)
            {
                throw new ValidationException("The request definition is invalid.");
            }
            return true;
        }

        /// <summary>
        /// Get response creator
        /// </summary>
        /// <returns></returns>
        public override IMetaDataResponseWriter GetResponseCreator()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.GetResponseCreator");

            // The writer receives the reports from Execute and the Parameters holding the language
            // and locale set in Initialize.
            return new ResponseWriter(this._results, this.Parameters);
        }

        /// <summary>
        /// Specifies whether a login is needed.
        /// </summary>
        public override bool RequiresLogon
        {
            get { return true; }
        }
        
        #endregion

        /// <summary>
        /// Gets the filter report command.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private FilterReportsCommand GetFilterReportCommand(FilterReportsRequestDefinition definition)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.RequestHandler.GetFilterReportCommand");

            // Every filter uses the Contains operator and is limited to the folder named in the
            // request; the loop below may add criteria.
            var reportFilter = new ReportFilter
            {
                Operator = Operator.Contains,
                ParentFolderUniqueName = definition.FolderUniqueName
            };

            Log.WriteDebug(LogIDs.HttpHandler, string.Format("Entered FilterReports.RequestHandler.GetFilterReportCommand: HasCriteria = {0}", definition.HasCriteria));
            if (definition.HasCriteria)
            {
                // Each recognised criterion adds one entry, so an existence check on one variable
                // and a value check on another give two entries.
                foreach (var variable in definition.Criteria)
                {
                    // Both criterion kinds are case-insensitive; Context and unknown types add
                    // nothing, so they never narrow the result.
                    switch (variable.Type)
                    {
                        case VariableCriterionType.ReportVariableExistence:
                            // An existence criterion carries only the variable name; any value in
                            // the request is not used.
                            reportFilter.Criteria.Add(new ReportVariableExistenceCriterion
                            {
                                VariableUniqueName = variable.VariableName,
                                CaseSensitive = false
                            });
                            break;
                        case VariableCriterionType.ReportVariableValue:
                            // A value criterion carries both the variable name and the requested
                            // value.
                            reportFilter.Criteria.Add(new ReportVariableValueCriterion
                            {
                                VariableUniqueName = variable.VariableName,
                                VariableValue = variable.VariableValue,
                                CaseSensitive = false
                            });
                            break;
                        case VariableCriterionType.Context:
                            break;
                        default:
                            break;
                    }
                }
            }

            // The command is only built here; Execute runs it and checks its status.
            var command = new FilterReportsCommand(reportFilter);
            return command;
        }
    }
}
