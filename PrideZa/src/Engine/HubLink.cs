/*
 * Plain immutable records for feed data: a Feed carries a caption, a column count, its FeedItem
 * list, optional FeedChoice entries and installed, latest and stamp strings, while CardVersions
 * pairs installed and latest strings with a time.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.Engine;

public sealed record Feed(string Caption, int Columns, List<FeedItem> Items, List<FeedChoice>? Choices = null, string Installed = "", string Latest = "", string Stamp = "");
public sealed record FeedItem(string Key, string Version, string Date, string Size, string Kind, string Name, List<string> Marks, bool Picked, string Title = "");
public sealed record FeedChoice(string Key, string Label, string Tip, bool Current, bool Mine);
public sealed record CardVersions(string Installed, string Latest, DateTime At);
