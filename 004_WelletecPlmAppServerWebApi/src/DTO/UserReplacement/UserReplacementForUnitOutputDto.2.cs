/*
 * Maps one replacement row in a unit's listing: replacement id, missing and deputy logins, begin
 * date, and an end date cleaned of the zero value.
 */
using System;
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class UserReplacementForUnitOutputDto
{
    [Column("_ID")]
    public int ReplacementId { get; set; }

    [Column("_MISSING_USER_NAME")]
    public string MissingUserLogin { get; set; }

    [Column("_ALT_USER_NAME")]
    public string DeputyUserLogin { get; set; }

    [Column("_DATE_BEGIN")]
    public DateTime BeginDate { get; set; }

    /// <summary>
    /// JsonIgnore keeps the raw database value out of the JSON, so clients see only EndDate.
    /// </summary>
    [JsonIgnore]
    [Column("_DATE_END")]
    public DateTime? EndDateFromDb { get; set; }

    /// <summary>
    /// Turns the OLE Automation zero date into null: if the column holds FromOADate(0), EndDate is
    /// null, and a real date is passed through unchanged.
    /// </summary>
    public DateTime? EndDate => EndDateFromDb.HasValue && EndDateFromDb.Value != DateTime.FromOADate(0) ? EndDateFromDb : null;
}
