using System;
using System.Runtime.InteropServices;

namespace Ixritra.PM.Multimedia
{
    /// <summary>
    /// Classes for playing sound
    /// </summary>
    public class Speaker
    {
        /// <summary>
        /// Constants used for the uType of the <see cref="MessageBeep" />
        /// </summary>
        [Flags]
        public enum MessageBoxSounds
        {
            /// <summary>
            /// the Windows Default Beep sound.
            /// </summary>
            Default = 0x00000000,
            /// <summary>
            /// Windows Critical Stop Sound
            /// </summary>
            Hand = 0x00000010,
            /// <summary>
            /// Windows Query Sound
            /// </summary>
            Question = 0x00000020,
            /// <summary>
            /// Windows Exclamation Sound
            /// </summary>
            Exclamation = 0x00000030,
            /// <summary>
            /// Windows Asterisk Sound
            /// </summary>
            Asterisk = 0x00000040,
            /// <summary>
            /// Critical Error
            /// </summary>
            Error = 0x00000010,
            /// <summary>
            /// Informational Messages
            /// </summary>
            Information = 0x00000040,
            /// <summary>
            /// Critical Stop
            /// </summary>
            Stop = 0x00000010,
            /// <summary>
            /// Warning Sounds
            /// </summary>
            Warning = 0x00000030,
        }
        /// <summary>
        /// The Boolean result is ignored by Beep, so a failed beep goes unreported.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(int uType);

        /// <summary>
        /// All members are static, so instances serve no purpose.
        /// </summary>
        public Speaker()
        {
        }

        /// <summary>
        /// Play the system default sound
        /// </summary>
        public static void Beep()
        {
            // Default is zero, which plays the default beep.
            Beep(MessageBoxSounds.Default);
        }

        /// <summary>
        /// Play a sound from <see cref="MessageBoxSounds" />.
        /// </summary>
        /// <param name="sound">The sound to play.</param>
        public static void Beep(MessageBoxSounds sound)
        {
            // The enum values are passed straight through as uType. Error, Stop and Hand share one
            // value, as do Warning and Exclamation, and Information and Asterisk, so ToString on a
            // value may print any of its alias names.
            MessageBeep((int)sound);
        }
    }
}
