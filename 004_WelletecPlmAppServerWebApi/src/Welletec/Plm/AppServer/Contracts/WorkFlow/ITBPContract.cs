/*
 * Declares the service contract named TBPContract under the shared contracts namespace. It covers
 * TBP groups, typical processes, WF rights, and access levels on individual items. Every method is
 * an OperationContract, and only some also carry InWebApi, so that attribute must be checked
 * method by method. Many methods return untyped object or TableResult, so callers must read the
 * result's shape at runtime rather than rely on a compile-time type.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.CommonData;
using CSharpFunctionalExtensions;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
	[ServiceContract(Namespace = CommonData.Constants.NamespaceValue, Name = "TBPContract")]
	public interface ITBPContract
	{

		[InWebApi]
		[OperationContract]
		void ChangeStateTypicalProcess(int inIdTypicalBp, int inState);

		[InWebApi]
		[OperationContract]
		object GetActorRightOnBP(int inIdTypical, int inIdActor);

		[InWebApi]
		[OperationContract]
		TableResult GetListRightOnTBPGroup(int inRetMode, int inIdGroup);

		[InWebApi]
		[OperationContract]
		TableResult GetInfoAboutTBPGroup(int inIdGroup);

		[InWebApi]
		[OperationContract]
		void DelTBPGroup(int inIdGroup);

		[OperationContract]
		object CreateTBPCopy(int inIdGroup, string stRouteName, int inIdSourceRoute);

		[InWebApi]
		[OperationContract]
		TableResult GetTBPGroupChildItems(int inIdGroup, int inRetMode);

		[InWebApi]
		[OperationContract]
		TableResult GetInfoAboutTBP(int inIdRoute);

		/// <summary>
		/// SetTBPRightDrv targets one TBP by id. SetTBPItemRightDrv instead takes an item id plus
		/// inItemType, as do the Move, Grant and Revoke item methods.
		/// </summary>
		[OperationContract]
		void SetTBPRightDrv(int inIdTBP, int inRightDrv);

		[InWebApi]
		[OperationContract]
		void SetTBPItemRightDrv(int inIdItem, int inItemType, int inRightDrv);

		[OperationContract]
		TableResult GetListRightOnWF(int inMode);
		[OperationContract]
		void SetRightOnWF(int inIdActor, int inAccessLevel, int inRightEditCalendar);

		[InWebApi]
		[OperationContract]
		TableResult GetListRightOnTypicalProcess(int inMode, int inIdTypicalBp);

		[OperationContract]
		void MoveItemIntoTBPGroup(int inIdItem, int inItemType, int inIdGroup);

		[OperationContract]
		void DeleteRightOnWF(int inIdActor);

		[OperationContract]
		void SetRightOnTypicalProcess(int inIdTypicalBp, int inIdActor, int inAccessLevel);

		[OperationContract]
		TableResult GetTypicalProcessList(int inMode);

		[OperationContract]
		void GrantTBPItemAccess(int inIdItem, int inItemType, int inIdActor, int inAccessLevel);

		[OperationContract]
		object GetXMLImageOnTypicalProcess(int inID_Route, int inID_TypicalRoute);

		[OperationContract]
		void RevokeTBPItemAccess(int inIdItem, int inItemType, int inIdActor);

		/// <summary>
		/// inIdTP is passed by ref, so the callee can assign it and the caller sees the new value.
		/// The other parameters are typed object and are not checked at compile time.
		/// </summary>
		[OperationContract]
		void InsUpdTypicalProc(object stTPName, object inRightDrv, object inIdGroup, ref object inIdTP);

		[InWebApi]
		[OperationContract]
		void DelTypicalProc(int inIdTP);

		/// <summary>
		/// Its name, rights, group and flag arguments are typed object, so the compiler accepts any
		/// argument type; UpdateTypicalProcess adds only an int process id.
		/// </summary>
		[InWebApi]
		[OperationContract]
		object CreateTypicalProcess(object stName, object inInheritedRights, object inIdGroup, object boAutoNamed, object boEnabled);

		[InWebApi]
		[OperationContract]
		void UpdateTypicalProcess(int inIDProcess, object stName, object inInheritedRights, object inIdGroup, object boAutoNamed, object boEnabled);

		/// <summary>
		/// Unlike GrantTBPItemAccess, this also takes inActorType alongside the actor id.
		/// </summary>
		[InWebApi]
		[OperationContract]
		void SetTBPAccessLevel(int inIdItem, int inItemType, int inIdActor, int inActorType, int inAccessLevel);

		[InWebApi]
		[OperationContract]
		object AddTBPGroup(int inIdParent, string stGroupName, int inRightDrv);

		[OperationContract]
		void UpdateTBPGroup(int inIdGroup, string stGroupName, int inRightDrv);

		[OperationContract]
		void DeleteRightOnTBP(int inIdTBP, int inIdActor);

		[OperationContract]
		TableResult GetTBPTree();

		[InWebApi]
		[OperationContract]
		TableResult GetTBPForRole(int userGroupId);

		[InWebApi]
		[OperationContract]
		TableResult GetTBPForPosition(int positionId);
	}
}
