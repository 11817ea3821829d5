namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

/// <summary>
/// Входные данные для удаления кодировки
/// </summary>
public class DropSequenceInputDto
{
    /// <summary>
    /// Ид. кодировки
    /// </summary>
    public int Id { get; set; }
}
