/*
 * Gives typed, read-only access to the localized texts of the control library. Every property
 * looks up the key of its own name in one shared ResourceManager, using the Culture override if
 * set. Nothing is cached but the manager, so each read is a fresh lookup and a change to Culture
 * shows on the next read.
 */
using System.Globalization;
using System.Resources;

namespace QuateTo.Controls
{
    /// <summary>
    /// The texts of the controls, read from the embedded QuateTo.Controls.Strings table.
    /// </summary>
    internal class Strings
    {
        /// <summary>
        /// Created on first use by the ResourceManager getter; other members reach it only through
        /// that getter.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // The base name must match the embedded resource of this assembly; if no resource set
            // can be found for it, GetString throws MissingManifestResourceException rather than
            // returning null.
            get { return resourceMan ?? (resourceMan = new ResourceManager("QuateTo.Controls.Strings", typeof(Strings).Assembly)); }
        }

        /// <summary>
        /// Left null, lookups use the current UI culture of the calling thread; set it to force one
        /// language for every text here.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each getter returns null when its key is absent from the table and from its fallback
        /// cultures.
        /// </summary>
        internal static string Abort {
            get { return ResourceManager.GetString("Abort", Culture); }
        }

        internal static string BasicAuthentication {
            get { return ResourceManager.GetString("BasicAuthentication", Culture); }
        }

        /// <summary>
        /// Button_Finish, Button_Next, Button_Previous and Button_TextCancel label the buttons of
        /// CrashDumpWizard.
        /// </summary>
        internal static string Button_Finish {
            get { return ResourceManager.GetString("Button_Finish", Culture); }
        }

        internal static string Button_Next {
            get { return ResourceManager.GetString("Button_Next", Culture); }
        }

        internal static string Button_Previous {
            get { return ResourceManager.GetString("Button_Previous", Culture); }
        }

        internal static string Button_TextCancel {
            get { return ResourceManager.GetString("Button_TextCancel", Culture); }
        }

        internal static string Button_TextHelp {
            get { return ResourceManager.GetString("Button_TextHelp", Culture); }
        }

        internal static string Cancel {
            get { return ResourceManager.GetString("Cancel", Culture); }
        }

        /// <summary>
        /// The property name and its key are the same string, so renaming one without the other
        /// makes the lookup miss.
        /// </summary>
        internal static string CopyToClipbard {
            get { return ResourceManager.GetString("CopyToClipbard", Culture); }
        }

        internal static string Crashdumperror_Title {
            get { return ResourceManager.GetString("Crashdumperror_Title", Culture); }
        }

        internal static string Delete {
            get { return ResourceManager.GetString("Delete", Culture); }
        }

        internal static string DetailedMessage {
            get { return ResourceManager.GetString("DetailedMessage", Culture); }
        }

        internal static string Details {
            get { return ResourceManager.GetString("Details", Culture); }
        }

        internal static string HideDetails {
            get { return ResourceManager.GetString("HideDetails", Culture); }
        }

        internal static string Ignore {
            get { return ResourceManager.GetString("Ignore", Culture); }
        }

        internal static string Keep {
            get { return ResourceManager.GetString("Keep", Culture); }
        }

        internal static string Message {
            get { return ResourceManager.GetString("Message", Culture); }
        }

        /// <summary>
        /// MessageTypeError, MessageTypeInfo and MessageTypeWarning are separate keys; a culture
        /// lacking one falls back to the neutral table for that key alone.
        /// </summary>
        internal static string MessageTypeError {
            get { return ResourceManager.GetString("MessageTypeError", Culture); }
        }

        internal static string MessageTypeInfo {
            get { return ResourceManager.GetString("MessageTypeInfo", Culture); }
        }

        internal static string MessageTypeWarning {
            get { return ResourceManager.GetString("MessageTypeWarning", Culture); }
        }

        internal static string Messages {
            get { return ResourceManager.GetString("Messages", Culture); }
        }

        /// <summary>
        /// Msg_Crashdumperror and Crashdumperror_Title are read apart, so a culture can translate
        /// one and fall back on the other.
        /// </summary>
        internal static string Msg_Crashdumperror {
            get { return ResourceManager.GetString("Msg_Crashdumperror", Culture); }
        }

        internal static string Msg_EmptyUsername {
            get { return ResourceManager.GetString("Msg_EmptyUsername", Culture); }
        }

        internal static string Msg_SelectSsoProvider {
            get { return ResourceManager.GetString("Msg_SelectSsoProvider", Culture); }
        }

        internal static string No {
            get { return ResourceManager.GetString("No", Culture); }
        }

        internal static string OK {
            get { return ResourceManager.GetString("OK", Culture); }
        }

        internal static string Retry {
            get { return ResourceManager.GetString("Retry", Culture); }
        }

        internal static string ShowDetails {
            get { return ResourceManager.GetString("ShowDetails", Culture); }
        }

        internal static string Source {
            get { return ResourceManager.GetString("Source", Culture); }
        }

        internal static string Stop {
            get { return ResourceManager.GetString("Stop", Culture); }
        }

        internal static string SuppressMessage {
            get { return ResourceManager.GetString("SuppressMessage", Culture); }
        }

        internal static string TypeMessage {
            get { return ResourceManager.GetString("TypeMessage", Culture); }
        }

        /// <summary>
        /// Yes, No, OK, Cancel, Abort, Retry and Ignore are looked up one by one like the rest,
        /// from this table and not from the system's own button texts.
        /// </summary>
        internal static string Yes {
            get { return ResourceManager.GetString("Yes", Culture); }
        }
    }
}
