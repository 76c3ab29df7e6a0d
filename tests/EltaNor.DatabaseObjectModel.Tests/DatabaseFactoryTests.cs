/*
 * Checks parts of the database object model that need no server. When a driver assembly cannot be
 * loaded, the factory traces an error and returns null. Spreading writes a number into MDX the
 * same way under any culture, an OLAP data set closes its result only once, and a cached member
 * derives its parent level. The internal DataSetEx and CachedMemberDataReader are built by
 * reflection through Create, and ClosingDataSet serves as the query result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using EltaNor.Common;
using EltaNor.Common.Tests;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.Writeback;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using Xunit;
using ZalneZa.Common;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace DatabaseObjectModelTests
{
	public class DatabaseFactoryTests : IDisposable
	{
		// The application's context derives from the root as the client's (182) does.
		private sealed class ClientRoot : ObjectModelRoot
		{
			public ClientRoot()
			{
				Initialize(ApplicationType.Desktop, null, null, null);
			}

			public override object GetService(Type serviceType)
			{
				// Every service type asked for gives null.
				return null;
			}
		}

		private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-dbmodel-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			ZalneZaContext.Close();
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		[Fact]
		public void DriverThatCannotBeLoadedEndsInTheFactorysError()
		{
			// The configuration is redirected to this test's folder before the program context is
			// created.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
			new ClientProgramContext(_folder);
			ClientRoot root = new ClientRoot();
			// The factory's errors go to Trace, so a listener on a StringWriter collects them for
			// the asserts after the block.
			StringWriter log = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				using (DatabaseFactory factory = new DatabaseFactory(root, null))
				{
					// The drivers are loaded by name (EltaNor.RelationalDriver, Torvodex.Olap.XmlaDriver); none stands beside the test.
					Assert.Null(factory.CreateRelationalDatabase(ProviderDriver.Oracle, Guid.NewGuid(), "Sales"));
					Assert.Null(factory.CreateOlapDatabase(ProviderType.AS, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works"));
				}
			}
			finally
			{
				// The listener is removed in finally, so later tests do not write into this test's
				// log.
				Trace.Listeners.Remove(listener);
			}

			Assert.Contains("Driver assembly 'EltaNor.RelationalDriver' could not be found or loaded.", log.ToString());
			Assert.Contains("Driver assembly 'Torvodex.Olap.XmlaDriver' could not be found or loaded.", log.ToString());
		}

		// Spreading 1.5 over a cell writes the number with a point, whatever the thread's culture.
		[Fact]
		public void SpreadingWritesTheValueWithAPointUnderAGermanCulture()
		{
			// The thread's culture is saved and restored in finally. German formats 1.5 as 1,5,
			// and later code on this thread would otherwise inherit that culture.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				MDXBuilder builder = new MDXBuilder(new DatabaseDescriptor(ProviderType.AS, ServerVersion.AS2005));
				builder.Cube = "Sales";
				// An equal allocation, which the asserted MDX names USE_EQUAL_ALLOCATION.
				WritebackCommand command = new WritebackCommand { Type = WritebackType.Allocate, Distribution = WritebackDistribution.Equal };
				Assert.True(builder.Spreading(command, new List<string> { "[Measures].[Amount]" }, 1.5, 0));
				Assert.Contains(") = 1.5 USE_EQUAL_ALLOCATION", builder.GetMDX());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// A query result with no axes that counts how often it is closed.
		private sealed class ClosingDataSet : IODBODataSet
		{
			/// <summary>
			/// Counts Close calls; Dispose leaves the count unchanged.
			/// </summary>
			public int Closed;
			public IODBODataReader GetTupleDataReader(int iAxisOrdinal) { return null; }
			public IOlapCellDataReader GetCellDataReader() { return null; }
			public List<AxisInfo> GetAxisInfo() { return new List<AxisInfo>(); }
			public void Close() { Closed++; }
			public void Dispose() { }
		}

		// The object model's own classes are internal; the factory's assembly holds them.
		private static object Create(string typeName, params object[] arguments)
		{
			// Passing true makes GetType throw when the type is missing instead of returning null.
			Type type = typeof(DatabaseFactory).Assembly.GetType(typeName, true);
			// The NonPublic flag lets Activator reach internal constructors, and the argument list
			// decides which constructor is chosen.
			return Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
				null, arguments, null);
		}

		[Fact]
		public void DataSetClosedAndThenDisposedClosesItsResultOnce()
		{
			ClosingDataSet result = new ClosingDataSet();
			IDataSet dataSet = (IDataSet)Create("EltaNor.DatabaseObjectModel.Olap.DataSetEx", result, null);

			// Close comes before Dispose, and a count of one shows that Dispose does not close a
			// result that is already closed.
			dataSet.Close();
			dataSet.Dispose();

			Assert.Equal(1, result.Closed);
		}

		[Fact]
		public void CachedMemberGivesItsParentLevelFromTheLevelNumber()
		{
			DataSet cached = new DataSet();
			DataTable members = cached.Tables.Add("Table");
			members.Columns.Add("MEMBER_UNIQUE_NAME");
			members.Columns.Add("LEVEL_UNIQUE_NAME");
			members.Columns.Add("LEVEL_NUMBER", typeof(int));
			// One member, at level number 2.
			members.Rows.Add("[Time].[2010].[Q1]", "[Time].[Quarter]", 2);
			IMemberDataReader reader = (IMemberDataReader)Create("EltaNor.DatabaseObjectModel.Cache.CachedMemberDataReader", cached);

			Assert.True(reader.Read());
			// The parent level is the level number less one, so 2 gives 1, returned as a string.
			Assert.Equal("1", reader.DIMENSION_PROPERTY("PARENT_LEVEL"));
		}
	}
}
