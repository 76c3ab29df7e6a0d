/*
 * Defines a close-button event handler taking a sender and EventArgs.
 */
namespace EltaNor.Forms
{
	public delegate void CloseButtonEvent(object sender, System.EventArgs e);
}
