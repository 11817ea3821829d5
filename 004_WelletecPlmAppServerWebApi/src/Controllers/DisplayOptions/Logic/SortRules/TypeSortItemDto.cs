/*
 * Mutable transfer shape for a type sort, filled by ConvertToDto.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TypeSortItemDto
{
    public string TypeName { get; set; }

    public int Order { get; set; }
}
