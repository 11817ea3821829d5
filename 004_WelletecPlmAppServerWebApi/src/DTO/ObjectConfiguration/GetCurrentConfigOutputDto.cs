using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
	/// <summary>
	/// DTO выходного параметра State_Cmd.CurrentConfigToObjectConfig
	/// </summary>
    public class GetCurrentConfigOutputDto
    {
	    /// <summary>
		///Идентификатор варианта
		/// </summary>
		[Column("_ID_VARIANT")]
		public int VariantId { get; set; }
    }
}
