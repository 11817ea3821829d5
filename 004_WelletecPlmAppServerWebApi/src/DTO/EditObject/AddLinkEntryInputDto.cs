namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Single-entry counterpart of AddLinkEntriesInputDto, without the guid fields. The string keys
    /// are optional, and the quantities are 0 when omitted.
    /// </summary>
    public class AddLinkEntryInputDto
    {
		/// <summary>
		/// Идентификатор связи
		/// </summary>
		public int LinkId { get; set; }

		/// <summary>
		/// Ключ CAD (для бескаркасного состава)
		/// </summary>
		public string CadKey { get; set; }

		/// <summary>
		/// Размещение CAD (для бескаркасного состава)
		/// </summary>
		public string CadPlacement { get; set; }

        /// <summary>
        /// Ключ представления BO (не CAD) объекта (для бескаркасного состава)
        /// </summary>
        public string BoRepresentationKey { get; set; }

		/// <summary>
		/// Минимальный расход
		/// </summary>
		public double MinQuantity { get; set; }

		/// <summary>
		/// Максимальный расход
		/// </summary>
		public double MaxQuantity { get; set; }
	}
}
