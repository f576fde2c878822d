// Stands in for iiko Front: hands the plug-in a console log, loads it, waits for a line, then unloads it.
using System;
using Resto.Front.Api;

// Set before the plug-in is built so anything it logs while loading reaches the console.
PluginContext.Log = new ConsoleLog();
var plugin = new Plugin.EntryPoint();
// Keeps the plug-in loaded until Enter.
Console.ReadLine();
plugin.Dispose();

internal class ConsoleLog : ILog
{
    public void Error(string message) => Console.WriteLine("ERROR " + message);
    public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
    public void Info(string message) => Console.WriteLine("INFO " + message);
    public void Warn(string message) => Console.WriteLine("WARN " + message);
}
