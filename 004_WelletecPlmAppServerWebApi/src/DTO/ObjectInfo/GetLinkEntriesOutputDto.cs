/*
 * Holds one entry row of a link, bound column by column through Column attributes: its link and
 * entry ids, kind, identifiers, CAD key and placement, quantity limits and a representation key.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkEntriesOutputDto
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
        
    [Column("_ID_LINKENTRY")]
    public int LinkEntryId { get; set; }
        
    [Column("_KIND")]
    public LinkEntryKinds LinkEntryKind { get; set; }
        
    /// <summary>
    /// _GUID and _FAMILY_KEY are typed as System.Guid, while the CAD and representation keys stay
    /// plain strings.
    /// </summary>
    [Column("_GUID")]
    public Guid LinkEntryGuid { get; set; }
        
    [Column("_FAMILY_KEY")]
    public Guid FamilyKey { get; set; }
        
    [Column("_CAD_KEY")]
    public string CadKey { get; set; }
        
    [Column("_CAD_PLACEMENT")]
    public string CadPlacement { get; set; }
        
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }
        
    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }
        
    [Column("_BO_REPRESENTATION_KEY")]
    public string BoRepresentationKey { get; set; }
}
