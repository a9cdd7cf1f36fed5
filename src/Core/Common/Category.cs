/*
 * Category passed with each ILogger.Write call; Error is its sole member.
 */
namespace Zensaro.Core.Common
{
    public enum Category
    {
        Error
    }
}
