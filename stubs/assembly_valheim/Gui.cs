// Stand-in for the game's text and windows: localization, chat, menus, console, inventory, messages and
// the text input dialog. The host opens or focuses them through the fields marked "Host".
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>Words of the selected language; Localize replaces each $word it knows.</summary>
public class Localization
{
    private static Localization m_instance;
    private readonly Dictionary<string, string> m_translations = new Dictionary<string, string>();
    private string m_language = "English";

    public static Localization instance => m_instance ??= new Localization();

    /// <summary>The game loads the language's words here; this stand-in has none of its own.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool SetupLanguage(string language)
    {
        m_language = language;
        m_translations.Clear();
        return true;
    }

    public string GetSelectedLanguage() => m_language;

    public void AddWord(string key, string value) => m_translations[key] = value;

    public string Localize(string text) =>
        Regex.Replace(text, @"\$(\w+)", m => m_translations.TryGetValue(m.Groups[1].Value, out string word) ? word : m.Value);
}

public class Chat : MonoBehaviour
{
    public static Chat instance;

    /// <summary>Host: the chat input has focus.</summary>
    public bool m_focused;

    private void Awake() => instance = this;

    public bool HasFocus() => m_focused;
}

public class Menu
{
    /// <summary>Host: the menu is open.</summary>
    public static bool m_visible;

    public static bool IsVisible() => m_visible;
}

public class Console
{
    /// <summary>Host: the console is open.</summary>
    public static bool m_visible;

    public static bool IsVisible() => m_visible;
}

public class InventoryGui
{
    /// <summary>Host: the inventory is open.</summary>
    public static bool m_visible;

    public static bool IsVisible() => m_visible;
}

public class MessageHud : MonoBehaviour
{
    public enum MessageType
    {
        Center = 2
    }

    public static MessageHud instance;

    public string m_messageCenterText = "";

    private void Awake() => instance = this;

    public void ShowMessage(MessageType type, string text) => m_messageCenterText = text;
}

public interface TextReceiver
{
    string GetText();

    void SetText(string text);
}

public class TextInput : MonoBehaviour
{
    public static TextInput instance;

    public TextReceiver m_queuedSign;
    public string m_topic = "";

    private void Awake() => instance = this;

    public void RequestText(TextReceiver sign, string topic, int charLimit)
    {
        m_queuedSign = sign;
        m_topic = topic;
    }

    /// <summary>Host: the player types the text and presses enter.</summary>
    public void OnEnter(string text)
    {
        m_queuedSign?.SetText(text);
        m_queuedSign = null;
    }
}
