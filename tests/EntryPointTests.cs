/*
 * Runs the plugin entry point against stub host operations and captures the console, where the
 * stub iiko log writes. The tests then check message order, check that failures are logged as
 * errors, and check that the config token never appears.
 */
using System;
using System.IO;
using Plugin;
using Resto.Front.Api;
using Xunit;

public class EntryPointTests
{
    private static string Run(Func<(Guid, string)> terminal)
    {
        // Only the terminal lookup varies between tests; the restaurant lookup is fixed.
        PluginContext.Operations = new Operations(terminal, () => ("Cafe", Guid.Empty));
        var console = new StringWriter();
        Console.SetOut(console);
        new EntryPoint().Dispose();
        // Every run, even one that logs an error, must still end with the stop message.
        Assert.EndsWith("INFO Plugin stopped." + Environment.NewLine, console.ToString());
        return console.ToString();
    }

    [Fact]
    public void StartsAndStopsInOrder()
    {
        File.WriteAllText("NewPayConfig.json", "{\"UserToken\":\"t7\"}");
        var log = Run(() => (Guid.Empty, "Bar"));
        Assert.Matches("(?s)opened.*running.*WARN Start project:\"iiko-fps\".*NewPay stopped.*closed", log);
        Assert.DoesNotContain("ERROR", log);
        Assert.DoesNotContain("t7", log);
    }

    [Fact]
    public void HostWithoutTerminalLogsError()
    {
        Assert.Contains("InvalidOperationException", Run(() => throw new InvalidOperationException()));
    }

    [Fact]
    public void MissingConfigLogsError()
    {
        File.Delete("NewPayConfig.json");
        Assert.Contains("FileNotFoundException", Run(() => (Guid.Empty, "Bar")));
    }
}
