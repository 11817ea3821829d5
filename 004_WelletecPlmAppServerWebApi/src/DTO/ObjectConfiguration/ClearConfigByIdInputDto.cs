using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для GetClearConfigById
	/// </summary>


	public class ClearConfigByIdInputDto
	{
		/// <summary>
		///Идентификатор очищаемой конфигурации
		/// </summary>
		public int ConfigId { get; set; }


	}
}
