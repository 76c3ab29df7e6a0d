namespace QuateTo.Controls
{
  /// <summary>
  /// Die Startordner fuer die Ordnerauswahl.
  /// </summary>
  public enum BrowserFolders
  {
    /// <summary>
    /// Explicit values for the starting folder of the folder selection.
    /// </summary>
    Desktop = 0,
    Favorites = 1,
    MyComputer = 2,
    MyDocuments = 3,
    MyPictures = 4,
    NetAndDialUpConnections = 5,
    NetworkNeighborhood = 6,
    Printers = 7,
    Recent = 8,
    SendTo = 9,
    StartMenu = 10,
    Templates = 11,
    Document = MyDocuments,
  }

  /// <summary>
  /// Die Stile fuer die Ordnerauswahl.
  /// </summary>
  public enum BrowserStyles
  {
    /// <summary>
    /// The values run 0 to 6 and are not bit flags, so a value stands for exactly one style and
    /// cannot be combined.
    /// </summary>
    BrowseForComputer = 0,
    BrowseForEverything = 1,
    BrowseForPrinter = 2,
    RestrictToDomain = 3,
    RestrictToFilesystem = 4,
    RestrictToSubfolders = 5,
    ShowTextBox = 6,
    ShowNewFolder = 7,
  }
}
