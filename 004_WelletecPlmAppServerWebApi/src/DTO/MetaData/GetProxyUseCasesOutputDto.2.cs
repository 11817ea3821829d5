using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

/// <summary>
/// Holds one proxy use-case row: the use case id, its proxy, document and parent with their names,
/// description, extension, input and output translator ids and names, a condition id, and integer
/// create, open and read columns. Compared with GetInfoAboutUseCaseOutputDto it has no proxy module
/// or content and no translator language or content. Its translator names come from
/// _NAME_INTRANSLATOR and _NAME_OUTRANSLATOR.
/// </summary>
public class GetProxyUseCasesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_PROXY")]
    public int IdProxy { get; set; }

    [Column("_PROXYNAME")]
    public string? ProxyName { get; set; }

    [Column("_ID_DOCUMENT")]
    public int IdDocument { get; set; }

    [Column("_DOCNAME")]
    public string? DocName { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_PARENTNAME")]
    public string? ParentName { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }

    [Column("_EXTENSION")]
    public string? Extension { get; set; }

    [Column("_ID_INTRANSLATOR")]
    public int IdInputTranslator { get; set; }

    [Column("_NAME_INTRANSLATOR")]
    public string? NameInputTranslator { get; set; }

    [Column("_ID_OUTRANSLATOR")]
    public int IdOutputTranslator { get; set; }

    [Column("_NAME_OUTRANSLATOR")]
    public string? NameOutputTranslator { get; set; }

    /// <summary>
    /// Holds only the condition id; the condition name is not part of this row.
    /// </summary>
    [Column("_ID_CONDITION")]
    public int IdCondition { get; set; }

    [Column("_CAN_CREATE")]
    public int CanCreate { get; set; }

    [Column("_CAN_OPEN")]
    public int CanOpen { get; set; }

    [Column("_CAN_READ")]
    public int CanRead { get; set; }
}
