/*
 * Pairs a deferred constructor for a settings control with that control's type, so the type is
 * known before the control is built; only Create can make instances.
 */
using EltaNor.Forms.Settings;
using System;

namespace EvroLix.Forms.Settings
{
    public class LazyWrapper
    {
        private LazyWrapper() { }

        public static LazyWrapper Create<TX>()
            where TX : SettingsControl, new()
        {
            return new LazyWrapper
                       {
                           Lazy = new Lazy<SettingsControl>(() => new TX()), 
                           LazyType = typeof (TX)
                       };
        }

        public Lazy<SettingsControl> Lazy { get; set; }
        
        public Type LazyType { get; set; }
    }
}
