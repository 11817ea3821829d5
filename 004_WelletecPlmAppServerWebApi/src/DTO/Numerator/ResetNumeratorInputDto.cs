namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    /// <summary>
    /// Входные данные для ResetNumerator в NumeratorController
    /// </summary>
    public class ResetNumeratorInputDto
    {
        /// <summary>
        /// <para>ID последовательности</para>
        /// </summary>
        public int Id { get; set; }
    }
}
