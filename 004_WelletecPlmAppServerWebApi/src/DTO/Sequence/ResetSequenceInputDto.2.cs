namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence
{
    /// <summary>
    /// Входной DTO ResetSequence.
    /// </summary>
    public class ResetSequenceInputDto
    {
        /// <summary>
        /// Идентификатор последовательности.
        /// </summary>
        public int Id { get; set; }
    }
}
