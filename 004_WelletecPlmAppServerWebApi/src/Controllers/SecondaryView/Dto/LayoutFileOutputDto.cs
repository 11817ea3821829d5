using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;

/// <summary>
/// Layout file row; each property is filled from the column named in its Column attribute.
/// ProfileId and ProfileName describe the last save, not the creator.
/// </summary>
public class LayoutFileOutputDto
{
	[Column("_ID")]
    public int Id { get; set; }

	[Column("_KEY")]
	public string Key { get; set; }


	[Column("_SOURCE_FILE_NAME")]
	public string SourceFileName { get; set; }

    /// <summary>
    /// Системный (Для отображения в модели участникам проекта которым нет прав на документ)
    /// </summary>
	[Column("_IS_SYSTEM")]
	public bool IsSystem { get; set; }

	[Column("_IS_ACTIVE")]
	public bool IsActive { get; set; }

    /// <summary>
    /// Id профиля, от имени которого последний раз был сохранён файл
    /// </summary>
	[Column("_LAST_CHANGE_USER_ID")]
	public int ProfileId { get; set; }

    /// <summary>
    /// Имя профиля, от имени которого последний раз был сохранён файл
    /// </summary>
	[Column("_LAST_CHANGE_USER_NAME")]
	public string ProfileName { get; set; }
}
