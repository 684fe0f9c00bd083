/*
 * Initialize loads NewPay's config, so a missing or malformed file throws here.
 */
using Plugin.NewPay.App.Helpers;

namespace Plugin.NewPay
{
    public static class PluginContext
    {
        public static void Initialize()
        {
            ConfigManager.NewPayConfigLoad();
        }
    }
}
