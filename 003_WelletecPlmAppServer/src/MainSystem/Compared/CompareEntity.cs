/*
 * Carries one compared item, its reference (Etalon) counterpart, a status and an error text as XML
 * attributes. Each *Specified property follows the XmlSerializer convention: when it returns
 * false, the matching attribute is left out of the output.
 */
using System.Xml.Serialization;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class CompareEntity
{
    [XmlAttribute]
    public string? Name { get; set; }

    [XmlAttribute]
    public int Type { get; set; }

    [XmlAttribute]
    public string? Value { get; set; }

    [XmlIgnore]
    public bool ValueSpecified
    {
        get => !Value.IsNullOrEmpty();
        // The setter discards its input, so reading XML never changes the flag, which is always
        // computed from the value.
        set => _ = value;
    }

    [XmlAttribute]
    public int LinkId { get; set; }

    [XmlIgnore]
    public bool LinkIdSpecified
    {
        // A LinkId of 0 or below leaves the attribute out; for example, 0 is not written but 12
        // is.
        get => LinkId > 0;
        set => _ = value;
    }

    [XmlAttribute]
    public string? EtalonName { get; set; }

    [XmlAttribute]
    public int EtalonType { get; set; }

    [XmlIgnore]
    public bool EtalonTypeSpecified
    {
        get => !EtalonName.IsNullOrEmpty();
        set => _ = value;
    }

    [XmlAttribute]
    public string? EtalonValue { get; set; }

    [XmlIgnore]
    public bool EtalonValueSpecified
    {
        get => !EtalonValue.IsNullOrEmpty();
        set => _ = value;
    }

    [XmlAttribute]
    public int EtalonLinkId { get; set; }

    [XmlIgnore]
    public bool EtalonLinkIdSpecified
    {
        get => EtalonLinkId > 0;
        set => _ = value;
    }

    [XmlAttribute]
    public string? Status { get; set; }

    [XmlAttribute]
    public string? ErrorMessage { get; set; }
}
