/*
 * Locates the application's Documentation folder and opens compiled help files through a hidden
 * HelpWindow that acts as the owner of every help window. The constructor works out the help
 * folder once, and warns in the log if the main help file is missing. The Open overloads then join
 * that folder with the help file name from the application resources. After a topic request, the
 * overloads ask HelpWindow whether the help system reported an error, and if so they show the main
 * file's table of contents instead.
 */
namespace EltaNor.Common
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Help Wrappper for C#
    /// </summary>
    internal class ApplicationHelp : IApplicationHelp
    {
        /// <summary>
        /// For SelectionSearch, VBScriptTest and Studio applications, the help folder is one
        /// directory above the application path. Other types use the application path directly.
        /// </summary>
        public ApplicationHelp(ApplicationContext context)
        {
            appResources = context.ApplicationResources;

            string path = context.ApplicationInfo.Path;

            if(context.ApplicationInfo.Type == ApplicationType.SelectionSearch
                || context.ApplicationInfo.Type == ApplicationType.VBScriptTest
                || context.ApplicationInfo.Type == ApplicationType.Studio) 
            {
                // Trailing backslashes and spaces are removed so that LastIndexOf finds the
                // separator before the last directory name, not the closing one. For example,
                // Root\Bin\ becomes Root\Bin, and the Substring step then gives Root\.
                path = path.TrimEnd(new char[] { '\\', ' ' });
                path = path.Substring(0, path.LastIndexOf("\\") + 1);
            }

            // Every help file path is built by simple concatenation, so helpPath must end with a
            // backslash.
            helpPath = path + @"Documentation\";

            // A single hidden window owns every help window this instance opens. It is also the
            // handle later queried for the last help error.
            parent = new HelpWindow();

            // Scripting applications skip the existence check, so no warning is logged for them.
            if (context.ApplicationInfo.Type != ApplicationType.Scripting)
            {
                string helpFile = helpPath + appResources.HelpFile;
                if (!File.Exists(helpFile))
                {
                    context.ApplicationLog.Warning(LogId.HelpMissing,
                                                  "Application help file does not exist: {0}",
                                                  helpFile);
                }
            }
        }

        public string HelpPath
        {
            get
            {
                return helpPath;
            }
        }

        public void Open(HelpNavigator what)
        {
            string helpFile = helpPath + appResources.HelpFile;
            Help.ShowHelp(parent, helpFile, what);
        }

        /// <param name="topicID"></param>
        public void Open(HelpIDs topicID)
        {
            // Topic IDs are passed to the help system as their decimal integer text.
            string helpFile = helpPath + appResources.HelpFile;
            Help.ShowHelp(parent, helpFile, HelpNavigator.TopicId, ((int)topicID).ToString());
            // If the topic cannot be shown, the main help file opens at its table of contents
            // instead, so the user still gets a help window.
            if (parent.HelpErrorOccured())
            {
                Help.ShowHelp(parent, helpFile, HelpNavigator.TableOfContents);
            }
        }

        /// <param name="topicID"></param>
        public void Open(int topicID)
        {
            string helpFile = helpPath + appResources.HelpFile;
            Help.ShowHelp(parent, helpFile, HelpNavigator.TopicId, topicID.ToString());
            if (parent.HelpErrorOccured())
            {
                Help.ShowHelp(parent, helpFile, HelpNavigator.TableOfContents);
            }
        }

        /// <summary>
        /// Only SpecializedHelp.Scripting opens anything, using a fixed scripting help file name in
        /// the help folder. Any other value does nothing.
        /// </summary>
        public void Open(SpecializedHelp help, HelpNavigator what)
        {
            switch (help)
            {
                case SpecializedHelp.Scripting:
                    Help.ShowHelp(parent, helpPath + "Dorveren PM Application Studio Scripting Help.chm", what);
                    break;
            }
        }

        public void Open(SpecializedHelp help, int topicID)
        {
            switch (help)
            {
                case SpecializedHelp.Scripting:
                    Help.ShowHelp(parent, helpPath + "Dorveren PM Application Studio Scripting Help.chm", HelpNavigator.TopicId, topicID.ToString());
                    break;
            }
            // The fallback always opens the main help file's table of contents, not the scripting
            // file. The error check also runs when the switch opened nothing.
            string helpFile = helpPath + appResources.HelpFile;
            if (parent.HelpErrorOccured())
            {
                Help.ShowHelp(parent, helpFile, HelpNavigator.TableOfContents);
            }
        }

        private IApplicationResources appResources;
        private string helpPath;
        private HelpWindow parent;
    }
}
