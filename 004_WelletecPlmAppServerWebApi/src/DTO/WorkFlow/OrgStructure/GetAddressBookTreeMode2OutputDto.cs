namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Строка адресной книги в режиме 2: те же колонки, что в режиме 1.
    /// </summary>
    public class GetAddressBookTreeMode2OutputDto : GetAddressBookTreeMode1OutputDto
    {
    }
}
