namespace CustomLogger
{
    public interface ILogger
    {
        /// <summary>
        /// The only level offered; every entry is logged as an error.
        /// </summary>
        void Error(string message);
    }

    public enum LoggerType
    {
        CSV_File
    }
}
