/*
 * WCF service contract for replication. Publication rules, addressed by pubId, define selection
 * and forming of packets. Subscriptions, addressed by subId, are bound to publication rules, given
 * member objects and given schedules. Other operations read packet contents, object and file
 * history, and the sync state. Add operations return int ids, while Del and Set operations take
 * those ids and return nothing.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
	[ServiceContract]
	public interface IReplicationContract
	{
		#region Правила формирования пакетов
		[OperationContract]
		TableResult GetPublicationRules();

		[OperationContract]
		string GetPubSelectionRule(int pubId);

		[OperationContract]
		TableResult GetPubFormingRule(int pubId);

		[OperationContract]
		TableResult GetSubscriptions();

		/// <summary>
		/// Список привязок правил формирования к подписке
		/// </summary>
		/// <param name="subId">Идентификатор подписки</param>
		[OperationContract]
		TableResult GetSubsPubRules(int subId);

		/// <summary>
		/// список привязок объекта(v_Member) к подписке
		/// </summary>
		[OperationContract]
		TableResult GetSubsMembers(int subId);

		[OperationContract]
		TableResult GetSynchMembers();

		/// <summary>
		/// subId is typed object, so a caller may pass a value of any type, including null. The
		/// same holds for AddSubsPeriod.
		/// </summary>
		[OperationContract]
		TableResult GetSubsPeriod(object subId, int sheduleType);

		[OperationContract]
		TableResult GetPublicationResult(int pubId, int versionId);
		
		[OperationContract]
		TableResult GetSubscriptionResult(int subId, int versionId);

		[OperationContract]
		TableResult GetPubObjectProperties(int pubId, int versionId);

		[OperationContract]
		TableResult GetPublicationFiles(int pubId, int docId);

		/// <summary>
		/// The selection rule is sent as an XML string. GetPubSelectionRule returns a string for
		/// the same pubId.
		/// </summary>
		[OperationContract]
		void AddPubSelectionRule(int pubId, string xmlScheme);

		/// <summary>
		/// The documents, files, attributes and link attributes to include are each passed as one
		/// packed string. The file date range uses two non-nullable DateTime values, so both ends
		/// must always be given.
		/// </summary>
		[OperationContract]
		void AddPubFormingRule(int pubId, string DocList, string FileList, DateTime FileDateStart, DateTime FileDateEnd,
			bool AltView, string AttrList, bool BlobAttrs, string LinkAttrList, bool BlobLinkAttrs);

		[OperationContract]
		void DelPublicationRule(int pubId);

		[OperationContract]
		int AddSubscription(string subName);

		[OperationContract]
		void DelSubscription(int subId);

		/// <summary>
		/// Установить объект(v_Member) в подписку
		/// </summary> 
		/// <param name="subId">Идентификатор подписки</param>
		/// <param name="memId">Идентификатор объекта (v_Member.id_mem)</param>
		[OperationContract]
		void AddSubsMember(int subId, int memId);

		/// <summary>
		/// Удалить объект(v_Member) из подписки
		/// </summary>
		/// <param name="subId">Идентификатор подписки</param>
		/// <param name="memId">Идентификатор объекта (v_Member.id_mem)</param>
		[OperationContract]
		void DelSubsMember(int subId, int memId);

		/// <summary>
		/// Привязка правил формирования к подписке
		/// </summary>
		/// <param name="subId">Идентификатор подписки</param>
		/// <param name="pubId">Идентификатор правила формирования</param>
		[OperationContract]
		void AddSubsPubRules(int subId, int pubId);

		/// <summary>
		/// Отвязка правил формирования от подписки
		/// </summary>
		/// <param name="subId">Идентификатор подписки</param>
		/// <param name="pubId">Идентификатор правила формирования</param>
		[OperationContract]
		void DelSubsPubRules(int subId, int pubId);
		/// <summary>
		/// Добавление расписания для подписки
		/// </summary>
		[OperationContract]
		int AddSubsPeriod(object subId, int sheduleType, DateTime startTime, object startDate, object endTime, object endDate,
			int freqType, int freqInterval, int freqSubdayType, int freqSubdayInterval);

		[OperationContract]
		void SetSubsProperties(int subId, string name, int packType);

		[OperationContract]
		int AddPublicationRule(string name);

		/// <summary>
		/// Creates a publication rule under a new name from an existing rule given by pubId, and
		/// returns an int.
		/// </summary>
		[OperationContract]
		int AddPublicationRuleFromPattern(string name, int pubId);

		/// <summary>
		/// Creates a subscription in one call. Object ids and member ids are both packed strings,
		/// and ownerId and selType are ints.
		/// </summary>
		[OperationContract]
		int AddSimpleSubscription(string objIds, string pubName, string subName, int ownerId, int selType, string memIds);

		[OperationContract]
		void SetPubProperties(int pubId, string name, int isActive);

		[OperationContract]
		TableResult GetPubRulesSubs(int pubId);

		[OperationContract]
		TableResult GetSubscription(int subId);
		#endregion
	
		/// <summary>
		/// Addresses the schedule by idShedule, not by subscription. startTime is a non-nullable
		/// DateTime, while startDate, endTime and endDate are object and may be null.
		/// </summary>
		[OperationContract]
		void UpdateSubsPeriod(int idShedule, DateTime startTime, object startDate, object endTime, object endDate,
			int freqType, int freqInterval, int freqSubdayType, int freqSubdayInterval);

		[OperationContract]
		void DelSubsPeriod(int idShedule);

		[OperationContract]
		TableResult GetSubsObjectProperties(int subId, int versionId);

		[OperationContract]
		TableResult GetSubscriptionFiles(int subId, int docId);

		/// <summary>
		/// Packet reads need a member name, a DateTime range and an isAttach int. GetPacketObjects
		/// takes a version GUID, while GetPacketFiles takes a document GUID.
		/// </summary>
		[OperationContract]
		TableResult GetPacketObjects(string memName, DateTime dateB, DateTime dateE, int isAttach, string versionGuid);

		[OperationContract]
		TableResult GetPacketFiles(string memName, DateTime dateB, DateTime dateE, int isAttach, string docGuid);

		[OperationContract]
		TableResult GetObjectHistory(string versionGuid);

		[OperationContract]
		TableResult GetFileHistory(string fileGuid);

		[OperationContract]
		TableResult GetCurrentMember();

		/// <summary>
		/// Returns a bare Int32 with no parameters. It is the only numeric status read in this
		/// contract.
		/// </summary>
		[OperationContract]
		Int32 UsingSync();

		[OperationContract]
		void SetRightsOwner(int subId, int memId, int isOwner);

		/// <summary>
		/// Both ids are typed object, so either may be passed as null or as any type.
		/// </summary>
		[OperationContract]
		string GetUserGUID(object IdUser, object IdActor);

		[OperationContract]
		void ReduceFileArchiveSize(int ArchId, Int64 FileSize);

		/// <summary>
		/// Each call carries a file name, a long position, a long part checksum and an end flag.
		/// This lets one file arrive over several calls, and the bool reply reports the outcome of
		/// each part.
		/// </summary>
		[OperationContract]
		bool LoadConfigFile(string filename, long position, long partCrc, bool isFileOver, object body);

		/// <summary>
		/// Takes an int code and returns object, so the reply type is not fixed by the signature.
		/// </summary>
		[OperationContract]
		object LoadPackage(int code);

		/// <summary>
		/// Besides the table, it sends retCode back through an out parameter. A caller must read
		/// both values from the reply.
		/// </summary>
		[OperationContract]
		TableResult CheckSyncPacketNumber(int inNumPoint, string stGuid, string stIdOld, out object retCode);	
	}
}
