using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// DTO выходного параметра State_Cmd.GetCurrentConfigObjects
	/// </summary>
    public class GetCurrentConfigObjectsOutputDto
    {
	    /// <summary>
		///Идентификатор версии
		/// </summary>
		[Column("_ID_VERSION")]
		public int VersionId { get; set; }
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
		///Идентификатор состояния версии
		/// </summary>
		[Column("_ID_STATE")]
		public int StateId { get; set; }
		/// <summary>
		///Идентификатор блокировки версии
		/// </summary>
		[Column("_ID_LOCK")]
		public int? LockId { get; set; }
		/// <summary>
		///Уровень прав доступа к данной версии
		/// </summary>
		[Column("_ACCESSLEVEL")]
		public AccessLevels AccessLevel { get; set; }
    }
}
