/*
 * Metadata key names and size limits for error analytics; each named key is MetaPrefix followed by
 * a suffix.
 */
namespace Alsanor.Services.ErrorAnalytics
{
    public static class Constants
    {
        public const string MetaPrefix = "__SDK_EA_";
        public const string MetaKeySource = "__SDK_EA_source";
        public const string MetaKeyEncodingError = "__SDK_EA_encoding_error";
        public const int MaxMetaDataSize = 1500;
        public const int MaxParseableExceptionLogSize = 200;
    }
}
