/*
 * Starts and stops a front-office plugin. The constructor sets up Serilog with a Sentry sink and
 * an iiko sink, initializes the plugin context and view session, then starts the main payment
 * logic, which registers disposables on a shared stack. Startup errors are written to the host log
 * and not rethrown. Dispose undoes this in reverse: it stops the main logic, disposes the
 * subscriptions last-in-first-out, shuts down the view session, then flushes Serilog. Each
 * teardown step catches its own errors so that the later steps still run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extension;
using Plugin.NewPay.App.Helpers;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;
using Serilog.Events;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by NewPay.Main.Run; a stack so that teardown disposes items in reverse order of
        /// registration.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            try
            {
                // The logger has to exist before the later steps log anything.
                InitializeComponents();

                ViewSession.Initialize();
                
                NewPay.Main.Run(subscriptions);

                // Logged at Warning so that Sentry, whose event threshold is Warning, records the
                // start.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", "iiko-fps",
                    "0.8.13.1", "dev");
            }
            catch (Exception e)
            {
                // Subscriptions pushed before the failure stay on the stack and are still disposed
                // in Dispose.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            NewPay.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", "iiko-fps")
                .Enrich.WithProperty("SourceName", "plugin")
                .Enrich.WithProperty("ReleaseVersion", "0.8.13.1")
                .Enrich.WithProperty("ReleaseType", "dev")
                .WriteTo.Sentry(item =>
                {
                    
                    item.Dsn = "https://public_key@sentry.example/1";
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 200;
                    item.Environment = "dev";
                    item.Release = "0.8.13.1";
                    // Information-level entries are kept only as breadcrumbs attached to later
                    // events, up to the 200 set above.
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;
                    
                    // AddUserId handles its own errors, but AddIikoTags does not, so a failure
                    // there stops logger creation and ends up in the constructor's catch.
                    AddUserId(item);
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        private static void AddUserId(Sentry.Serilog.SentrySerilogOptions item)
        {
            try
            {
                var config = ConfigManager.NewPayConfigLoad();
                // The tag carries the hex SHA-256 digest of the token, not the token itself.
                item.DefaultTags.Add("UserToken", Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(config.UserToken))));   
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
        }

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId",   terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("CompanyName",  restaurant.CompanyName);
            item.DefaultTags.Add("DepartmentId", restaurant.DepartmentId.ToString());
        }

        public void Dispose()
        {
            try
            {
                NewPay.Main.Stop();
            }
            catch (InvalidComObjectException) { /* ignore */ }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            // Each item is popped before Dispose runs, so one that throws is logged and the loop
            // moves on without retrying it.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException) { /* ignore */ }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }
            
            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
            //Закрываем логгер
            Log.CloseAndFlush();

            // Uses the host log because Serilog has just been closed.
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
