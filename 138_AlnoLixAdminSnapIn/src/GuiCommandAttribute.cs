using System;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Specifies those methods that are to be depicted in
    /// the GUI as commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class GuiCommandAttribute : Attribute
    {
        /// <summary>
        /// Constructs a <see cref="GuiCommandAttribute"/>.
        /// </summary>
        public GuiCommandAttribute()
        {
        }
    }
}
