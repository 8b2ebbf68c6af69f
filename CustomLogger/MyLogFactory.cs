using System;
using System.IO;
using System.Reflection;

namespace CustomLogger
{
    /// <summary>
    /// Hands out loggers of one kind; CSV_File loggers append to "&lt;assembly name&gt;.log.csv" in
    /// the user's local application data folder.
    /// </summary>
    public class MyLogFactory
    {
        /// <summary>
        /// CSV_File is the only kind, so the factory keeps nothing of it.
        /// </summary>
        public static MyLogFactory GetInstance(LoggerType loggerType)
        {
            return new MyLogFactory();
        }

        public ILogger GetLogger(Assembly assembly, Type type)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return new CsvFileLogger(Path.Combine(folder, assembly.GetName().Name + ".log.csv"), type);
        }
    }

    /// <summary>
    /// Appends one line per entry: time, level, the logging type's name, the message.
    /// </summary>
    internal class CsvFileLogger : ILogger
    {
        private static readonly object s_Lock = new object();
        private readonly string m_FilePath;
        private readonly Type m_Type;

        public CsvFileLogger(string filePath, Type type)
        {
            m_FilePath = filePath;
            m_Type = type;
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        private void Write(string level, string message)
        {
            string line = String.Join(",", Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")), Quote(level),
                                      Quote(m_Type.FullName), Quote(message)) + Environment.NewLine;
            lock (s_Lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_FilePath));
                File.AppendAllText(m_FilePath, line);
            }
        }

        private static string Quote(string field)
        {
            if (field == null) return String.Empty;
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return field;
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }
}
