namespace LoadTracker.DTO;

/// <summary>
/// Carries the same load fields as TrackData plus health state and OS platform name, in the same
/// units. ErrorMessage and OSPlatformName are non-nullable strings with no initializer, so they
/// stay null until set.
/// </summary>
public class HealthCheckDto
{
  /// <summary>
  /// Сервер приложений успешно работает и отвечает на запросы.
  /// </summary>
  public bool IsHealth { get; set; }

  public string OSPlatformName { get; set; }

  /// <summary>
  /// Процент используемого процессора.
  /// </summary>
  public float CPUUsedPercent { get; set; }

  /// <summary>
  /// Общий объем памяти.
  /// </summary>
  public long TotalMemory { get; set; }

  /// <summary>
  /// Объем доступной памяти.
  /// </summary>
  public long AvailableMemory { get; set; }

  /// <summary>
  /// Количество ссылок.
  /// </summary>
  public uint ReferenceCount { get; set; }

  /// <summary>
  /// Время ответа от сервера приложений.
  /// </summary>
  public uint ResponseTime { get; set; }

  /// <summary>
  /// Объем занимаемой памяти LoodsmanAppService.
  /// </summary>
  public long WelletecAppMemorySize { get; set; }

  /// <summary>
  /// Ошибки при обращении к сервисам КОД.
  /// </summary>
  public string ErrorMessage { get; set; }

  /// <summary>
  /// Ответ от серсиса КОД.
  /// </summary>
  public bool IsAnswer { get; set; }
}
