/*
 * Opens help content by a HelpNavigator, a HelpIDs value or a raw integer topic ID. Overloads that
 * also take a SpecializedHelp argument exist too.
 */
using System.Windows.Forms;

namespace EltaNor.Common
{
    public interface IApplicationHelp
    {
        string  HelpPath { get; }

        void    Open(HelpNavigator what);
        void    Open(HelpIDs topicID);
        void    Open(int topicID);
        // specialized help
        void    Open(SpecializedHelp help, HelpNavigator what);
        void    Open(SpecializedHelp help, int topicID);
    }
}
