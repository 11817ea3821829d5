using System.IO;

namespace Welletec.Plm.ServerApi.Services
{
    /// <summary>
    /// Интерфейс подсчета контрольных сумм
    /// </summary>
    public interface ICheckSumCalculator
    {
        /// <summary>
        /// Выполняет подсчет контрольной суммы в отдельном потоке
        /// </summary>
        /// <param name="content"></param>
        /// <returns>Контрольная сумма входных данных</returns>
        long GetCheckSum(Stream content);

        /// <summary>
        /// Выполняет подсчет контрольной суммы в отдельном потоке
        /// </summary>
        /// <param name="content"></param>
        /// <returns>Контрольная сумма входных данных</returns>
        long GetCheckSum(byte[] content);
    }
}
