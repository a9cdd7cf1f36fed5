namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// What the caller does when a parameter's action fails.
    /// </summary>
    public enum ErrorStrategy
    {
        Fail
    }
}
