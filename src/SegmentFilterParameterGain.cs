/*
 * Gain-segment filter limits that SegmentFilteringConfigReader sets from same-named attributes;
 * unset ones stay false or zero.
 */
namespace Zensaro.WorkflowFramework
{
    public class SegmentFilterParameterGain : SegmentBase
    {
        public bool markerCountFilteringEnabled { get; set; }
        public uint minimumMarkerCount { get; set; }
        public bool lengthFilteringEnabled { get; set; }
        public uint minimumLength { get; set; }
    }
}
