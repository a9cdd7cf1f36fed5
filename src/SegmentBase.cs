/*
 * Empty abstract base that restricts which types SegmentFilteringConfigReader.ReadFilterSettings
 * accepts.
 */
namespace Zensaro.WorkflowFramework
{
    public abstract class SegmentBase
    {
    }
}
