/*
 * Kinds of handler events, most paired as Before and After around one operation on objects, files,
 * attributes, links and checkout. Values are implicit and follow declaration order, so inserting a
 * member renumbers every member after it.
 */
using System.Xml.Serialization;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;
using Welletec.Plm.DbAccess;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.AppServer.MainSystem.XmlSearchModel;
using Welletec.Plm.AppServer.ServerEvents;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Вид офработчика
    /// </summary>
    internal enum EventType
    {
        ChangeObjectTypeBefore,
        ChangeObjectTypeAfter,
        ChangeObjectKeyBefore,
        ChangeObjectKeyAfter,
        ChangeObjectStateBefore,
        ChangeObjectStateAfter,
        /// <summary>
        /// Some operations have one side only: DeleteObject, DeleteLink, Checkin and CancelCheckout
        /// have just Before, and Checkout has just After.
        /// </summary>
        DeleteObjectBefore,
        NewFileBefore,
        NewFileAfter,
        ChangeFileBefore,
        ChangeFileAfter,
        DeleteFileBefore,
        DeleteFileAfter,
        SetAttributeBefore,
        SetAttributeAfter,
        DeleteAttributeBefore,
        DeleteAttributeAfter,
        CreateLinkBefore,
        CreateLinkAfter,
        ChangeLinkBefore,
        ChangeLinkAfter,
        DeleteLinkBefore,
        SetLinkAttributeBefore,
        SetLinkAttributeAfter,
        DeleteLinkAttributeBefore,
        DeleteLinkAttributeAfter,
        CheckoutAfter,
        CheckinBefore,
        CancelCheckoutBefore,
        CreateObjectBefore,
        CreateObjectAfter
    }
}
