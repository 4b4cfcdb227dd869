using System.Globalization;
using System.Threading;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The UI language of the thread that first asks for it, the start; worker threads take it on
    /// so that they read ResourceStr in the same language.
    /// </summary>
    public class CLocalize
    {
        private static readonly CLocalize instance = new CLocalize();
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

        public static CLocalize getInstance()
        {
            return instance;
        }

        public CultureInfo getCulture()
        {
            return culture;
        }
    }
}
