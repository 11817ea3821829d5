/*
 * Defines a WCF contract for typical processes and their groups, including access rights on
 * groups, processes, items and the workflow as a whole. Rights are granted, revoked or levelled
 * per actor with integer access levels. Names and flags on create and update are mostly typed
 * Object, and several creators return an untyped Object.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface ITBPContract
    {
        [OperationContract]
        void ChangeStateTypicalProcess(Int32 inIdTypicalBp, Int32 inState);
        /// <summary>
        /// The blank line does not detach the attribute, so OperationContract still applies to
        /// GetActorRightOnBP.
        /// </summary>
        [OperationContract]

        Object GetActorRightOnBP(Int32 inIdTypical, Int32 inIdActor);

        [OperationContract]
        TableResult GetListRightOnTBPGroup(Int32 inRetMode, Int32 inIdGroup);

        [OperationContract]
        void DelTBPGroup(Int32 inIdGroup);

        [OperationContract]
        Object CreateTBPCopy(Int32 inIdGroup, String stRouteName, Int32 inIdSourceRoute);

        [OperationContract]
        TableResult GetTBPGroupChildItems(Int32 inIdGroup, Int32 inRetMode);

        [OperationContract]
        TableResult GetInfoAboutTBPGroup(Int32 inIdGroup);

        [OperationContract]
        TableResult GetInfoAboutTBP(Int32 inIdRoute);

        [OperationContract]
        void SetTBPRightDrv(Int32 inIdTBP, Int32 inRightDrv);

        [OperationContract]
        void SetTBPItemRightDrv(Int32 inIdItem, Int32 inItemType, Int32 inRightDrv);

        [OperationContract]
        TableResult GetListRightOnWF(Int32 inMode);

        [OperationContract]
        void SetRightOnWF(Int32 inIdActor, Int32 inAccessLevel, Int32 inRightEditCalendar);

        [OperationContract]
        TableResult GetListRightOnTypicalProcess(Int32 inMode, Int32 inIdTypicalBp);

        [OperationContract]
        void MoveItemIntoTBPGroup(Int32 inIdItem, Int32 inItemType, Int32 inIdGroup);

        [OperationContract]
        void DeleteRightOnWF(Int32 inIdActor);

        [OperationContract]
        void SetRightOnTypicalProcess(Int32 inIdTypicalBp, Int32 inIdActor, Int32 inAccessLevel);

        [OperationContract]
        TableResult GetTypicalProcessList(Int32 inMode);

        /// <summary>
        /// GrantTBPItemAccess and RevokeTBPItemAccess address an item by id and item type;
        /// SetTBPAccessLevel also takes the actor type.
        /// </summary>
        [OperationContract]
        void GrantTBPItemAccess(Int32 inIdItem, Int32 inItemType, Int32 inIdActor,  Int32 inAccessLevel); 
             
        [OperationContract]
        Object GetXMLImageOnTypicalProcess(Int32 inID_Route, Int32 inID_TypicalRoute);

        [OperationContract]
        void  RevokeTBPItemAccess(Int32 inIdItem, Int32 inItemType, Int32 inIdActor); 

        /// <summary>
        /// inIdTP is passed by ref, so WCF sends it in and returns its value to the caller; the
        /// other three arguments are untyped Object.
        /// </summary>
        [OperationContract]
        void InsUpdTypicalProc(Object stTPName, Object inRightDrv, Object inIdGroup, ref Object inIdTP);

        [OperationContract]
        void DelTypicalProc(Int32 inIdTP);

        /// <summary>
        /// Every setting here is an Object, and the result is an untyped Object;
        /// UpdateTypicalProcess takes the same settings plus an Int32 process id.
        /// </summary>
        [OperationContract]
        Object CreateTypicalProcess(Object stName, Object inInheritedRights, Object inIdGroup, Object boAutoNamed, Object boEnabled);

        [OperationContract]
        void UpdateTypicalProcess(Int32 inIDProcess, Object stName, Object inInheritedRights, Object inIdGroup, Object boAutoNamed, Object boEnabled);

        [OperationContract]
        void SetTBPAccessLevel(Int32 inIdItem, Int32 inItemType, Int32 inIdActor, Int32 inActorType, Int32 inAccessLevel);

        /// <summary>
        /// A group is added under a parent with a name and inherited-rights setting; UpdateTBPGroup
        /// changes the same two settings by group id.
        /// </summary>
        [OperationContract]
        Object AddTBPGroup(Int32 inIdParent, String stGroupName, Int32 inRightDrv);

        [OperationContract]
        void UpdateTBPGroup(Int32 inIdGroup, String stGroupName, Int32 inRightDrv);

        [OperationContract]
        void DeleteRightOnTBP(Int32 inIdTBP, Int32 inIdActor);

        [OperationContract]
        TableResult GetTBPTree();
    }
}
