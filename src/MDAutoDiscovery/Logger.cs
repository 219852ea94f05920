/*
 * Writes the program's log. Every line carries the time and the level name, and is appended to
 * AutoDiscovery.log in the program's folder. The file is opened on the first message after start
 * or after closeLogFile, and every write is flushed, so lines written before a crash stay in the
 * file. Calls from several threads are serialized, and no failure ever reaches the caller.
 */
using System;
using System.IO;

namespace MDAutoDiscovery
{
    public class Logger
    {
        /// <summary>
        /// Severity levels, also the index into LEVEL_NAMES.
        /// </summary>
        public const int CRITICAL = 0, WARNING = 1, INFORMATIONAL = 2;
        private static readonly string[] LEVEL_NAMES = { "CRITICAL", "WARNING", "INFORMATIONAL" };
        private const string LOG_FILE_NAME = "AutoDiscovery.log";
        private static readonly Logger m_Instance = new Logger();
        /// <summary>
        /// Null while the file is closed; guarded by locking this instance.
        /// </summary>
        private StreamWriter m_Writer;

        private Logger()
        {
        }

        public static Logger getInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Appends one line. A file that cannot be opened or written loses the message silently.
        /// </summary>
        public void logMessage(int level, string text)
        {
            lock (this)
            {
                try
                {
                    if (m_Writer == null)
                    {
                        m_Writer = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOG_FILE_NAME), true);
                        m_Writer.AutoFlush = true;
                    }
                    m_Writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + LEVEL_NAMES[level] + " " + text);
                }
                catch (Exception)
                {
                    closeLogFile();
                }
            }
        }

        /// <summary>
        /// Closes the file; a later message opens it again.
        /// </summary>
        public void closeLogFile()
        {
            lock (this)
            {
                try
                {
                    if (m_Writer != null)
                    {
                        m_Writer.Close();
                    }
                }
                catch (Exception)
                {
                }
                m_Writer = null;
            }
        }
    }
}
