namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// File actions a job order parameter can name; Unknown is kept for a missing or unrecognised
    /// action.
    /// </summary>
    public enum FileHandler
    {
        Unknown,
        Copy,
        CopyDNO,
        CopyDEE,
        Delete,
        DeleteFolder,
        Move,
        MoveOverwrite,
        IfNotExist,
        Rename,
        ReadOnly
    }
}
