/*
 * Initialize and Shutdown each log one Information message marking the view session's opening and
 * closing.
 */
using Serilog;

namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
            Log.Information("View session opened");
        }

        public static void Shutdown()
        {
            Log.Information("View session closed");
        }
    }
}
