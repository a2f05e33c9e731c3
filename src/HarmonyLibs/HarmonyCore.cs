/*
 * Provides a lazily created shared logger that writes coloured lines straight to the BepInEx
 * console. The private constructor looks up BepInEx's console manager by reflection and caches its
 * colour-setting method and output stream in static fields. Log then uses these to print a grey
 * tag followed by a coloured message. If the lookup failed, it writes to a BepInEx log source
 * instead. Init only changes the prefix that later calls use.
 */
using BepInEx.Logging;
using HarmonyLib;
using System;
using System.Reflection;
using System.IO;

namespace HarmonyLibs;

internal class HarmonyCore
{
    /// <summary>
    /// This prefix is written before each message and also names the fallback log source; only Init
    /// changes it, and it stays "Mod" until a non-empty name is passed.
    /// </summary>
    private static string modName = "Mod";
    private static bool isInitialized = false;

    private static Type ConsoleManagerType;
    private static MethodInfo SetConsoleColorMethod;
    private static TextWriter StandardOutStream;

    private static ManualLogSource fallbackLog;

    private static HarmonyCore _instance;
    /// <summary>
    /// The constructor runs on first access, so the console lookup happens once and its results are
    /// kept in the static fields.
    /// </summary>
    public static HarmonyCore Instance => _instance ??= new HarmonyCore();

    private HarmonyCore()
    {
        try
        {
            // The assembly-qualified lookup returns null instead of throwing when the type is
            // absent, which leaves isInitialized false and keeps Log on the fallback path.
            ConsoleManagerType = Type.GetType("BepInEx.ConsoleManager, BepInEx");
            if (ConsoleManagerType != null)
            {
                SetConsoleColorMethod = ConsoleManagerType.GetMethod(
                    "SetConsoleColor",
                    BindingFlags.Public | BindingFlags.Static
                );

                var standardOutStreamProperty = ConsoleManagerType.GetProperty(
                    "StandardOutStream",
                    BindingFlags.Public | BindingFlags.Static
                );
                if (standardOutStreamProperty != null)
                {
                    StandardOutStream =
                        standardOutStreamProperty.GetValue(null) as TextWriter;
                    // Only this path enables coloured output, and only with a console stream and the
                    // colour method.
                    isInitialized = StandardOutStream != null && SetConsoleColorMethod != null;
                }
            }
        }
        catch (Exception ex)
        {
            // A reflection failure, such as GetValue throwing, also sends every later Log call to
            // the fallback source.
            Logger.CreateLogSource("HarmonyLibs").LogError($"Failed to initialize: {ex.Message}");
            isInitialized = false;
        }
    }

    /// <summary>
    /// Returns the same instance so a colour call can be chained; a null or empty name keeps the
    /// current prefix.
    /// </summary>
    public HarmonyCore Init(string name)
    {
        if (!string.IsNullOrEmpty(name))
            modName = name;
        return this;
    }

    private void Log(string level, string message, ConsoleColor messageColor)
    {
        if (!isInitialized)
        {
            // The source is recreated when none exists yet or when Init has changed modName since
            // it was made; the level goes into the text because the fallback always logs at Info.
            if (fallbackLog?.SourceName != modName)
                fallbackLog = Logger.CreateLogSource(modName);
            fallbackLog.LogInfo($"[{level}] {message}");
            return;
        }

        // The tag is written in grey, and PadRight(7) aligns it: "Info" becomes "[Info     :
        // BepInEx] " and "Error" becomes "[Error    : BepInEx] ".
        SetConsoleColorMethod.Invoke(null, new object[] { ConsoleColor.Gray });

        // Escreve a tag no console
        StandardOutStream.Write($"[{level.PadRight(7)}  : BepInEx] ");

        // Define a cor e escreve o resto da mensagem
        SetConsoleColorMethod.Invoke(null, new object[] { messageColor });
        // The message line carries the prefix, for example "Mod: text", in the requested colour;
        // grey is set again afterwards so later console output keeps the default colour.
        StandardOutStream.WriteLine($"{modName}: {message}");

        // Restaura cor original
        SetConsoleColorMethod.Invoke(null, new object[] { ConsoleColor.Gray });
    }

    // Cores disponíveis
    public void Verde(string message) => Log("Info", message, ConsoleColor.Green);

    public void VerdeEscuro(string message) => Log("Info", message, ConsoleColor.DarkGreen);

    public void Amarelo(string message) => Log("Info", message, ConsoleColor.Yellow);

    public void AmareloEscuro(string message) => Log("Info", message, ConsoleColor.DarkYellow);

    public void Ciano(string message) => Log("Info", message, ConsoleColor.Cyan);

    public void CianoEscuro(string message) => Log("Info", message, ConsoleColor.DarkCyan);

    public void Azul(string message) => Log("Info", message, ConsoleColor.Blue);

    public void AzulEscuro(string message) => Log("Info", message, ConsoleColor.DarkBlue);

    /// <summary>
    /// Only the two red variants use the Error tag; on the fallback path they are still logged at
    /// Info, with "[Error]" in the text.
    /// </summary>
    public void Vermelho(string message) => Log("Error", message, ConsoleColor.Red);

    public void VermelhoEscuro(string message) => Log("Error", message, ConsoleColor.DarkRed);

    public void Magenta(string message) => Log("Info", message, ConsoleColor.Magenta);

    public void MagentaEscuro(string message) => Log("Info", message, ConsoleColor.DarkMagenta);

    public void Branco(string message) => Log("Info", message, ConsoleColor.White);

    public void Cinza(string message) => Log("Info", message, ConsoleColor.Gray);
}
