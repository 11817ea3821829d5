using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для State_Cmd.DropObjectConfig
	/// </summary>


	public class DropObjectConfigInputDto
	{
		/// <summary>
		///Идентификатор конфигурации
		/// </summary>
		public int ConfigId { get; set; }


	}
}
