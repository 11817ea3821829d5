namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// The place of a link attribute association: the type link and its parent type.
/// </summary>
public interface ILinkAttrAssociationDto
{
    int TypeAndTypeId { get; set; }

    int ParentId { get; set; }

    string? ParentName { get; set; }

    int LinkId { get; set; }

    string? LinkName { get; set; }
}
