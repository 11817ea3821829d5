/*
 * Request body carrying an array of AddLinkModel entries, one per link to create.
 */
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Создание связей.
    /// </summary>
    public class AddLinksInputDto
    {
        public AddLinkModel[] Links { get; set; }
    }
}
