using System;

namespace Zensaro.Core.Common
{
    /// <summary>
    /// Appends one line per Write (time, category, severity, message) to a text file.
    /// </summary>
    public class TextLogger : ILogger
    {
        private readonly string m_FileName;

        public TextLogger(string fileName)
        {
            m_FileName = fileName;
        }

        public void Write(string message, Category category, Severity severity)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}", DateTime.Now, category, severity, message);
            System.IO.File.AppendAllText(m_FileName, line + Environment.NewLine);
        }
    }
}
