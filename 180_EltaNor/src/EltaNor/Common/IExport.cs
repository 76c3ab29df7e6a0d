namespace EltaNor.Common
{
    // Represents any entity that can be exported as a XML
    // text to a string
    public interface IExport
    {
        // Exports instance's data as a XML string
        string Export();
    }
}
