/*
 * Combines in one row a linked object's fields with those of a file: _ID_FILE, names, dates, size,
 * checksum and an index. Each property is bound to its column by the Column attribute, and the
 * System import is there for the two DateTime properties.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsAndFilesOutputDto
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_TYPE_ORDER")]
    public int TypeOrder { get; set; }

    [Column("_TYPE")]
    public string Type { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }
    
    [Column("_STATE")]
    public string State { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    /// <summary>
    /// Unlike most of the linked-object DTOs, the quantity bounds here are non-nullable doubles, so
    /// they cannot hold an absent value.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }

    [Column("_ID_UNIT")]
    public string UnityId { get; set; }

    [Column("_LOCKED")]
    public int Locked { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_ID_MEASURE")]
    public string MeasureId { get; set; }

    [Column("_ID_FILE")]
    public int FileId { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_LOCALNAME")]
    public string LocalName { get; set; }

    /// <summary>
    /// DateTime is a value type, so an unassigned date reads as DateTime.MinValue rather than null.
    /// </summary>
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    /// <summary>
    /// Size is an int, which caps it at 2,147,483,647.
    /// </summary>
    [Column("_SIZE")]
    public int Size { get; set; }

    [Column("_CRC")]
    public int Crc { get; set; }

    [Column("_MODIFIED")]
    public DateTime Modified { get; set; }

    [Column("_INT_INDEX")]
    public int IntIndex { get; set; }
}
