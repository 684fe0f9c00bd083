// Stand-in for iikoFront: reads a plugin's licence module; its licence server, not rebuilt, always refuses.
using System;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

var type = Assembly.LoadFrom(args[0]).GetTypes().Single(typeof(IFrontPlugin).IsAssignableFrom);
var moduleId = type.GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
Console.WriteLine($"Module {moduleId} has no licence: plugin {type.FullName} is not loaded.");
return 1;
