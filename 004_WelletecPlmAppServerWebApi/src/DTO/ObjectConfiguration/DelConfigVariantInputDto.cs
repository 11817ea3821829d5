using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для GetDelConfigVariant
	/// </summary>


	public class DelConfigVariantInputDto
	{
		/// <summary>
		///Идентификатор варианта
		/// </summary>
		public int ItemId { get; set; }
		/// <summary>
		///Передаваемый параметр
		/// </summary>
		public ObjectConfigurationPassToParameterTypes InParams { get; set; }


	}
}
