// Stand-in for the Windows registry (Microsoft.Win32.Registry), compiled into PrideZa off Windows.
// Only the members SystemInfo calls. The store is a regedit .reg export read from the file that
// PRIDEZA_REGISTRY names; with no variable or no file the registry is empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Win32;

internal static class Registry
{
    private static readonly Regex ValueLine =
        new Regex(@"^""((?:[^""\\]|\\.)*)""=(?:""((?:[^""\\]|\\.)*)""|dword:([0-9a-fA-F]{1,8}))$");

    public static RegistryKey LocalMachine => new RegistryKey("HKEY_LOCAL_MACHINE", Load());

    /// <summary>
    /// As on Windows: null when the key is missing, defaultValue when only the value is.
    /// </summary>
    public static object? GetValue(string keyName, string? valueName, object? defaultValue)
    {
        var keys = Load();
        if (!RegistryKey.Exists(keys, keyName))
        {
            return null;
        }

        return new RegistryKey(keyName, keys).GetValue(valueName) ?? defaultValue;
    }

    private static Dictionary<string, Dictionary<string, object>> Load()
    {
        var keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
        var file = Environment.GetEnvironmentVariable("PRIDEZA_REGISTRY");
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
        {
            return keys;
        }

        Dictionary<string, object>? values = null;
        foreach (var raw in File.ReadLines(file))
        {
            var line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                var path = line.Substring(1, line.Length - 2);
                if (!keys.TryGetValue(path, out values))
                {
                    keys[path] = values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                }

                continue;
            }

            var match = ValueLine.Match(line);
            if (values is null || !match.Success)
            {
                continue;
            }

            // A dword comes back boxed as int, as on Windows.
            values[Unescape(match.Groups[1].Value)] = match.Groups[3].Success
                ? int.Parse(match.Groups[3].Value, NumberStyles.HexNumber)
                : Unescape(match.Groups[2].Value);
        }

        return keys;
    }

    private static string Unescape(string text)
    {
        return Regex.Replace(text, @"\\(.)", "$1");
    }
}

internal sealed class RegistryKey : IDisposable
{
    private readonly string path;
    private readonly Dictionary<string, Dictionary<string, object>> keys;

    internal RegistryKey(string path, Dictionary<string, Dictionary<string, object>> keys)
    {
        this.path = path;
        this.keys = keys;
    }

    /// <summary>
    /// A key exists when the export lists it or one of its subkeys.
    /// </summary>
    internal static bool Exists(Dictionary<string, Dictionary<string, object>> keys, string path)
    {
        return keys.Keys.Any(k => k.Equals(path, StringComparison.OrdinalIgnoreCase)
            || k.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase));
    }

    public RegistryKey? OpenSubKey(string name)
    {
        var sub = path + "\\" + name;
        return Exists(keys, sub) ? new RegistryKey(sub, keys) : null;
    }

    public string[] GetSubKeyNames()
    {
        return keys.Keys.Where(k => k.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase))
            .Select(k => k.Substring(path.Length + 1).Split('\\')[0])
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    public object? GetValue(string? name)
    {
        return keys.TryGetValue(path, out var values) && values.TryGetValue(name ?? "", out var value) ? value : null;
    }

    public void Dispose()
    {
    }
}
