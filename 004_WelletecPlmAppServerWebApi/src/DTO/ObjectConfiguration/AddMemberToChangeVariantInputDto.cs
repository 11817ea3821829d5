using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для добавления связи в вариант изменения
	/// </summary>


	public class AddMemberToChangeVariantInputDto
	{
		/// <summary>
		///Идентификатор варианта
		/// </summary>
		public int ChangeVariantId { get; set; }
		/// <summary>
		///Идентификатор связи
		/// </summary>
		public int LinkId { get; set; }


	}
}
