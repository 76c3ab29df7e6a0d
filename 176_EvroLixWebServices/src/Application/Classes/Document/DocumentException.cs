using System;

namespace EvroLix.WebServices.Application.Classes.Document
{
    /// <summary>A web-host result document that does not have the expected form.</summary>
    public class DocumentException : Exception
    {
        public DocumentException(string message)
            : base(message)
        {
        }
    }
}
