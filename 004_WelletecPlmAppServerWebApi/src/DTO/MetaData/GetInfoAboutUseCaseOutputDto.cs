/*
 * Holds one use-case row: its proxy with module name and raw content, its document and parent, an
 * input and an output translator with names, languages and raw content, a condition id, and
 * integer create, open and read columns. Each property gets its source column from the string in
 * its Column attribute, and that string must match the result column exactly. The translator name
 * columns here are _INTRANS_NAME and _OUTRANS_NAME, not the _NAME_INTRANSLATOR form used by the
 * proxy use-case rows.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutUseCaseOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_PROXY")]
    public int IdProxy { get; set; }

    [Column("_PROXYNAME")]
    public string? ProxyName { get; set; }

    [Column("_PROXYMODULE")]
    public string? ProxyModule { get; set; }

    /// <summary>
    /// Nullable raw bytes, as are both translator content columns, so callers must handle null
    /// before reading a payload.
    /// </summary>
    [Column("_PROXYCONTENT")]
    public byte[]? ProxyContent { get; set; }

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

    [Column("_INTRANS_NAME")]
    public string? InputTranslatorName { get; set; }

    [Column("_INTRANS_LANG")]
    public int InputTranslatorLang { get; set; }

    [Column("_INTRANS_CONTENT")]
    public byte[]? InputTranslatorContent { get; set; }

    [Column("_ID_OUTRANSLATOR")]
    public int IdOutputTranslator { get; set; }

    [Column("_OUTRANS_NAME")]
    public string? OutputTranslatorName { get; set; }

    [Column("_OUTRANS_LANG")]
    public int OutputTranslatorLang { get; set; }

    [Column("_OUTRANS_CONTENT")]
    public byte[]? OutputTranslatorContent { get; set; }

    [Column("_ID_CONDITION")]
    public int IdCondition { get; set; }

    [Column("_CAN_CREATE")]
    public int CanCreate { get; set; }

    [Column("_CAN_OPEN")]
    public int CanOpen { get; set; }

    [Column("_CAN_READ")]
    public int CanRead { get; set; }
}
