/*
 * Holds one file instruction of a job order: its paths, the Action JobOrderFileHandler dispatches
 * on, the ErrorStrategy used for grouping, and RequiredFile as text.
 */
using System;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// Parameter Model
    /// </summary>
    public class Parameter
    {
        public string ConfigDatabase { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }

        public FileHandler Action { get; set; }

        public string RequiredFile { get; set; }

        public ErrorStrategy Strategy { get; set; }
    }
}
