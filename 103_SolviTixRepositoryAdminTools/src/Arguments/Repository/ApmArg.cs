/*
 * Defines the apm option, also accepted under the long name opm. It has a fixed help description
 * and rejects only null or empty values, so any other text passes.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class ApmArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("apm");

		private static readonly string[] longNames = new[] { "opm" };

		protected override IEnumerable<String> LongNames { get { return longNames; } }
		public override string HelpDescription { get { return "Alea Permission Management (Olap Permission Management)"; } }

		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrEmpty(value);
		}
	}
}
