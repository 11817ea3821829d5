/*
 * Holds Russian attribute names for a user's Skype address, web page and instant messaging
 * service.
 */
namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public static class AttributeNameConstants
    {
        public const string UserSkype = "Адрес Skype";
        public const string UserWebPage = "Веб-страница";
        public const string UserInstantMessagingService = "Служба мгновенных сообщений";
    }
}
