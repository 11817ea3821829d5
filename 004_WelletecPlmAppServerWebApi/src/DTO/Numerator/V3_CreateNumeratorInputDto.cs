/*
 * Input for creating a numerator: name, format, int step, long minimum and maximum, and a cycled
 * flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    public class V3_CreateNumeratorInputDto
    {
        public string Name { get; set; }
        public string Format { get; set; }
        public int Step { get; set; }

        /// <summary>
        /// MinValue and MaxValue are long and carry no validation attributes.
        /// </summary>
        public long MinValue { get; set; }

        public long MaxValue { get; set; }

        public bool IsCycled { get; set; }
    }
}
