/*
 * Checks that Section and Subsection names use the Russian title when it is asked for and set, and
 * otherwise fall back to the English one.
 */
using PrideZa.Engine;
using Xunit;

namespace PrideZa.Tests;

public class ModelTests
{
    [Fact]
    public void NamesFollowTheLanguageAndFallBackToEnglish()
    {
        var section = new Section { Title = "Games", TitleRu = "Игры" };
        Assert.Equal("Игры", section.Name(true));
        Assert.Equal("Games", section.Name(false));
        // With no TitleRu, the Russian request falls back to Title.
        Assert.Equal("Games", new Section { Title = "Games" }.Name(true));

        var sub = new Subsection { Title = "Tools", TitleRu = "Утилиты", Group = "Media", GroupRu = "Медиа" };
        Assert.Equal("Утилиты", sub.Name(true));
        Assert.Equal("Tools", sub.Name(false));
        Assert.Equal("Tools", new Subsection { Title = "Tools" }.Name(true));
        Assert.Equal("Медиа", sub.GroupName(true));
        Assert.Equal("Media", sub.GroupName(false));
        Assert.Equal("Media", new Subsection { Group = "Media" }.GroupName(true));
        // With neither group set, GroupName gives an empty string, not null.
        Assert.Equal("", new Subsection().GroupName(true));
    }
}
