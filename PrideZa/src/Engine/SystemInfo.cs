using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace PrideZa.Engine;

/// <summary>Reads machine info straight from the registry/kernel32, one line per
/// aspect (OS · CPU · GPU · RAM · system drive). Returns plain text; an aspect
/// that cannot be read comes back empty.</summary>
public static class SystemInfo
{
  private static string Reg(string key, string name) =>
    Registry.GetValue(key, name, null)?.ToString()?.Trim() ?? "";

  public static string Windows()
  {
    var nt = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
    var product = Reg(nt, "ProductName");
    var build = Reg(nt, "CurrentBuild");
    // UBR is a DWORD and comes back boxed as int; any other type leaves the revision off.
    var ubr = Registry.GetValue(nt, "UBR", null) is int u ? $".{u}" : "";   // REG_DWORD → real number
    // Build 22000 and later are Windows 11 even though ProductName still reads Windows 10.
    if (int.TryParse(build, out var b) && b >= 22000)
      product = product.Replace("Windows 10", "Windows 11");   // ProductName is stuck on Win10
    var version = Reg(nt, "DisplayVersion");   // 24H2/25H2 — what people call the build
    return $"{product}{(version.Length > 0 ? " " + version : "")} · {build}{ubr}";
  }

  public static string Processor() =>
    Regex.Replace(Reg(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0",
                      "ProcessorNameString"), @"\s+", " ");

  /// <summary>Physical adapters (four-digit display-class subkeys that have a
  /// DriverDesc — includes iGPU+dGPU on hybrid laptops). Basic, virtual, remote
  /// and mirror drivers (Parsec, Citrix, VMware, Hyper-V) are filtered out.</summary>
  public static string VideoCards()
  {
    var names = new List<string>();
    using var cls = Registry.LocalMachine.OpenSubKey(
      @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}");
    if (cls is null) return "";
    foreach (var n in cls.GetSubKeyNames().Where(n => n.Length == 4 && n.All(char.IsDigit)))
    {
      using var key = cls.OpenSubKey(n);
      var desc = key?.GetValue("DriverDesc")?.ToString()?.Trim() ?? "";
      // Hybrid and multi-entry adapters repeat the same DriverDesc, so each name appears once.
      if (desc.Length == 0 || names.Contains(desc)) continue;
      if (Regex.IsMatch(desc, "basic display|basic render|virtual|parsec|remote|indirect|citrix|vmware|hyper-v|mirror",
                        RegexOptions.IgnoreCase)) continue;
      names.Add(desc);
    }
    return string.Join(" + ", names);
  }

  [DllImport("kernel32.dll")]
  private static extern bool GetPhysicallyInstalledSystemMemory(out ulong kilobytes);

  public static string Memory(bool ru = true)
  {
    // A failed call or zero means memory cannot be reported, so the line is left out.
    if (!GetPhysicallyInstalledSystemMemory(out var kb) || kb == 0) return "";
    var type = MemoryType();
    // 16777216 KB gives 16, so the figure is rounded whole gigabytes.
    return $"{Math.Round(kb / 1024.0 / 1024.0)} {(ru ? "ГБ" : "GB")}{(type.Length > 0 ? " " + type : "")}";
  }

  /// <summary>DDR generation from raw SMBIOS. Walks the firmware table and returns the
  /// memory type of the first populated type 17 (Memory Device) entry.</summary>
  [DllImport("kernel32.dll")]
  private static extern uint GetSystemFirmwareTable(uint provider, uint id, byte[]? buffer, uint size);

  public static string MemoryType()
  {
    const uint RSMB = 0x52534D42;
    var size = GetSystemFirmwareTable(RSMB, 0, null, 0);
    if (size == 0) return "";
    var buf = new byte[size];
    // A size mismatch means the table changed between the two calls, so nothing is parsed.
    if (GetSystemFirmwareTable(RSMB, 0, buf, size) != size) return "";
    var i = 8;  // RawSMBIOSData header: 4 version bytes + 32-bit table length
    // The header's length field can exceed what was returned, so the walk is clamped to the
    // buffer; a bad length then ends the loop instead of reading past the array.
    var end = 8 + (int)BitConverter.ToUInt32(buf, 4);   // table data length
    end = Math.Min(end, buf.Length);
    while (i + 4 <= end)
    {
      var type = buf[i]; var len = buf[i + 1];
      if (type == 127 || len < 4) break;   // end-of-table / no valid formatted area
      // type 17 with a known size: byte 0x12 holds the memory type
      if (type == 17 && len > 18 && i + 18 < end)
      {
        // A size of 0 or 0xFFFF marks an empty slot or unknown size, so such entries are passed
        // over and a later populated one can supply the type.
        var deviceSize = BitConverter.ToUInt16(buf, i + 12);
        if (deviceSize is not (0 or 0xFFFF) &&
            (buf[i + 18] switch
            {
              24 => "DDR3", 26 => "DDR4", 27 => "LPDDR", 28 => "LPDDR2", 29 => "LPDDR3",
              30 => "LPDDR4", 34 => "DDR5", 35 => "LPDDR5", _ => ""
            }) is { Length: > 0 } t)
          return t;
      }
      // Each SMBIOS structure is a formatted area of len bytes followed by strings ended by a
      // double zero; both must be skipped to reach the next header.
      i += len;
      while (i + 1 < end && !(buf[i] == 0 && buf[i + 1] == 0)) i++;  // skip string-set
      // Steps past the double zero; if the terminator is never found, i lands at or beyond end and
      // the loop stops.
      i += 2;
    }
    return "";
  }

  public static string SystemDrive(bool ru = true)
  {
    string gb(long bytes) => $"{Math.Round(bytes / 1024.0 / 1024.0 / 1024.0)} {(ru ? "ГБ" : "GB")}";
    try
    {
      // Anchored by the actual system directory rather than a fixed "C:" root.
      var root = Path.GetPathRoot(Environment.SystemDirectory) ?? @"C:\";
      var di = new DriveInfo(root);
      if (!di.IsReady) return "";
      return ru ? $"Системный диск ({di.Name.TrimEnd('\\')}) {gb(di.TotalSize)}, свободно {gb(di.AvailableFreeSpace)}"
                : $"System drive ({di.Name.TrimEnd('\\')}) {gb(di.TotalSize)}, {gb(di.AvailableFreeSpace)} free";
    }
    catch { return ""; }
  }

  /// <summary>One line per aspect, in the fixed order OS·CPU·GPU·RAM·system drive;
  /// aspects that fail or come back empty are skipped.</summary>
  public static IReadOnlyList<string> Line(bool ru = true)
  {
    var parts = new List<string>();
    foreach (Func<string> part in new Func<string>[] { Windows, Processor, VideoCards, () => Memory(ru), () => SystemDrive(ru) })
    {
      // A throwing aspect is skipped so the other lines still appear.
      try { var s = part(); if (s.Length > 0) parts.Add(s); }
      catch { }
    }
    return parts;
  }
}
