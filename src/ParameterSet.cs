/*
 * Groups the Parameters read from one ParameterSet element with that element's subgroup and
 * executable names.
 */
using System.Collections.Generic;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// ParameterSet Model
    /// </summary>
    public class ParameterSet
    {
        public string SubgroupType { get; set; }
        public string SubgroupName { get; set; }
        public string ExecutableName { get; set; }

        public IList<Parameter> Parameters { get; set; }
    }
}
