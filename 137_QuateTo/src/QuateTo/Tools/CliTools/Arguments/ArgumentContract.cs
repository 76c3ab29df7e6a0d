/*
 * Base for arguments whose LongNames is null, so subclasses act as contract arguments without any
 * long command-line names.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools.Common;

namespace QuateTo.Tools.CliTools.Arguments
{
	/// <summary>
	/// This class is useful when creating requirement, that must not be auto-applicable by programming mear ( eg. -job | -j ). <br/>
	/// I.e. <see cref="RequireArgAttribute"/>
	/// </summary>
	internal abstract class ArgumentContract : Argument
	{
		protected override IEnumerable<string> LongNames
		{
			get
			{
				return null;
			}
		}
	}
}
