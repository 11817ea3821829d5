/*
 * Wraps a contracts list for the Contracts view; a null input becomes an empty list.
 */
using Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models;

namespace Welletec.Plm.AppServer.Service.Analyzators.Views;

public class ContractsViewModel
{
    public List<Contract> Contracts { get; private set; }

    public ContractsViewModel(IEnumerable<Contract> contracts)
    {
        Contracts = contracts?.ToList() ?? [];
    }
}
