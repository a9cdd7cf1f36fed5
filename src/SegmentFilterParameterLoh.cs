/*
 * Limits for loh segments, set by SegmentFilteringConfigReader from same-named attributes; unset
 * ones stay false or zero.
 */
namespace Zensaro.WorkflowFramework
{
    public class SegmentFilterParameterLoh : SegmentBase
    {
        public bool markerCountFilteringEnabled { get; set; }
        public uint minimumMarkerCount { get; set; }
        public bool lengthFilteringEnabled { get; set; }
        public uint minimumLength { get; set; }
    }
}
