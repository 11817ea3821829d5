/*
 * Carries one row pairing a type with a state as auto-properties tagged by Column attributes; its
 * _ID_TYPE, _IS_ABSTRACT and _DOCUMENT columns also appear in the Mode61 row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode11outputDto
{
    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_STATE")]
    public string? State { get; set; }

    /// <summary>
    /// _IS_ABSTRACT, _IS_VERSIONING and _INHERITED are ints, not bools, and an unset value reads 0.
    /// </summary>
    [Column("_IS_ABSTRACT")]
    public int IsAbstract { get; set; }

    [Column("_IS_VERSIONING")]
    public int IsVersioning { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }
}
