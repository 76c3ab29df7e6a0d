/*
 * An IExceptionFactory that makes each created exception a DriverException carrying the given
 * description and root.
 */
using EltaNor.Common;
using EltaNor.Common.Exceptions;
namespace EltaNor.DatabaseInterfaces
{
	public class DriverExceptionFactory : IExceptionFactory
	{
		public ReportingException CreateException(string description, IObjectModelRoot root)
		{
			return new EltaNor.DatabaseInterfaces.DriverException(description, root);
		}
	}
}
