namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Строка адресной книги в режиме 4: те же колонки, что в режиме 1.
    /// </summary>
    public class GetAddressBookTreeMode4OutputDto : GetAddressBookTreeMode1OutputDto
    {
    }
}
