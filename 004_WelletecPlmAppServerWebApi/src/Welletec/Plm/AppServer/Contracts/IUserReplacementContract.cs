/*
 * Declares the WCF contract for replacing a missing user with an alternate one, plus the enums it
 * uses. A replacement covers chosen locks, tasks, workflow stages and business processes, passed
 * as four int id arrays. Check operations take the same arguments as the matching create or drop
 * operation without the end date, so a caller can check first and then commit. Created
 * replacements are addressed by an int replId.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// EnumMember marks each value for data-contract serialization; a value without it could not be
    /// sent.
    /// </summary>
    [DataContract]
    public enum UserReplacementMessageType
    {
        [EnumMember]
        Warning,
        [EnumMember]
        Error
    }

    [ServiceContract]
    public interface IUserReplacementContract
    {
        [OperationContract]
        UserReplacementResult CheckUserReplacement(string missingUser, string altUser, int[] lockIds, int[] taskIds, int[] stageIds, int[] bprocIds);

        [OperationContract]
        UserReplacementResult CheckDropUserReplacement(int replId);

        /// <summary>
        /// Adds only dtEnd to the arguments of CheckUserReplacement.
        /// </summary>
        [OperationContract]
        UserReplacementResult CreateUserReplacement(string missingUser, string altUser, DateTime dtEnd, int[] lockIds, int[] taskIds, int[] stageIds, int[] bprocIds);

        [OperationContract]
        UserReplacementResult DropUserReplacement(int replId);

        [OperationContract]
        TableResult GetRightListOfMissingUser(string missingUser);

        [OperationContract]
        TableResult GetReplListForDepartment(int depId);

        /// <summary>
        /// isMissingUser selects which side of a replacement userName is matched on.
        /// </summary>
        [OperationContract]
        TableResult GetReplListForUser(string userName, bool isMissingUser);

        [OperationContract]
        TableResult GetCheckOutsOfUser(string missingUser, string filter);

        [OperationContract]
        TableResult GetReplacementInfo(int replId);

        [OperationContract]
        TableResult GetRightListOfReplacement(int replId, string filter);

        [OperationContract]
        TableResult GetTasksOfUser(string missingUser, string filter);

        [OperationContract]
        TableResult GetWFTasksOfUser(string missingUser, string filter);

        [OperationContract]
        TableResult GetBProcOfUser(string missingUser, string filter);

        [OperationContract]
        TableResult GetAltUsersForMissingUser(string missingUser);

        [OperationContract]
        TableResult GetCheckOutLockedObjects(int lockId);
    }
    /// <summary>
    /// The explicit values fix the integer behind each name, so casts from int stay stable if
    /// members are reordered.
    /// </summary>
    [DataContract]
    public enum Scope
    {
        [EnumMember]
        Current = 0,
        [EnumMember]
        Through = 1
    }

}
