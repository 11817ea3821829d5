namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Dto
{
  /// <summary>
  /// DTO-объект, отвечающий за конфигурацию плагина платформы Loodsman
  /// </summary>
  public class LoodsmanFrontendPluginOutputDto
  {
    /// <summary>
    /// Имя плагина
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Конфигурация плагина
    /// </summary>
    public object PluginContent { get; set; }

    /// <summary>
    /// Нужно ли принудительно загружать плагин
    /// </summary>
    public bool ForceLoad { get; set; }

    /// <summary>
    /// Ссылка на плагин для отладки
    /// </summary>
    public string DebugPluginUrl { get; set; }

    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
      var pluginDto = obj as LoodsmanFrontendPluginOutputDto;
      if (pluginDto == null)
      {
        return false;
      }

      // Equality uses Name alone, so two plugins with the same name count as duplicates. Name must
      // not be null here.
      return this.Name.Equals(pluginDto.Name);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
      return this.Name.GetHashCode();
    }
  }
}
