namespace JobOrderReader
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class JobOrderReaderResource
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal JobOrderReaderResource()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    var manager = new System.Resources.ResourceManager("JobOrderReader.JobOrderReaderResource", typeof(JobOrderReaderResource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ActionUnknown
        {
            get { return ResourceManager.GetString("ActionUnknown", resourceCulture); }
        }

        public static string ActionUnResolved
        {
            get { return ResourceManager.GetString("ActionUnResolved", resourceCulture); }
        }

        public static string CopyActionName
        {
            get { return ResourceManager.GetString("CopyActionName", resourceCulture); }
        }

        public static string DestinationFilePathIsEmpty
        {
            get { return ResourceManager.GetString("DestinationFilePathIsEmpty", resourceCulture); }
        }

        public static string DestinationFilePathIsExist
        {
            get { return ResourceManager.GetString("DestinationFilePathIsExist", resourceCulture); }
        }

        public static string NoDestinationFolder
        {
            get { return ResourceManager.GetString("NoDestinationFolder", resourceCulture); }
        }

        public static string SameLocation
        {
            get { return ResourceManager.GetString("SameLocation", resourceCulture); }
        }

        public static string SourceFilePathCannotbeCopy
        {
            get { return ResourceManager.GetString("SourceFilePathCannotbeCopy", resourceCulture); }
        }

        public static string SourceFilePathCannotbeDeleted
        {
            get { return ResourceManager.GetString("SourceFilePathCannotbeDeleted", resourceCulture); }
        }

        public static string SourceFilePathIsEmpty
        {
            get { return ResourceManager.GetString("SourceFilePathIsEmpty", resourceCulture); }
        }

        public static string SourceFilePathNotExist
        {
            get { return ResourceManager.GetString("SourceFilePathNotExist", resourceCulture); }
        }

        public static string StrategyUnknown
        {
            get { return ResourceManager.GetString("StrategyUnknown", resourceCulture); }
        }

        public static string UndoTheActionUnResolved
        {
            get { return ResourceManager.GetString("UndoTheActionUnResolved", resourceCulture); }
        }
    }
}
