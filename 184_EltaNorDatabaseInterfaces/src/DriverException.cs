/*
 * A driver-level ReportingException whose constructor passes description and root to the base in
 * the base's order.
 */
using EltaNor.Common;
using EltaNor.Common.Exceptions;
namespace EltaNor.DatabaseInterfaces
{
	public class DriverException : ReportingException
	{
		public DriverException(string description, IObjectModelRoot root) : base(root, description)
		{
		}
	}
}
