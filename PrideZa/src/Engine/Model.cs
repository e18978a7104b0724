/*
 * Holds a two-level catalog in which each Section owns a list of Subsections and each Subsection
 * owns a list of Cards plus group and icon text. Both levels carry a Title, an optional TitleRu
 * and an Order number. Strings start as "" and lists start empty, so fresh objects never hold null
 * there.
 */
using System.Collections.Generic;

namespace PrideZa.Engine;

public sealed class Section
{
    public string Id
    {
        get;
        set;
    } = "";

    public string Title
    {
        get;
        set;
    } = "";

    public string TitleRu
    {
        get;
        set;
    } = "";

    public int Order
    {
        get;
        set;
    }

    public List<Subsection> Subsections
    {
        get;
        set;
    } = new List<Subsection>();

    /// <summary>
    /// Returns TitleRu only when ru is true and TitleRu is non-empty; otherwise it falls back to
    /// Title. For example, Name(true) with TitleRu "" returns Title, and Name(false) ignores
    /// TitleRu.
    /// </summary>
    public string Name(bool ru)
    {
        if (!ru || TitleRu.Length <= 0)
        {
            return Title;
        }

        return TitleRu;
    }
}

public sealed class Subsection
{
    public string Id
    {
        get;
        set;
    } = "";

    public string Title
    {
        get;
        set;
    } = "";

    public string TitleRu
    {
        get;
        set;
    } = "";

    public List<Card> Cards
    {
        get;
        set;
    } = new List<Card>();

    public int Order
    {
        get;
        set;
    }

    public bool MaxMov
    {
        get;
        set;
    }

    public bool Ordered
    {
        get;
        set;
    }

    public string Group
    {
        get;
        set;
    } = "";

    public string GroupRu
    {
        get;
        set;
    } = "";

    public string Icon
    {
        get;
        set;
    } = "";

    public string Name(bool ru)
    {
        if (!ru || TitleRu.Length <= 0)
        {
            return Title;
        }

        return TitleRu;
    }

    /// <summary>
    /// Uses the same fallback as Name, but for Group and GroupRu, so the result is "" only when the
    /// chosen field and the fallback are both empty.
    /// </summary>
    public string GroupName(bool ru)
    {
        if (!ru || GroupRu.Length <= 0)
        {
            return Group;
        }

        return GroupRu;
    }
}

public sealed class Card
{
}
