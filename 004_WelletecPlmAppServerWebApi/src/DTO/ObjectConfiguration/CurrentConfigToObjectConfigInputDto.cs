using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для State_Cmd.CurrentConfigToObjectConfig
	/// </summary>


	public class CurrentConfigToObjectConfigInputDto
	{
		/// <summary>
		///Идентификатор конфигурации
		/// </summary>
		public int ConfigId { get; set; }


	}
}
