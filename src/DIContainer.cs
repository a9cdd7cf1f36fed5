using System;
using System.Collections.Generic;
using Zensaro.Core.Common;
using Zensaro.Utilities;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// Holds the services the library resolves by key; the text logger writes to
    /// WorkflowFramework.log in the application's base directory.
    /// </summary>
    public static class DIContainer
    {
        private static readonly Dictionary<string, object> m_Instances = new Dictionary<string, object>
        {
            { AffxResource.TextLoggerKey, new TextLogger(System.IO.Path.Combine(AppContext.BaseDirectory, "WorkflowFramework.log")) }
        };

        public static T Resolve<T>(string key)
        {
            return (T)m_Instances[key];
        }
    }
}
