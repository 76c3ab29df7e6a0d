/*
 * Lists two string table modes: browsing strings or selecting one.
 */
namespace EvroLix.Forms
{
	   public enum StringTableMode
		{
			 BrowseStrings,
			 SelectString
		}
}
