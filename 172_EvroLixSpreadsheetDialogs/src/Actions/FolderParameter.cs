using System;
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.ObjectModel;


using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
/// <summary>
/// Represents an Action parameter of 'Book' type.
/// </summary>
public class FolderParameter : ActionParameter
{
    #region Fields

    /// <summary>
    /// The GUID of the book.
    /// </summary>
    String _bookGuid;

    #endregion


    #region Constructors

    /// <summary>
    /// Creates a Book Params instances.
    /// </summary>
    /// <param name="action">
    /// The action the parameter belongs to.
    /// </param>
    public FolderParameter(IAction action)
        : base(action)
    {
        // A null GUID stands for "ask for the book when the action runs" (see Value).
        _bookGuid = null;
    }

    #endregion


    #region Properties

    /// <summary>
    /// See base class.
    /// </summary>
    public override String Name
    {
        get
        {
            return Strings.ACTIONS_PARAMETER_NAME_BOOKSELECTION;
        }
    }

    /// <summary>
    /// Gets and Sets the GUID of the book.
    /// </summary>
    public String BookGuid
    {
        get
        {
            return _bookGuid;
        }
        set
        {
            _bookGuid = value;
        }
    }

    /// <summary>
    /// See base class.
    /// </summary>
    public override String Value
    {
        get
        {
            // An empty GUID is not an error; the parameter then shows the prompt text instead of a
            // book name.
            if (BookGuid == null || BookGuid.Length == 0)
                return Strings.ACTIONS_SHOW_BOOK_DIALOG;
            IBook book = this.Book;
            // A GUID that no longer resolves gives null here; GetErrorInfo reports the same case
            // as an invalid value.
            if (book != null)
                return book.Name.LocalizedText;
            else
                return null;
        }
    }

    /// <summary>
    /// See base class.
    /// </summary>
    public override ParameterTypes Type
    {
        get
        {
            return ParameterTypes.Folder;
        }
    }

    /// <summary>
    /// Get the book referenced by the GUID.
    /// </summary>
    public IBook Book
    {
        get
        {
            if (String.IsNullOrEmpty(BookGuid))
                return null;
            // new Guid throws FormatException when the stored string is not a valid GUID, for
            // example after ReadXml has loaded one.
            IBook book = this.Action.FindBook(new Guid(BookGuid));
            return book;
        }
    }

    #endregion


    #region Methods

    /// <summary>
    /// See base class.
    /// </summary>
    public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
    {
        // Callers may pass null; the list is created so errors can still be added to it.
        if (errors == null)
            errors = new List<ErrorInfo>();
        if (!String.IsNullOrEmpty(BookGuid))
        {
            if (Book == null)
                errors.Add(new ErrorInfo(ValueErrorFlags.Name, Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
        }
    }

    /// <summary>
    /// See base class.
    /// </summary>
    public override void WriteXml(XmlBuilder builder, bool fromInputs)
    {
        builder.BeginElement<ParameterTypes>(XmlText.This, XmlText.ParmType, this.Type);
        // The raw GUID is written out, not the book name, so that ReadXml can restore it.
        builder.BeginElement<String>(XmlText.Value, _bookGuid);
        builder.EndElement(); // value
        builder.EndElement(); // parameter
    }

    /// <summary>
    /// See base class.
    /// </summary>
    public override void ReadXml(XmlLoader loader, bool fromInputs)
    {
        loader.ReadElement<String>(XmlText.Value, out _bookGuid);
    }

    #endregion
}
}
