/*
 * Plain data holder for one job order: header values read from the root element's attributes, plus
 * the ordered parameter sets whose file instructions JobOrderFileHandler checks and runs.
 */
using System;
using System.Collections.Generic;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// JobOrder Model
    /// </summary>
    public class JobOrder
    {
        /// <summary>
        /// Guid.Empty when the joGUID attribute is missing or does not parse.
        /// </summary>
        public Guid JoGUID { get; set; }
        public string JoType { get; set; }

        public bool IsLocked { get; set; }
        public string LockKey { get; set; }

        public string FileVersion { get; set; }
        public string ArrayId { get; set; }
        public string AffyBarcode { get; set; }

        public string Status { get; set; }
        public string ExecutionErrorCode { get; set; }

        public DateTime StartTimestamp { get; set; }
        public DateTime StopTimestamp { get; set; }

        public string Priority { get; set; }

        public DateTime CreatedOn { get; set; }
        public DateTime LastModified { get; set; }

        public bool IsReadOnly { get; set; }
        public bool ExistsOnServer { get; set; }
        public bool IsRequired { get; set; }
        public bool OverwriteOutputFiles { get; set; }

        /// <summary>
        /// ReadJobOrder sets this to an empty list before adding any set, so a read order never has
        /// it null.
        /// </summary>
        public IList<ParameterSet> ParameterSets { get; set; }
    }
}
