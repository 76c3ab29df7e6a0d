/*
 * Collects axes in the order AddAxis receives them and writes them as one separated list when
 * GenerateMDX runs.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes
{
	internal class Axes : IAxes, IResult
	{
		private readonly IList<IAxis> _axes;

		public Axes()
		{
			this._axes = new List<IAxis>(1);
		}

		public void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			SeparatedListResultHelper.GenerateSeparatedList(command, this._axes.GetEnumerator());
		}

		public void AddAxis(IAxis axis)
		{
			this._axes.Add(axis);
		}
	}
}
