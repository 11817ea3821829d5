/*
 * Declares the WCF operations that configure structure types and effectivity types. They cover
 * creating, renaming and deleting those types, the states a structure has and the transitions
 * between them with their access lists, and the link types a structure covers. They also cover
 * which structures and effectivities are attached to an object type. Each call is independent and
 * keyed by integer ids, except the effectivity attribute operations, which take names. Reads
 * return a TableResult, and most New and Add operations return an int.
 */
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за создание эффективностей
    /// </summary>
    [ServiceContract]
    public interface IConfigEffectivityContract
    {
        /// <summary>
        /// Создать новую структуру в НСИ.
        /// </summary>
        [OperationContract()]
        int NewObjectStructureType(string name, string state);
        /// <summary>
        /// Удалить структуру в НСИ.
        /// </summary>
        [OperationContract]
        void DelStructureType(int idStructure);
        /// <summary>
        /// Переименовать структуру.
        /// </summary>
        [OperationContract]
        void RenameStructureType(int idStructure, string stNewName);
        /// <summary>
        /// Создать новую эффективность.
        /// </summary>
        [OperationContract()]
        int NewEffectivityType(string name);
        /// <summary>
        /// Переименовать эффективность.
        /// </summary>
        [OperationContract()]
        void RenameEffectivityType(int idEff, string stNewName);
        /// <summary>
        /// Удалить эффективность.
        /// </summary>
        [OperationContract]
        void DelEffectivityType(int idEff);
        /// <summary>
        /// Выставить признаки использования эффективностей.
        /// </summary>
        [OperationContract()]
        void SetCanRefEndProductEff(int idEff, bool canSetRefEndProduct);
        /// <summary>
        /// Attributes of an effectivity type are addressed by the type's name and the attribute's
        /// name rather than by ids, and DelEffTypeAttribute takes the same two names.
        /// </summary>
        [OperationContract]
        int AddEffTypeAttribute(string effTypeName, string attrName);
        [OperationContract]
        void DelEffTypeAttribute(string effTypeName, string attrName);
        /// <summary>
        /// Returns the states attached to one structure. AddStructureState,
        /// SetDefaultStructureState and DelStructureState all address an entry of this set by the
        /// same (idStructure, idState) pair.
        /// </summary>
        [OperationContract]
        TableResult GetStructureStates(int idStructure);
        [OperationContract]
        int AddStructureState(int idStructure, int idState);
        [OperationContract]
        void SetDefaultStructureState(int idStructure, int idState);
        [OperationContract]
        void DelStructureState(int idStructure, int idState);
        /// <summary>
        /// The access list is held per structure and state. SetStructureStateACL changes it for one
        /// user group and takes a bool isDel alongside.
        /// </summary>
        [OperationContract]
        TableResult GetStructureStateACL(int idStructure, int idState);
        [OperationContract]
        void SetStructureStateACL(int idStructure, int idState, string usrGroup, bool isDel);
        /// <summary>
        /// Next and previous states are read relative to idCurrentState within one structure. A
        /// transition is therefore the triple (idStructure, idCurrentState, idNextState) that
        /// AddNextStructureState and DelNextStructureState take.
        /// </summary>
        [OperationContract]
        TableResult GetNextStructureStates(int idStructure, int idCurrentState);
        [OperationContract]
        TableResult GetPrevStructureStates(int idStructure, int idCurrentState);
        [OperationContract]
        int AddNextStructureState(int idStructure, int idCurrentState, int idNextState);
        [OperationContract]
        void DelNextStructureState(int idStructure, int idCurrentState, int idNextState);
        /// <summary>
        /// Transition roles are keyed by a single idTransition rather than by the state triple.
        /// SetRightsOnStructStateTransition takes the same id, a role name and an int inAllow.
        /// </summary>
        [OperationContract]
        TableResult GetStructureStateTransitRoles(int idTransition);
        [OperationContract]
        void SetRightsOnStructStateTransition(int idTransition, string roleName, int inAllow);
        /// <summary>
        /// Occurrences tie a structure to link types by idLinkType. Unlike most Add operations
        /// here, AddStructureOccurrence returns nothing.
        /// </summary>
        [OperationContract]
        TableResult GetStructureOccurrences(int idStructure);
        [OperationContract]
        void AddStructureOccurrence(int idStructure, int idLinkType);
        [OperationContract]
        void DelStructureOccurrence(int idStructure, int idLinkType);
        /// <summary>
        /// A type can carry several structures, each addressed by an (idType, idStructure) pair.
        /// SetTypeStructureBasic marks one of those pairs.
        /// </summary>
        [OperationContract]
        TableResult GetTypeStructuresOfType(int idType);
        [OperationContract]
        int AddTypeStructureToType(int idType, int idStructure);
        [OperationContract]
        void SetTypeStructureBasic(int idType, int idStructure);
        [OperationContract]
        void DeleteTypeStructureFromType(int idType, int idStructure);
        /// <summary>
        /// Effectivities attached to a type follow the same pair pattern, keyed by (idType,
        /// idEffectivity). UpdateTypeEffectivityForType changes only one bool.
        /// </summary>
        [OperationContract]
        TableResult GetTypesEffectivityOfType(int idType);
        [OperationContract]
        int AddTypeEffectivityToType(int idType, int idEffectivity);
        [OperationContract]
        void UpdateTypeEffectivityForType(int idType, int idEffectivity, bool onCreateDoCopy);
        [OperationContract]
        void DeleteTypeEffectivityFromType(int idType, int idEffectivity);
        /// <summary>
        /// SetAccessOnEffectivityOfType takes inAllow as a short, while
        /// SetRightsOnStructStateTransition takes an int, so callers must pass the matching width.
        /// </summary>
        [OperationContract]
        TableResult GetEffectivityOfTypeACL(int idType, int idEffectivity);
        [OperationContract]
        void SetAccessOnEffectivityOfType(int idType, int idEffType, string roleName, short inAllow);
        /// <summary>
        /// Keyed by relation type and document id. The delete counterpart takes no idAttr, so
        /// deletion addresses the pair rather than one attribute.
        /// </summary>
        [OperationContract]
        void SetAttributeForLinkDeterminationDoc(int idTypeRel, int idDoc, int idAttr);
        [OperationContract]
        void DelAttributeForLinkDeterminationDoc(int idTypeRel, int idDoc);
        /// <summary>
        /// Access is set per type, state and effectivity type for one role. This adds a state id to
        /// the per-type access of SetAccessOnEffectivityOfType.
        /// </summary>
        [OperationContract]
        void SetTypeStateEffectivityAccess(int typeId, int stateId, int effTypeId, string roleName, short access);
        /// <summary>
        /// Sets two copy flags in one call, where UpdateTypeEffectivityForType passes a single
        /// bool.
        /// </summary>
        [OperationContract]
        void SetTypeEffectivityCopyOptions(int typeId, int effectivityId, bool copyOnCreateVersion, bool copyOnCreateCopy);
    }
}
