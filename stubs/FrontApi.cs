// Stand-in for Resto.Front.Api, iikoFront's plugin API, which no registry serves.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static IikoLog Log { get; } = new IikoLog();
        public static Operations Operations { get; set; }
    }

    public sealed record Operations(Func<(Guid Id, string Name)> GetHostTerminal, Func<(string CompanyName, Guid DepartmentId)> GetHostRestaurant);

    public sealed class IikoLog
    {
        public void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("WARN " + message);
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine($"ERROR {message} {exception?.GetType().Name}");
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    public sealed class PluginLicenseModuleIdAttribute(int moduleId) : Attribute
    {
        public int ModuleId { get; } = moduleId;
    }
}
