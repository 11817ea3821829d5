using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// DTO выходного параметра State_Cmd.HistoryGetChangeVariants
	/// </summary>
    public class GetChangeVariantsOutputDto
    {
	    /// <summary>
		///Идентификатор варианта
		/// </summary>
		[Column("_ID_VARIANT")]
		public int VariantId { get; set; }
		/// <summary>
		///Имя варианта
		/// </summary>
		[Column("_VARIANT_NAME")]
		public string VariantName { get; set; }
		/// <summary>
		///Флаг того, является ли вариант основным
		/// </summary>
		[Column("_BASIC")]
		public int IsBasic { get; set; }
    }
}
