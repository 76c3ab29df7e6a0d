// Stand-in for the licence-key library BPM_SecurityKeyManaged (SecurityKeyManaged), which is
// outside code not available here. It reads no key and always refuses: every expiration check
// answers KEYCODE_UNDEFINED, so the callers' licence check stays in force.
namespace BPM_SecurityKeyManaged
{
	public class SecurityKeyManaged
	{
		public enum ReturnKeyCodes
		{
			KEYCODE_UNDEFINED,
			KEYCODE_OKAY,
			KEYCODE_NO_EXPIRATION_DATE,
			KEYCODE_EXPIRED
		}

		public SecurityKeyManaged(string keyPath, string valueName)
		{
		}

		public static void minitialize()
		{
		}

		public static void mterminate()
		{
		}

		public ReturnKeyCodes ValidateKeyExpirationDate()
		{
			return ReturnKeyCodes.KEYCODE_UNDEFINED;
		}
	}
}
