/*
 * Holds smoothing and joining settings that SmoothingJoiningParameterReader fills from same-named
 * child elements of a CopyNumberSmoothRule; settings absent from the file stay false or zero.
 */
namespace Zensaro.WorkflowFramework
{
    public class SmoothingJoiningParameter
    {
        public bool smoothEnabled { get; set; }
        public bool smoothLimitStateJump { get; set; }
        public double smoothMaximumStateJump { get; set; }
        public bool joinEnabled { get; set; }
        public bool joinLimitFlankingStateJump { get; set; }
        public double joinMaximumFlankingStateJump { get; set; }
        public bool joinLimitMarkerCount { get; set; }
        public uint joinMaximumMarkerCount { get; set; }
        public bool joinLimitLength { get; set; }
        public uint joinMaximumLength { get; set; }
    }
}
