using System.ComponentModel.DataAnnotations;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// Входной параметр для GetDropChangeGroupForObj
	/// </summary>


	public class DropChangeGroupForObjInputDto
	{
		/// <summary>
		///Идентификатор версии
		/// </summary>
		public int VersionId { get; set; }
		/// <summary>
		///Идентификатор группы вариантов
		/// </summary>
		public int ChangeGroupId { get; set; }


	}
}
