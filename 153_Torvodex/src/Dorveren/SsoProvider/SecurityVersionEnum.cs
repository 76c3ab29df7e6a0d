/*
 * Names four security version variants: three numbered families and XMLSecurity3.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum SecurityVersionEnum
	{
		Security22x,
		Security23x,
		Security0x,
		XMLSecurity3
	}
}
