namespace Zensaro.Utilities
{
    /// <summary>
    /// Shared keys and formats.
    /// </summary>
    public static class AffxResource
    {
        /// <summary>
        /// The key the text logger is resolved under.
        /// </summary>
        public const string TextLoggerKey = "TextLogger";

        /// <summary>
        /// {0} method name, {1} message, {2} exception source, {3} stack trace.
        /// </summary>
        public const string LogFormat = "{0}: {1} Source: {2} StackTrace: {3}";
    }
}
