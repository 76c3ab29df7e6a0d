using System;

namespace QuaneRa.Designers
{
    /// <summary>
    ///  Event udalosti, ktori nastala pocas zisukavania error v liste</summary>
    internal delegate void GetErrorsCountEventHandler(object sender, ErrorsCounterEventArgs e);

    /// <summary>
    ///  Event, ktory oznamuje o chybe pocas vytvarania listu zo stringu</summary>
    internal delegate void ListSetFailedEventHandler(object sender, ErrorEventArgs e);

    /// <summary>
    ///  Event, ktory oznamuje, ze bol uspesne vytvoreny nejaky list zo stringu</summary>
    internal delegate void ListSetEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Implemented by objects that can report whether they are in an error state.
    /// </summary>
    public interface IErrorStateObject
    {
        bool HasErrors { get; }
    }
}
