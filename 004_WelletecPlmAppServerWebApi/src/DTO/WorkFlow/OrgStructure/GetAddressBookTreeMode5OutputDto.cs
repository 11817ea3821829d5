namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Строка адресной книги в режиме 5: те же колонки, что в режиме 1.
    /// </summary>
    public class GetAddressBookTreeMode5OutputDto : GetAddressBookTreeMode1OutputDto
    {
    }
}
