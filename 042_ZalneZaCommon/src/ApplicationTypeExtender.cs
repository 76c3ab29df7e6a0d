namespace ZalneZa.Common
{
	/// <summary>
	///   Extender methods for <see cref = "ApplicationType" />
	/// </summary>
	public static class ApplicationTypeExtender
	{
		/// <summary>
		/// Determines whether [is client] [the specified type].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// 	<c>true</c> if [is client] [the specified type]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsClient(this ApplicationType type)
		{
			// Only these five values count as client kinds; a new client value added to
			// ApplicationType returns false here until it is listed.
			return
				(type == ApplicationType.Client)
				|| (type == ApplicationType.Client2)
				|| (type == ApplicationType.Client3)
				|| (type == ApplicationType.Client4)
				|| (type == ApplicationType.Client5);
		}

		/// <summary>
		/// Determines whether [is administration] [the specified type].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// 	<c>true</c> if [is administration] [the specified type]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsAdministration(this ApplicationType type)
		{
			// Only these three values count as administration kinds; any other value, including
			// new ones, returns false.
			return (type == ApplicationType.Administration)
				|| (type == ApplicationType.Administration2)
				|| (type == ApplicationType.Administration3);
		}

		/// <summary>
		/// Determines whether [is service] [the specified type].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// 	<c>true</c> if [is service] [the specified type]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsService(this ApplicationType type)
		{
			// Only these three values count as service kinds; Worker and Manager are classified by
			// IsSoaService instead, not here.
			return (type == ApplicationType.Service)
				|| (type == ApplicationType.Service2)
				|| (type == ApplicationType.Service3);
		}

		/// <summary>
		/// Determines whether [is console] [the specified type].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// 	<c>true</c> if [is console] [the specified type]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsConsole(this ApplicationType type)
		{
			// Only these two values count as console kinds; the check is exact equality, so
			// combined or unknown values return false.
			return (type == ApplicationType.Console)
				|| (type == ApplicationType.Console2);
		}

		/// <summary>
		/// Determines whether [is SOA service] [the specified type].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// 	<c>true</c> if [is SOA service] [the specified type]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsSoaService(this ApplicationType type)
		{
			// Worker and Manager are the only SOA service kinds; they are not included in
			// IsService.
			return (type == ApplicationType.Worker)
				|| (type == ApplicationType.Manager);
		}
	}
}
