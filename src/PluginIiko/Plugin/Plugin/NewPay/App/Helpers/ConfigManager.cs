/*
 * Reads NewPayConfig.json from the folder that holds the plugin assembly, not the working
 * directory, and deserializes it; a missing file throws FileNotFoundException.
 */
using System.IO;
using System.Text.Json;

namespace Plugin.NewPay.App.Helpers
{
    public static class ConfigManager
    {
        public static NewPayConfig NewPayConfigLoad()
        {
            var folder = Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location);
            return JsonSerializer.Deserialize<NewPayConfig>(File.ReadAllText(Path.Combine(folder, "NewPayConfig.json")));
        }
    }

    public sealed class NewPayConfig
    {
        public string UserToken { get; set; }
    }
}
