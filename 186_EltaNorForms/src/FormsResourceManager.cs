/*
 * Declares an internal class that has no members or behavior.
 */
using System.Windows.Forms;

namespace EltaNor.Forms
{
    internal class FormsResourceManager
    {
    }
}
