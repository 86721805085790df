/*
 * Holds three strings describing a conversion result: output type, conversion type and quality.
 * The constructor sets all three, and plain properties over private fields let callers replace
 * them later.
 */
namespace ABBYYEngine
{
    public class DocumentResultParams
    {
        private string _conversionQuality;
        private string _conversionType;
        private string _conversionOutputType;

        /// <summary>
        /// The first parameter fills ConversionOutputType, so the argument order differs from the
        /// property order below.
        /// </summary>
        public DocumentResultParams(string convertionOutputType, string conversionType, string conversionQuality)
        {
            ConversionOutputType = convertionOutputType;
            ConversionType = conversionType;
            ConversionQuality = conversionQuality;
        }

        public string ConversionQuality { get => _conversionQuality; set => _conversionQuality = value; }
        public string ConversionType { get => _conversionType; set => _conversionType = value; }
        public string ConversionOutputType { get => _conversionOutputType; set => _conversionOutputType = value; }
    }
}
