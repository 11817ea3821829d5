/*
 * Input for updating a numerator: the target id plus name, format, step, long limits and a cycled
 * flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    public class V3_UpdateNumeratorInputDto
    {
        /// <summary>
        /// Id picks which numerator the rest of the values apply to.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }
        public string Format { get; set; }
        public int Step { get; set; }

        public long MinValue { get; set; }

        public long MaxValue { get; set; }

        public bool IsCycled { get; set; }
    }
}
