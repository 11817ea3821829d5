using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для исключения связи из варианта изменения
	/// </summary>


	public class CutMemberFromChangeVariantInputDto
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
