using Welletec.Plm.AppServer.Service.Analyzators.Models;

using JetBrains.Annotations;

namespace Welletec.Plm.AppServer.Service.Analyzators.Views
{
    /// <summary>
    ///     Модель для отображения контрактов
    /// </summary>
    public class ContractsViewModel
    {
        /// <summary>
        ///     Контракты
        /// </summary>
        public List<Contract> Contracts { get; private set; }


        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="contracts">Контракты</param>
        public ContractsViewModel([CanBeNull] IEnumerable<Contract> contracts)
        {
            // A null input yields an empty list, so the view never sees a null collection.
            Contracts = contracts?.ToList() ?? new List<Contract>();
        }
    }
}
