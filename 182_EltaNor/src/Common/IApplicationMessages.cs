namespace EltaNor.Common
{
    using QuateTo.Controls;

    /// <summary>
    /// The application's messages: the message stack and the dialogs of QuateTo.Controls' Messages,
    /// answered by ApplicationMessages.
    /// </summary>
    public interface IApplicationMessages : IMessages
    {
    }
}
