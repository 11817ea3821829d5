/*
 * Numeric event codes for changes to users, roles, attribute definitions, organisational units and
 * posts, plus SSO identifier assignment. Each region keeps its own hundreds range, so the leading
 * digit groups a code by entity.
 */
namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public enum MQEventTypes
    {
        #region Пользователи 

        /// <summary>
        /// User events use 201–209 and 217; values 210–216 are not defined here.
        /// </summary>
        RegisterUser = 201,
        DismissUser = 202,
        UpdateUserData = 203,
        UpdateUserAdditionalData = 204,
        SetNewUserPassword = 205,
        UpdateUserStatus = 206,
        SetMainPostToUser = 207,
        AssignRoleToUser = 208,
        CancelRoleFromUser = 209,
        UpdateUserPhoto = 217,

        #endregion Пользователи

        #region Роли

        /// <summary>
        /// Role events occupy 301–304.
        /// </summary>
        RegisterRole = 301,
        AbolitionRole = 302,
        UpdateRoleData = 303,
        UpdateRoleAdditionalData = 304,

        #endregion Роли

        #region Определения атрибутов

        /// <summary>
        /// Attribute definition events occupy 401–403 and, unlike users, roles and units, have no
        /// additional-data event.
        /// </summary>
        RegisterAttributeDefinition = 401,
        DeleteAttributeDefinition = 402,
        UpdateAttributeDefinitionData = 403,

        #endregion Определения атрибутов

        #region Подразделения (Оргструктура)

        /// <summary>
        /// Unit and post events run 501–514, then jump to 529 and 530 for re-parenting.
        /// </summary>
        RegisterUnit = 501,
        AbolitionUnit = 502,
        UpdateUnitData = 503,
        UpdateUnitAdditionalData = 504,
        RegisterPost = 505,
        AbolitionPost = 506,
        UpdatePostData = 507,
        AssignPostToUser = 508,
        CancelPostFromUser = 509,
        UpdatePostAdditionalData = 510,
        AssignRoleToPost = 511,
        CancelRoleFromPost = 512,
        AssignDeputyPostToPost = 513,
        CancelDeputyPostFromPost = 514,
        ChangeParentUnitFromUnit = 529,
        ChangeParentUnitFromPost = 530,

        #endregion Подразделения (Оргструктура)

        #region Разное

        /// <summary>
        /// 801 is the only code in the miscellaneous range.
        /// </summary>
        ForcedSyncAllDataFromSSO = 801,

        #endregion Разное

        /// <summary>
        /// Установка идентификатора SSO для пользователя
        /// </summary>
        SetUserSSOGuid = 12341,
        /// <summary>
        /// Установка идентификатора SSO для роли
        /// </summary>
        SetRoleSSOGuid = 12342,
        /// <summary>
        /// Установка идентификатора SSO для подразделения
        /// </summary>
        SetUnitSSOGuid = 12343,
        /// <summary>
        /// Установка идентификатора SSO для должности
        /// </summary>
        SetPostSSOGuid = 12344
    }
}
