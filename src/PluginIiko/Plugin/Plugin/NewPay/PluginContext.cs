using Plugin.NewPay.App.Helpers;

namespace Plugin.NewPay
{
    public static class PluginContext
    {
        public static NewPayConfig Config { get; private set; }

        public static void Initialize()
        {
            Config = ConfigManager.NewPayConfigLoad();
        }
    }
}
