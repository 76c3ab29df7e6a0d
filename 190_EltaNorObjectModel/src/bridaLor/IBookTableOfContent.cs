namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Table of contents of a book, kept as its XML definition.
    /// </summary>
    public interface IBookTableOfContent
    {
        string Definition { get; set; }
    }
}
