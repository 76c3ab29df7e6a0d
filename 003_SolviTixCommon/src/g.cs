using SolviTix.Common.Resources;
using System;
namespace SolviTix.Common {
	/// <summary>
	/// Reads text from the pmc file used for resources.
	/// </summary>
	internal class g {

		/// <param name="s">Key to lookup.</param>
		/// <returns>The key's value (or the key itself if the key wasn't found).</returns>
		public static string PMC(string s) {
            // Frame 1 is the caller of PMC, so the caller's reflected type name scopes the lookup;
            // this depends on the call not being inlined.
            System.Diagnostics.StackFrame stackFrame = new System.Diagnostics.StackFrame(1, false);
            string type = stackFrame.GetMethod().ReflectedType.ToString();
			return StringResourcePMC.Singleton.GetString(s, type);
		}

		/// <param name="e">Key to lookup.</param>
		/// <returns>The key's value (or the key itself if the key wasn't found).</returns>
		public static string PMC(Enum e) {
			// The enum's name is the key, scoped by the enum's full type name.
			return StringResourcePMC.Singleton.GetString(e.ToString(), UICultureResourceManager.GetFullName(e));
		}

		/// <summary>
		/// Use this one if you need to get resource ids out of resource files for writing to log
		/// instead of to a UI (so you can use it on logging in baselayer projects even).
		/// </summary>
		/// <param name="s">Key to lookup.</param>
		/// <returns>The key's value (or the key itself if the key wasn't found).</returns>
		public static string PMCLog(string s) {
			// Returns the key unchanged, so log text never depends on resource lookup.
			return s;
		}

		/// <summary>
		/// Use this one if you need to get resource ids out of resource files for writing to log
		/// instead of to a UI (so you can use it on logging in baselayer projects even).
		/// </summary>
		/// <param name="e">Key to lookup.</param>
		/// <returns>The key's value (or the key itself if the key wasn't found).</returns>
		public static string PMCLog(Enum e) {
			return e.ToString();
		}
	}
}
