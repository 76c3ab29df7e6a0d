/*
 * Constant names for the member caption and member unique name attributes.
 */
namespace EltaNor.DatabaseInterfaces {
  public class OlapMemberNames {
    public const string CaptionAttributeName = "MEMBER_CAPTION";
    public const string UniqueNameAttributeName = "MEMBER_UNIQUE_NAME";
  }
}
