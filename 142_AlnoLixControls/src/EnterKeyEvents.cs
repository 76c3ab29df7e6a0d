/*
 * Declares six delegates with the standard sender and EventArgs signature, used to signal
 * Enter-key handling and the save and search actions of filters.
 */
using System;

namespace AlnoLix.Controls
{
	public delegate void delegEnterKeyReleased(object sender, EventArgs e);
	public delegate void delegEnterKeyReserved(object sender, EventArgs e);

	public delegate void delegSaveSsoObjectFilter(object sender, EventArgs e);
	public delegate void delegSearchSsoObjectFilter(object sender, EventArgs e);

	public delegate void delegSaveNameFilter(object sender, EventArgs e);
	public delegate void delegSearchNameFilter(object sender, EventArgs e);
}
