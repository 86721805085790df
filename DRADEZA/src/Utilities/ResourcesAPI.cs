// The project's own message helper (missing from the first commit), written from its callers
// in 024 (LADSearchUtilities): the text logged when a method of the OCR library fails.
namespace DRADEZA.Utilities
{
    public static class ResourcesAPI
    {
        /// <summary>
        /// Message logged when a method of ABBYYEngine throws.
        /// </summary>
        public static string SomethingWentWrongWithMethodABBYYEngine(string methodName)
        {
            return $"Une erreur est survenue lors de l'appel de la méthode {methodName} (ABBYYEngine)";
        }
    }
}
