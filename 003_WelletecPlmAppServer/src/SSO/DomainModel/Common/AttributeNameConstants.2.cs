/*
 * Holds the Russian names of three user attributes: Skype address, web page and instant messaging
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
