/*
 * Exposes card-configuration operations by forwarding each call to a DbLoodsmanSession static
 * method, passing the db session held by ServiceComponentBase. Every mutating method (delete,
 * create, rename, update) returns the boxed value 1 once the session call comes back. Every query
 * returns a TableResult built from the session call and a result descriptor. That descriptor is
 * either the shared MethodResult or, for the three queries that include a _COMPONENTS column,
 * MethodResultLongColumns naming that column.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using AppServer;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Класс для обеспечения поддержки интерфейса установки конфигурации.<br></br>
/// Управления карточками документов и их типов
/// </summary>
internal class CardSystem : ServiceComponentBase, ICardContract
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public CardSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
        : base(dbSessionProvider, httpContextAccessor)
    {
    }

    /// <summary>
    /// Cards are addressed by name here, while the query methods below take integer card ids.
    /// </summary>
    public object DelCard(string stName)
    {
        DbLoodsmanSession.FDED_DelCard(db, stName);

        // The returned 1 carries no information from the session call, so callers get the same
        // value whatever happened inside it.
        return 1;
    }

    public object DelCardAllAttr(string stName)
    {
        DbLoodsmanSession.FDED_DelCardAllAttr(db, stName);

        return 1;
    }

    /// <summary>
    /// Removes user-group links for a card and type pair, where DelCardTypeUsergroup removes one
    /// group named by stGroupName.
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
        // Passes the _COMPONENTS column name through nameof on the DTO so the long-column
        // descriptor stays tied to that DTO property if it is renamed.
        return DbLoodsmanSession.CVI_GetAllCards(db, MethodResultLongColumns(nameof(DtoCVI_GetAllCards._COMPONENTS)));
    }

    public TableResult GetCardAttributes(int inIdCard)
    {
        return DbLoodsmanSession.FDVI_GetCardAttributes(db, inIdCard,
            MethodResultLongColumns(nameof(DtoFDVI_GetCardAttributes._COMPONENTS)));
    }

    public TableResult GetCardComponents(int inIdCard)
    {
        return DbLoodsmanSession.FDVI_GetCardComponents(db, inIdCard,
            MethodResultLongColumns(nameof(DtoFDVI_GetCardComponents._COMPONENTS)));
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

    public object NewCard(string stName, object txtComponents)
    {
        // txtComponents arrives as object and is passed through ConvertEx.CheckStringParameter
        // with its parameter name; that result, not the raw argument, is what the session call
        // receives.
        DbLoodsmanSession.FDED_NewCard(db, stName, ConvertEx.CheckStringParameter(txtComponents, nameof(txtComponents)));
        
        return 1;
    }

    public object NewCardAttribute(string stCardName, string stAttrName, object txtComponent)
    {
        DbLoodsmanSession.FDED_NewCardAttribute(db, stCardName, stAttrName, ConvertEx.CheckStringParameter(txtComponent, nameof(txtComponent)));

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

    public object UpdateCard(string stName, string stNewName, object txtComponents)
    {
        // UpdateCard takes both the current and the new name, so it can rename the card while it
        // replaces its components.
        DbLoodsmanSession.FDED_UpdateCard(db, stName, stNewName, 
            ConvertEx.CheckStringParameter(txtComponents, nameof(txtComponents)));

        return 1;
    }
}
