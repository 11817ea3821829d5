namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

/// <summary>
/// Входные данные для сброса счётчика кодирования
/// </summary>
public class ResetSequenceInputDto
{
    /// <summary>
    /// Ид. кодировки
    /// </summary>
    public int Id { get; set; }
}
