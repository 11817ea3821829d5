/*
 * Exposes card configuration operations through ICardContract by passing each call to a static
 * DbLoodsmanSession routine, together with the db session from the base class. Create, delete,
 * rename and update methods return the boxed integer 1 once the routine returns. Query methods
 * return the TableResult that the routine builds from a result descriptor inherited from the base
 * class. GetAllCards, GetCardAttributes and GetCardComponents pass
 * MethodResultLongColumns("_COMPONENTS"), while the other queries pass MethodResult. Component
 * arguments arrive as object and go through CheckStringParameter before they reach the database.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class CardSystem : ServiceComponentBase, ICardContract
    {
        /// <summary>
        /// The provider goes to the base constructor, which supplies the db session that every
        /// method here passes on.
        /// </summary>
        public CardSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
        { }

        /// <summary>
        /// The 1 is a fixed value and says nothing about what the routine did. If the routine
        /// throws, the exception propagates and no value is returned.
        /// </summary>
        public object DelCard(string stName)
        {
            DbLoodsmanSession.FDED_DelCard(db, stName);
            return 1;
        }

        public object DelCardAllAttr(string stName)
        {
            DbLoodsmanSession.FDED_DelCardAllAttr(db, stName);
            return 1;
        }

        /// <summary>
        /// Takes the card and type names without a group, unlike DelCardTypeUsergroup below.
        /// </summary>
        public object DelCardTypeAllUsergroup(string stCardName, string stTypeName)
        {
            DbLoodsmanSession.FDED_DelCardTypeAllUsergroup(db, stCardName, stTypeName);
            return 1;
        }

        public object DelCardTypeUsergroup(string stCardName, string stTypeName, string stGroupName)
        {
            DbLoodsmanSession.FDED_DelCardTypeUsergroup(db, stCardName, stTypeName, stGroupName);
            return 1;
        }

        public TableResult GetAllCardGroupTypes(int inIdCard)
        {
            return DbLoodsmanSession.CVI_GetAllCardGroupTypes(db, inIdCard, MethodResult);
        }

        public TableResult GetAllCards()
        {
            // Uses a descriptor built with the column name "_COMPONENTS" instead of the plain
            // MethodResult used by GetCards.
            return DbLoodsmanSession.CVI_GetAllCards(db, MethodResultLongColumns("_COMPONENTS"));
        }

        public TableResult GetCardAttributes(int inIdCard)
        {
            return DbLoodsmanSession.FDVI_GetCardAttributes(db, inIdCard, MethodResultLongColumns("_COMPONENTS"));
        }

        public TableResult GetCardComponents(int inIdCard)
        {
            return DbLoodsmanSession.FDVI_GetCardComponents(db, inIdCard, MethodResultLongColumns("_COMPONENTS"));
        }

        public TableResult GetCards()
        {
            return DbLoodsmanSession.FDVI_GetCards(db, MethodResult);
        }

        public TableResult GetCardTypeGroups(int inIdCard, int inIdType)
        {
            return DbLoodsmanSession.FDVI_GetCardTypeGroups(db, inIdCard, inIdType, MethodResult);
        }

        public TableResult GetCardTypes(int inIdCard, int inDoc)
        {
            return DbLoodsmanSession.FDVI_GetCardTypes(db, inIdCard, inDoc, MethodResult);
        }

        public TableResult GetTypeCards(int inIdType)
        {
            return DbLoodsmanSession.FDVI_GetTypeCards(db, inIdType, MethodResult);
        }

        public TableResult GetTypeGroupCard(int inIdType, int inIdUserGroup)
        {
            return DbLoodsmanSession.FDVI_GetTypeGroupCard(db, inIdType, inIdUserGroup, MethodResult);
        }

        /// <summary>
        /// txtComponents is typed object, so CheckStringParameter gets the literal name
        /// "txtComponents" from nameof. This runs before the database routine is called.
        /// </summary>
        public object NewCard(string stName, object txtComponents)
        {
            DbLoodsmanSession.FDED_NewCard(db, stName, txtComponents.CheckStringParameter(nameof(txtComponents)));
            return 1;
        }

        public object NewCardAttribute(string stCardName, string stAttrName, object txtComponent)
        {
            DbLoodsmanSession.FDED_NewCardAttribute(db, stCardName, stAttrName, txtComponent.CheckStringParameter(nameof(txtComponent)));
            return 1;
        }

        public object NewCardTypeUserGroup(string stCardName, string stTypeName, string stGroupName)
        {
            DbLoodsmanSession.FDED_NewCardTypeUsergroup(db, stCardName, stTypeName, stGroupName);
            return 1;
        }

        public object RenameCard(string stName, string stNewName)
        {
            DbLoodsmanSession.FDED_RenameCard(db, stName, stNewName);
            return 1;
        }

        /// <summary>
        /// Changes the name and the components in one routine call. RenameCard only changes the
        /// name.
        /// </summary>
        public object UpdateCard(string stName, string stNewName, object txtComponents)
        {
            DbLoodsmanSession.FDED_UpdateCard(db, stName, stNewName, txtComponents.CheckStringParameter(nameof(txtComponents)));
            return 1;
        }
    }
}
