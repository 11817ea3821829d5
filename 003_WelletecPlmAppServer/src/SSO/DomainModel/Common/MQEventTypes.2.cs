/*
 * Message queue event codes grouped by hundreds: 2xx user events, 3xx roles, 4xx attribute
 * definitions, 5xx units and posts, and 801 a forced full sync from SSO. Codes 12341 to 12344 set
 * SSO GUIDs on a user, role, unit or post.
 */
namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public enum MQEventTypes
    {
        RegisterUser = 201,
        DismissUser = 202,
        UpdateUserData = 203,
        UpdateUserAdditionalData = 204,
        SetNewUserPassword = 205,
        UpdateUserStatus = 206,
        SetMainPostToUser = 207,
        AssignRoleToUser = 208,
        CancelRoleFromUser = 209,
        /// <summary>
        /// UpdateUserPhoto is 217, leaving 210 to 216 unused, so values are codes, not positions.
        /// </summary>
        UpdateUserPhoto = 217,

        RegisterRole = 301,
        AbolitionRole = 302,
        UpdateRoleData = 303,
        UpdateRoleAdditionalData = 304,

        RegisterAttributeDefinition = 401,
        DeleteAttributeDefinition = 402,
        UpdateAttributeDefinitionData = 403,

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

        /// <summary>
        /// Codes 515 to 528 are unused; the parent change events start again at 529.
        /// </summary>
        ChangeParentUnitFromUnit = 529,
        ChangeParentUnitFromPost = 530,

        ForcedSyncAllDataFromSSO = 801,

        SetUserSSOGuid = 12341,

        SetRoleSSOGuid = 12342,

        SetUnitSSOGuid = 12343,

        SetPostSSOGuid = 12344
    }
}
