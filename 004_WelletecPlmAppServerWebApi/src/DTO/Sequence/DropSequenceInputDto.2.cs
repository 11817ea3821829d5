namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence
{
    /// <summary>
    /// Входной DTO DropSequence.
    /// </summary>
    public class DropSequenceInputDto
    {
        /// <summary>
        /// Идентификатор последовательности.
        /// </summary>
        public int Id { get; set; }
    }
}
