/*
 * Hands out the ValidateStarter implementation of IImportValidator.
 */
namespace SolviTix.Common.ContentImport
{
    public class ValidateFactory
    {
        public static IImportValidator GetImportValidator()
        {
            return new ValidateStarter();
        }
    }
}
