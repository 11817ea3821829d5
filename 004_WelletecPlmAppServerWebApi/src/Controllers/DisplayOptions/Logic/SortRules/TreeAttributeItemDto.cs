/*
 * Mutable transfer shape for a tree attribute, filled by ConvertToDto.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TreeAttributeItemDto
{
    public string AttributeName { get; set; }

    public int Order { get; set; }
}
