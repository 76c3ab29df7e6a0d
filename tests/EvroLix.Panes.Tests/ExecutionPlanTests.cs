/*
 * Checks that ExecutionStep.CreateExecutionPlan, looked up by name in the panes assembly and
 * called by reflection, returns a plan. The book holds one standard child report of type Report
 * with no parameters. DefaultValue.Mock makes every member the code reads without a setup return a
 * further Moq object instead of null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EltaNor.ObjectModel.bridaLor;
using Moq;
using Xunit;

namespace EvroLix.Panes.Tests
{
    public class ExecutionPlanTests
    {
        [Fact]
        public void ABookWhoseFirstReportIsAChildGetsAnExecutionPlan()
        {
            Mock<IReportBase> report = new Mock<IReportBase> { DefaultValue = DefaultValue.Mock };
            report.Setup(r => r.Type).Returns(ReportType.Report);
            Mock<IBookReport> child = new Mock<IBookReport> { DefaultValue = DefaultValue.Mock };
            child.Setup(r => r.Report).Returns(report.Object);
            child.Setup(r => r.Type).Returns(BookReportType.Standard);
            child.Setup(r => r.IsChild).Returns(true);
            // Returning through a lambda gives each enumeration a new enumerator. A single shared
            // enumerator would be used up after the first pass.
            child.Setup(r => r.Parameters.GetEnumerator()).Returns(() => new List<IBookReportParameter>().GetEnumerator());
            Mock<IBookDefinition> book = new Mock<IBookDefinition> { DefaultValue = DefaultValue.Mock };
            book.Setup(b => b.Reports.GetEnumerator()).Returns(() => new List<IBookReport> { child.Object }.GetEnumerator());

            // The book executor builds the plan before a run; a report with no parameters adds nothing to the
            // executor's progress meanwhile.
            Type step = typeof(EvroLix.Panes.ContentPane.ContentPane).Assembly.GetType("EvroLix.Panes.ReportBookExecution.ExecutionStep");
            MethodInfo plan = step.GetMethod("CreateExecutionPlan", BindingFlags.Public | BindingFlags.Static);
            // The first and third arguments are null, and only a non-null result is checked.
            Assert.NotNull(plan.Invoke(null, new object[] { null, book.Object, null }));
        }
    }
}
