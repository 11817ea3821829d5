/*
 * Maps one row of route information: its name, auto-naming, active and locked flags, creation and
 * change dates, the login of the locking user, a right-derivation flag and a description.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

public sealed class GetInfoAboutTBPOutputDto
{
    [Column("_ROUTENAME")]
    public string Name { get; set; }

    [Column("_AUTONAMED")]
    public bool IsAutoNamed { get; set; }

    /// <summary>
    /// The _ACTIVE column is exposed as CanUse.
    /// </summary>
    [Column("_ACTIVE")]
    public bool CanUse { get; set; }

    [Column("_DATE_CREATE")]
    public DateTime? DateOfCreate { get; set; }

    [Column("_DATE_CHANGE")]
    public DateTime? LastChangedDate { get; set; }

    [Column("_LOCKED")]
    public bool IsLocked { get; set; }

    /// <summary>
    /// Declared nullable, so a row with no locking user can leave the login null.
    /// </summary>
    [Column("_LOCKED_NAME")]
    public string? UserLoginWhoLocked { get; set; }

    [Column("_RIGHTDRV")]
    public bool IsRightDerived { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }
}
