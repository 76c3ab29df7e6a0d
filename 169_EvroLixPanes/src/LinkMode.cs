/*
 * Three link display settings, numbered implicitly from zero as declared.
 */
namespace EvroLix.Panes
{
    public enum LinkMode { Hide, Permanent, Hover }
}
