/*
 * Holds one proxy use-case row together with its rule columns. Its first fourteen columns match
 * GetProxyUseCasesOutputDto, including the _NAME_INTRANSLATOR and _NAME_OUTRANSLATOR forms. In
 * place of the three _CAN_ columns it has integer columns for command and application, plus the
 * get and request options for attributes, structure and secondary view.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetProxyUseCasesAndRulesOutputDto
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

    [Column("_ID_CONDITION")]
    public int IdCondition { get; set; }

    [Column("_COMMAND")]
    public int Command { get; set; }

    [Column("_APPLICATION")]
    public int Application { get; set; }

    [Column("_GET_ATTRIBUTES")]
    public int GetAttributes { get; set; }

    [Column("_GET_STRUCTURE")]
    public int GetStructure { get; set; }

    [Column("_REQUEST_STRUCTURE")]
    public int RequestStructure { get; set; }

    /// <summary>
    /// The property names spell out SecondaryView where the column strings use the _SV
    /// abbreviation.
    /// </summary>
    [Column("_GET_SV")]
    public int GetSecondaryView { get; set; }

    [Column("_REQUEST_SV")]
    public int RequestSecondaryView { get; set; }

    /// <summary>
    /// RequestAttribute is singular while GetAttributes is plural; each follows its own column
    /// string.
    /// </summary>
    [Column("_REQUEST_ATTRIBUTE")]
    public int RequestAttribute { get; set; }
}
