using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для GetCreateObjectConfig
	/// </summary>


	public class CreateObjectConfigInputDto
	{
		/// <summary>
		///Идентификатор версии
		/// </summary>
		public int VersionId { get; set; }
		/// <summary>
		///Имя создаваемой конфигурации
		/// </summary>
		public string ConfigName { get; set; }
		/// <summary>
		///Идентификаторы вариантов
		/// </summary>
		public string VariantsIds { get; set; }


	}
}
