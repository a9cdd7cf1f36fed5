using System;
using System.IO;

namespace Zensaro.WorkflowFramework.Tests
{
    /// <summary>
    /// A temporary folder for a test's files, removed on Dispose.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = Directory.CreateDirectory(
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Writes text to a file below the folder, making its folders, and returns its full path.
        /// </summary>
        public string Write(string name, string text)
        {
            var file = System.IO.Path.Combine(Path, name);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
