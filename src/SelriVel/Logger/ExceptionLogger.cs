using System;
using System.IO;

namespace SelriVel.Logger
{
    /// <summary>
    /// The error log that every catch block writes to: one line per error.
    /// </summary>
    public class ExceptionLogger
    {
        public const string DEFAULT_LOG_FILE_NAME = "SelriVel.UI.MailPreview.log";
        private string m_strLogFilePath;

        /// <summary>
        /// An empty path means the default log file in the system temp folder.
        /// </summary>
        public ExceptionLogger(string p_strLogFilePath)
        {
            m_strLogFilePath = string.IsNullOrEmpty(p_strLogFilePath)
                ? Path.Combine(Path.GetTempPath(), DEFAULT_LOG_FILE_NAME)
                : p_strLogFilePath;
        }

        /// <summary>
        /// Appends the time, class, method and exception as one line. It is called from catch
        /// blocks, so a failure to write is swallowed.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            try
            {
                File.AppendAllText(m_strLogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + p_strClassName + "\t"
                    + p_strMethodName + "\t" + Convert.ToString(p_objException).Replace(Environment.NewLine, " ") + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
