using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// DTO выходного параметра State_Cmd.GetObjectConfigList
	/// </summary>
    public class GetObjectConfigListOutputDto
    {
	    /// <summary>
		///Идентификатор конфигурации
		/// </summary>
		[Column("_ID_CONFIG")]
		public int ConfigId { get; set; }
		/// <summary>
		///Имя конфигурации
		/// </summary>
		[Column("_NAME")]
		public string Name { get; set; }
    }
}
