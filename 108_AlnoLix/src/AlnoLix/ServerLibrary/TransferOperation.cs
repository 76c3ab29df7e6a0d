/*
 * How a transfer treats an item: skip, copy or replace.
 */
namespace AlnoLix.ServerLibrary
{
	public enum TransferOperation
	{
		Nothing = 0,
		Copy = 1,
		Replace = 2
	}
}
