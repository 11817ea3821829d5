/*
 * Declares the WCF operations for cards and their attributes, components and type-to-user-group
 * assignments. Every mutating operation addresses cards, types and groups by name strings and
 * returns object. Every query returns a TableResult and takes int ids or no argument. No operation
 * sets Name, so each wire name is the method name.
 */
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface ICardContract
    {
        [OperationContract]
        object DelCard(string stName);
        [OperationContract]
        object DelCardAllAttr(string stName);
        /// <summary>
        /// Takes the same card and type names as DelCardTypeUsergroup but no group name.
        /// </summary>
        [OperationContract]
        object DelCardTypeAllUsergroup(string stCardName, string stTypeName);
        [OperationContract]
        object DelCardTypeUsergroup(string stCardName, string stTypeName, string stGroupName);
        [OperationContract]
        TableResult GetAllCardGroupTypes(int inIdCard);
        [OperationContract]
        TableResult GetAllCards();
        [OperationContract]
        TableResult GetCardAttributes(int inIdCard);
        [OperationContract]
        TableResult GetCardComponents(int inIdCard);
        [OperationContract]
        TableResult GetCards();
        [OperationContract]
        TableResult GetCardTypeGroups(int inIdCard, int inIdType);
        [OperationContract]
        TableResult GetCardTypes(int inIdCard, int inDoc);
        [OperationContract]
        TableResult GetTypeCards(int inIdType);
        [OperationContract]
        TableResult GetTypeGroupCard(int inIdType, int inIdUserGroup);
        /// <summary>
        /// Components are passed as an untyped object here, in NewCardAttribute and in UpdateCard.
        /// </summary>
        [OperationContract]
        object NewCard(string stName, object txtComponents);
        [OperationContract]
        object NewCardAttribute(string stCardName, string stAttrName, object txtComponent);
        [OperationContract]
        object NewCardTypeUserGroup(string stCardName, string stTypeName, string stGroupName);
        /// <summary>
        /// UpdateCard also takes stNewName, so a rename can be done together with a component
        /// change.
        /// </summary>
        [OperationContract]
        object RenameCard(string stName, string stNewName);
        [OperationContract]
        object UpdateCard(string stName, string stNewName, object txtComponents);
    }
}
