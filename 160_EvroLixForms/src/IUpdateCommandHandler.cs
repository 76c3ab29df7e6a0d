/*
 * Receives a command's state: enabled, checked as bool or int, and text.
 */
namespace EvroLix.Forms
{
    public interface IUpdateCommandHandler
    {
        void SetEnable(bool value);
        void SetCheck(int value);
        void SetCheck(bool value);
        void SetText(string value);
    }
}
