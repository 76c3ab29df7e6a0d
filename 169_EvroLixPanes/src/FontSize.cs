/*
 * Internal three-step size scale whose values count up from zero.
 */
namespace EvroLix.Panes
{
    enum FontSize
    {
        Small,
        Medium,
        Large
    }
}
