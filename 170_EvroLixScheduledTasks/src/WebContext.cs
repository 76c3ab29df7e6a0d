/*
 * Supplies the application's WebContext by deriving from the domain services WebContextBase.
 * Current exposes the base's registered instance typed as this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace EvroLix.ScheduledTasks
{
    public sealed class WebContext : System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase
    {
        public WebContext()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the <see cref="WebContext"/>.
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                // A registered context of another WebContextBase type makes this cast throw
                // InvalidCastException, while null passes through as null.
                return (WebContext)WebContextBase.Current;
            }
        }

        #endregion
    }
}
