/*
 * Tests OlapServer connection failures when no server runs, and the OlapTypeConvert mappings
 * between stored codes and enum values. An analysis-server OlapConnect that fails throws
 * CommunicationException carrying the AMO and the DSO failure, and leaves the server unconnected,
 * so a later ProcessMpcModel throws InvalidOperationException. An Alea connect failure and a
 * SqlConnect failure are reported with their own exception types. Each server is disposed through
 * using.
 */
using System;
using Ixritra.PM;
using Ixritra.PM.Olap;
using Xunit;

namespace Ixritra.PM.Olap.Tests
{
	public class OlapServerTests
	{
		[Fact]
		public void ConnectingToAnAbsentOlapServerTriesAmoThenDsoAndLeavesTheServerUnconnected()
		{
			using (OlapServer server = new OlapServer())
			{
				CommunicationException error = Assert.Throws<CommunicationException>(
					() => server.OlapConnect("Data Source=localhost;Initial Catalog=Sales"));
				// Both messages must be present, so both clients were tried before the error was
				// raised.
				Assert.Contains("AMO failure message", error.Message);
				Assert.Contains("DSO failure message", error.Message);

				InvalidOperationException notConnected = Assert.Throws<InvalidOperationException>(
					() => server.ProcessMpcModel("Sales", MpcProcessOption.OlapProcess, OlapProcessOption.ProcessFull));
				Assert.Contains("connect to the OLAP server", notConnected.Message);
			}
		}

		[Fact]
		public void ConnectingToAnAbsentAleaServerLoadsItsCubeBuilderAndReportsTheServer()
		{
			using (OlapServer server = new OlapServer())
			{
				InvalidOperationException error = Assert.Throws<InvalidOperationException>(
					() => server.OlapConnect("Data Source=localhost;Initial Catalog=Plan", OlapServerType.Alea));
				// The message names the server type and repeats the connection string in brackets.
				Assert.Contains("Alea server [Data Source=localhost;Initial Catalog=Plan]", error.Message);
			}
		}

		[Fact]
		public void ConnectingToAnAbsentCubeDefinitionDatabaseReportsIt()
		{
			using (OlapServer server = new OlapServer())
			{
				CommunicationException error = Assert.Throws<CommunicationException>(
					() => server.SqlConnect("Data Source=127.0.0.1,1;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=2"));
				Assert.Contains("cube definitions", error.Message);
			}
		}

		[Fact]
		public void StoredDimensionCodesConvertBothWaysAndUnknownCodesAreRefused()
		{
			foreach (string type in new[] { "Period", "OrganizationStructure", "ExchangeRateSet", "Variable" })
			{
				// Each stored type name converts to the enum and back to the same string.
				Assert.Equal(type, OlapTypeConvert.ConvertToDimensionType(OlapTypeConvert.ConvertToOlapDimensionType(type)));
			}
			Assert.Equal(OlapDimensionType.OrganizationStructure, OlapTypeConvert.ConvertToOlapDimensionType("OrganizationStructure"));
			Assert.Equal(OlapDimensionShape.ParentChild, OlapTypeConvert.ConvertToOlapDimensionShape("P"));
			Assert.Equal("M", OlapTypeConvert.ConvertToDimensionShape(OlapDimensionShape.MultiLevel));

			// Codes are matched with case, so "period" is refused even though "Period" converts.
			Assert.Throws<InvalidEnumValueException>(() => OlapTypeConvert.ConvertToOlapDimensionType("period"));
			// The Attribute shape has no stored code, so converting it throws.
			Assert.Throws<InvalidEnumValueException>(() => OlapTypeConvert.ConvertToDimensionShape(OlapDimensionShape.Attribute));
		}
	}
}
