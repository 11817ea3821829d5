namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Строка адресной книги в режиме 3: те же колонки, что в режиме 1.
    /// </summary>
    public class GetAddressBookTreeMode3OutputDto : GetAddressBookTreeMode1OutputDto
    {
    }
}
