/*
 * Mutable transfer shape for a table attribute, filled by TableAttributeItem.ConvertToDto.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TableAttributeItemDto
{
    public string AttributeName { get; set; }

    public int Order { get; set; }

    public int? SortOrder { get; set; }
}
