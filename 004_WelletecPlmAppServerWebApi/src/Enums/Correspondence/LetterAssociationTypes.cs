/*
 * Says how a letter relates to another: a plain message (0, the default), a forwarded message (1),
 * an answer (2), or a read-notification letter (3).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterAssociationTypes
    {
        Message = 0,

        [Display(Name = "Переадресованное сообщение")]
        ForwardedMessage,

        [Display(Name = "Ответ на сообщение")]
        Answer,

        [Display(Name = "Письмо-уведомление о прочтении")]
        ReadNotification
    }
}
