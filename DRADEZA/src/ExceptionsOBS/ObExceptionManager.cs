using OpenBeeApi.Common;

namespace DRADEZA.ExceptionsOBS
{
    /// <summary>
    /// Turns an error answered by the portal into the text shown to the user.
    /// </summary>
    public static class ObExceptionManager
    {
        private static string Describe(ObException exception)
        {
            if (exception == null)
                return string.Empty;
            string text = string.IsNullOrEmpty(exception.message) ? exception.Message : exception.message;
            return string.IsNullOrEmpty(exception.code) ? text : exception.code + " : " + text;
        }

        public static string AddDocTypeError(ObException exception)
        {
            return Describe(exception);
        }

        public static string GetTypesDocumentsError(ObException exception)
        {
            return Describe(exception);
        }

        /// <summary>The last error the portal gave while adding a metadata.</summary>
        public static string AddMetadataError(string lastError)
        {
            return lastError ?? string.Empty;
        }
    }
}
