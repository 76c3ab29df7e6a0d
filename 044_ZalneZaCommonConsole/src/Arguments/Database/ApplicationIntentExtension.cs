/*
 * Maps the console's ApplicationIntent enum to System.Data.SqlClient.ApplicationIntent and back,
 * pairing ReadOnly with ReadOnly and ReadWrite with ReadWrite. Both directions are extension
 * methods named Convert, so callers write value.Convert() on either type.
 */
using System;
using SqlClient = System.Data.SqlClient;

namespace ZalneZa.Common.Console.Arguments.Database {
	public static class ApplicationIntentExtension {
		
		public static SqlClient.ApplicationIntent Convert(this ApplicationIntent value) {
			switch(value) {
				case ApplicationIntent.ReadOnly:
					return SqlClient.ApplicationIntent.ReadOnly;
				case ApplicationIntent.ReadWrite:
					return SqlClient.ApplicationIntent.ReadWrite;
				// Any other value, such as a number cast to the enum, throws rather than falling
				// back to a default intent.
				default: 
					throw new CommonConsoleException(typeof(ApplicationIntentExtension), "Unsupported value '{0}' of type {1}", value, nameof(ApplicationIntent));
			}
		}

		public static ApplicationIntent Convert(this SqlClient.ApplicationIntent value) {
			switch (value) {
				case SqlClient.ApplicationIntent.ReadOnly:
					return ApplicationIntent.ReadOnly;
				case SqlClient.ApplicationIntent.ReadWrite:
					return ApplicationIntent.ReadWrite;
				// The reverse direction rejects unmatched values the same way.
				default:
					throw new CommonConsoleException(typeof(ApplicationIntentExtension), "Unsupported value '{0}' of type {1}", value, nameof(SqlClient.ApplicationIntent));
			}
		}
	}
}
