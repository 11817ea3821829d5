/*
 * Row shape for an abs link image attribute, with the picture held as raw bytes.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsLinkImageAttributeValueOutputDto
{
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Type is a plain int here, unlike the AttributeTypes enum used by the text-valued attribute
    /// rows.
    /// </summary>
    [ColumnAttribute("_ATTRTYPE")]
    public int Type { get; set; }

    [ColumnAttribute("_IMAGE")]
    public byte[] Image { get; set; }
}
