using System.Diagnostics;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// Writes the updater's log lines to the trace listeners, with the level as their category.
    /// </summary>
    public class Logger
    {
        private static readonly Logger instance = new Logger();

        public static Logger getInstance()
        {
            return instance;
        }

        public void writeLog(string log, int level)
        {
            Trace.WriteLine(log, level.ToString());
        }
    }
}
