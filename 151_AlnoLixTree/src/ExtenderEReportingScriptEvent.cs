/*
 * The Id extension method maps each EReportingScriptEvent, such as OpenReporting, CloseReporting
 * or NamedScript, to a literal Guid through one switch.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEReportingScriptEvent
	{
		   public static Guid Id(this EReportingScriptEvent type)
		   {
		   			switch (type)
		   			{
		   				case EReportingScriptEvent.Unknown:
		   					return new Guid("665F85D5-039A-48B8-ACCF-1960D6322BF8");
		   				case EReportingScriptEvent.OpenReporting:
		   					return new Guid("8CAB8A8C-5C28-476A-AE12-4FC0B2D5310D");
		   				case EReportingScriptEvent.CloseReporting:
		   					return new Guid("60AC2955-0F8A-430C-AD80-394C561155D2");
		   				case EReportingScriptEvent.NamedScript:
		   					return new Guid("73CD0B7D-8B7F-4CC3-9EE7-52ABF6268DE1");
		   				case EReportingScriptEvent.OpenReportView:
		   					return new Guid("FD8C8716-013E-48DA-A94D-8FF5AB364F5E");
		   				case EReportingScriptEvent.OpenReportDesign:
		   					return new Guid("886A5E1A-9CAF-4A92-9763-E45BE6879119");
		   				// Values without a case get Guid.Empty, while Unknown maps to its own
		   				// non-empty Guid, so the two cannot be confused.
		   				default:
		   					return System.Guid.Empty;
		   			}
			}
	}
}
