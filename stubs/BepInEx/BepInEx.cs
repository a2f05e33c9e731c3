// Stand-in for BepInEx, the plugin loader: the plugin attributes, BaseUnityPlugin with its Config,
// Paths, ThreadingHelper and the ConsoleManager that HarmonyCore finds by name. It is not the loader.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;

        public string GUID { get; }
    }

    /// <summary>The chainloader, which skips a plugin beside an incompatible one, is not rebuilt.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInIncompatibility : Attribute
    {
        public BepInIncompatibility(string IncompatibilityGUID)
        {
        }
    }

    /// <summary>Config is the file "&lt;GUID&gt;.cfg" in Paths.ConfigPath.</summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin() =>
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"), false);

        public ConfigFile Config { get; }
    }

    public static class Paths
    {
        /// <summary>The host sets it before the plugin type is touched.</summary>
        public static string ConfigPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "BepInEx", "config");
    }

    public static class ThreadingHelper
    {
        public static ISynchronizeInvoke SynchronizingObject { get; } = new CallerThread();

        /// <summary>Runs each call on the thread it arrives on.</summary>
        private sealed class CallerThread : ISynchronizeInvoke
        {
            public bool InvokeRequired => false;

            public IAsyncResult BeginInvoke(Delegate method, object[] args) => Task.FromResult(method.DynamicInvoke(args));

            public object EndInvoke(IAsyncResult result) => ((Task<object>)result).Result;

            public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
        }
    }

    /// <summary>
    /// The console: colours are ANSI escapes written to the process's standard output. The host sets
    /// StandardOutStream to null when the console is disabled.
    /// </summary>
    public static class ConsoleManager
    {
        public static TextWriter StandardOutStream { get; set; } = new StandardOut();

        public static void SetConsoleColor(ConsoleColor color) =>
            StandardOutStream.Write($"\u001b[{((int)color < 8 ? 30 : 90) + "04261537"[(int)color & 7] - '0'}m");

        private sealed class StandardOut : TextWriter
        {
            public override Encoding Encoding => System.Console.OutputEncoding;

            public override void Write(char value) => System.Console.Out.Write(value);

            public override void Write(string value) => System.Console.Out.Write(value);
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    /// <summary>Prints "[Level  :Name] message" to the console.</summary>
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        public void LogInfo(object data) => Log("Info", data);

        public void LogError(object data) => Log("Error", data);

        public void LogDebug(object data) => Log("Debug", data);

        private void Log(string level, object data) => System.Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
    }
}
