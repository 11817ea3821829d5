namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс входной модели для ручки установки статуса файла
/// </summary>
public class SetFileStatusInputDto
{
    /// <summary>
    /// ID ссылки
    /// </summary>
    public int IdLink { get; set; }
    
    /// <summary>
    /// ID файла
    /// </summary>
    public int IdFile { get; set; }
    
    /// <summary>
    /// ID варианта использования
    /// </summary>
    public int IdUseCase { get; set; }
    
    /// <summary>
    /// Новый статус
    /// </summary>
    public int Status { get; set; }
}
