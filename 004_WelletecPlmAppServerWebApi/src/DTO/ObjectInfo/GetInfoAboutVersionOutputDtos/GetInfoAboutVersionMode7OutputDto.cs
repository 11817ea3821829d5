/*
 * File rows for the mode-7 version query: file id, name and local name, creation and modification
 * times, size, a read-only flag and a checksum. The legacy and V3 classes are identical.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode7OutputDto {
    [Column("_ID_FILE")]
    public int IdFile { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_LOCALNAME")]
    public string LocalName { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    /// <summary>
    /// Size and Crc are long, so values above int's 2,147,483,647 fit, for example a file of
    /// 3,000,000,000 bytes.
    /// </summary>
    [Column("_SIZE")]
    public long Size { get; set; }

    [Column("_READONLY")]
    public int ReadOnly { get; set; }

    [Column("_CRC")]
    public long Crc { get; set; }

    /// <summary>
    /// Modified and ModifiedUtc are separate DateTime columns, and neither is derived from the
    /// other in this class.
    /// </summary>
    [Column("_MODIFIED")]
    public DateTime Modified { get; set; }

    [Column("_MODIFIED_UTC")]
    public DateTime ModifiedUtc { get; set; }
}

public class V3_GetInfoAboutVersionMode7OutputDto {
    [Column("_ID_FILE")]
    public int IdFile { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_LOCALNAME")]
    public string LocalName { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    [Column("_SIZE")]
    public long Size { get; set; }

    [Column("_READONLY")]
    public int ReadOnly { get; set; }

    [Column("_CRC")]
    public long Crc { get; set; }

    [Column("_MODIFIED")]
    public DateTime Modified { get; set; }

    [Column("_MODIFIED_UTC")]
    public DateTime ModifiedUtc { get; set; }
}
