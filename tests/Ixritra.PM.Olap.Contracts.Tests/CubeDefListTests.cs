/*
 * Checks name lookup on CubeDefList. FindByName ignores case, returns null for an absent name and
 * works on nested lists such as a cube's Dimensions, and a model is found by its DatabaseName. For
 * an element type the lookup refuses, it throws InvalidOperationException.
 */
using System;
using Ixritra.PM.Olap;
using Xunit;

namespace Ixritra.PM.Olap.Contracts.Tests
{
	public class CubeDefListTests
	{
		[Fact]
		public void CubeDefFinderFindsDefinitionsByName()
		{
			CubeDefModelData model = new CubeDefModelData();
			model.DatabaseName = "Planning";
			CubeDefCubeData sales = new CubeDefCubeData();
			sales.Name = "Sales";
			CubeDefCubeData budget = new CubeDefCubeData();
			budget.Name = "Budget";
			model.Cubes.Add(sales);
			model.Cubes.Add(budget);
			CubeDefDimensionData time = new CubeDefDimensionData();
			time.Name = "Time";
			budget.Dimensions.Add(time);

			Assert.Same(budget, model.Cubes.FindByName("BUDGET"));
			// The lookups chain, first the cube and then the dimension, each ignoring case.
			Assert.Same(time, model.Cubes.FindByName("Budget").Dimensions.FindByName("time"));
			Assert.Null(model.Cubes.FindByName("Forecast"));
			Assert.False(model.Cubes.ContainsName("Forecast"));

			// A model is found by its database name.
			CubeDefList<CubeDefModelData> models = new CubeDefList<CubeDefModelData>();
			models.Add(model);
			Assert.Same(model, models.FindByName("planning"));
		}

		[Fact]
		public void FindingByNameOfAnUnnamedTypeIsRefused()
		{
			CubeDefList<CubeDefMemberData> members = new CubeDefList<CubeDefMemberData>();
			members.Add(new CubeDefMemberData());

			// The lookup throws for this element type even though the list holds an item.
			Assert.Throws<InvalidOperationException>(() => members.FindByName("Total"));
		}
	}
}
