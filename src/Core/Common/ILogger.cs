namespace Zensaro.Core.Common
{
    /// <summary>
    /// Writes a message under a category and severity.
    /// </summary>
    public interface ILogger
    {
        void Write(string message, Category category, Severity severity);
    }
}
