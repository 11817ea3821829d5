/*
 * Declares the TasksExchangeContract service. Tasks are addressed by taskId together with
 * TaskType, or by a GUID string set through UpdateGUIDTask and read back through
 * GetInfoAboutTaskGUID.
 */
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.CommonData;
using Welletec.Plm.Common;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
	[ServiceContract(Namespace = CommonData.Constants.NamespaceValue, Name = "TasksExchangeContract")]
	public interface ITasksExchangeContract
	{

		/// <summary>
		/// Records a file name, ToDep, FromDep and SwapType against one task, which is identified
		/// by taskId and TaskType.
		/// </summary>
		[OperationContract]
		void FixedExchangeTask(int taskId, int TaskType, string stFileName, string ToDep, string FromDep, int SwapType);

		[OperationContract]
		TableResult GetInfoAboutTaskGUID(string GUID);

		[OperationContract]
		TableResult GetInfoExchangeTask(int taskId, int TaskType);

		[OperationContract]
		TableResult GetTaskGUID(int taskId, int TaskType);

		[OperationContract]
		void UpdateGUIDTask(int taskId, string GUID, int TaskType);

	}
}
