/*
 * Row shape for an abs occurrence image attribute, with the image held as raw bytes.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsOccurrenceImageAttrValueOutputDto
{
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Type is a plain int rather than the AttributeTypes enum.
    /// </summary>
    [ColumnAttribute("_ATTRTYPE")]
    public int Type { get; set; }

    [ColumnAttribute("_IMAGE")]
    public byte[] Image { get; set; }
}
