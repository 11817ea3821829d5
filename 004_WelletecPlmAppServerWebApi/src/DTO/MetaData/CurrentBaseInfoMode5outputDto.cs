/*
 * Carries one user-profile row of ids, names, contact details, directories and a path, each
 * property tagged by a Column attribute. Its strings are nullable and stay null when unset, and
 * its int columns stay 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode5outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_IDACTOR")]
    public int IdActor { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? Fullname { get; set; }

    [Column("_MAIL")]
    public string? Mail { get; set; }

    [Column("_WORKDIR")]
    public string? WorkDir { get; set; }

    [Column("_FILEDIR")]
    public string? FileDir { get; set; }

    [Column("_PROFILE")]
    public string? Profile{ get; set; }

    /// <summary>
    /// An int column among string columns, so an unset value reads 0 rather than null.
    /// </summary>
    [Column("_WINUSER")]
    public int WinUser { get; set; }

    [Column("_PHONE")]
    public string? Phone{ get; set; }

    [Column("_SKYPE")]
    public string? Skype{ get; set; }

    [Column("_IM")]
    public string? Im{ get; set; }

    [Column("_WEBPAGE")]
    public string? WebPage{ get; set; }

    [Column("_NOTE")]    
    public string? Note{ get; set; }

    [Column("_STATUS")]
    public int Status { get; set; }

    /// <summary>
    /// Non-nullable, so at this level an absent position cannot be told apart from an id of 0.
    /// </summary>
    [Column("_MAINPOSITION_ID")]
    public int MainPositionId { get; set; }

    [Column("_PATH")]
    public string? Path { get; set; }

    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
