using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// DTO выходного параметра State_Cmd.GetConfigurableObjects
	/// </summary>
    public class GetConfigurableObjectsOutputDto
    {
	    /// <summary>
		///Идентификатор версии
		/// </summary>
		[Column("_ID_VERSION")]
		public int VersionId { get; set; }
		/// <summary>
		///Идентификатор родительской версии ОИ
		/// </summary>
		[Column("_ID_PARENT")]
		public int ParentId { get; set; }
		/// <summary>
		///Идентификатор типа ОИ
		/// </summary>
		[Column("_ID_TYPE")]
		public int TypeId { get; set; }
		/// <summary>
		///Обозначение
		/// </summary>
		[Column("_PRODUCT")]
		public string Product { get; set; }
		/// <summary>
		///Версия/модификация
		/// </summary>
		[Column("_VERSION")]
		public string Version { get; set; }
		/// <summary>
		///Идентификатор состояния объекта
		/// </summary>
		[Column("_ID_STATE")]
		public int StateId { get; set; }
		/// <summary>
		///Идентификатор блокировки ОИ
		/// </summary>
		[Column("_ID_LOCK")]
		public int? LockId { get; set; }
		/// <summary>
		///Уровень прав доступа к данному ОИ
		/// </summary>
		[Column("_ACCESSLEVEL")]
		public AccessLevels AccessLevel { get; set; }
		/// <summary>
		///Признак уровня нахождения ОИ в дереве состава разбивки (0 - головной ОИ, 1 - ОИ первого порядка, 2 - ОИ второго порядка и т.д.)
		/// </summary>
		[Column("_LEVEL")]
		public int Level { get; set; }
    }
}
