/*
 * Supplies application assets: the help and licensing help file names, the icon, and the about-box
 * and splash images. It also looks up strings by name, optionally for an explicit CultureInfo.
 */
using System.Drawing;
using System.Globalization;

namespace EltaNor.Common
{
    public interface IApplicationResources
    {
        string HelpFile                     { get; }
        string LicensingHelpFile            { get; }
        Icon   Icon                         { get; }
        Image  AboutBoxImage                { get; }
        Image  SplashScreenImage            { get; }
        
        string GetString(string name);
        string GetString(string name, CultureInfo culture);
    }
}
