/*
 * Exposes the configuration calls for effectivity types and for structure types, states,
 * transitions and occurrences. Effectivity calls pass the inherited db session to
 * DbLoodsmanSession. When the effectivity metadata audit tag is enabled, they then send an audit
 * packet whose effectivity, type and state names are looked up from the ids passed in.
 * Structure-related calls either go through Error.ThrowMethodNotSupported or return a table with
 * fixed columns and no rows added here. The only state the class holds is the metadata cache,
 * which it uses to turn type and state ids into names for audit packets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.MainSystem.Contracts;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
	    // TypeStructure

	internal class ConfigEffectivitySystem : ServiceComponentBase, IConfigEffectivityContract
	{
	    /// <summary>
	    /// Used only to resolve type and state ids to display names when building audit packets;
	    /// the database itself is reached through the base-class session.
	    /// </summary>
	    private readonly MetaCacheSystem _metaCache;

	    /// <summary>
	    /// The session provider goes to ServiceComponentBase, which supplies the db session used by
	    /// every DbLoodsmanSession call below.
	    /// </summary>
	    public ConfigEffectivitySystem(DbSessionProvider dbSessionProvider, MetaCacheSystem metaCacheSystem)
            : base(dbSessionProvider)
        {
            _metaCache = metaCacheSystem;
	    }

		/// <summary>
		/// Like the other structure add, delete and rename calls in this class, this routes
		/// straight to Error.ThrowMethodNotSupported without touching the database.
		/// </summary>
		public int NewObjectStructureType(string name, string state)   // BN_AddStructure
		{
			return (int)Error.ThrowMethodNotSupported("NewObjectStructureType");
		}
		
	    public void DelStructureType(int idStructure)  // BN_DelStructure
		{
			Error.ThrowMethodNotSupported("DelStructureType");
		}

		public void RenameStructureType(int idStructure, string stNewName)  // BN_ChgStructureName
		{
			Error.ThrowMethodNotSupported("RenameStructureType");
		}

		// Effectivity

		public int NewEffectivityType(string name)
		{
			// The creation result is kept so the audit step can check it and the same value can be
			// returned to the caller.
			var result = DbLoodsmanSession.NewEffectivityType(db, name);
			// The creation is audited only when the returned value is positive; any other result
			// is returned to the caller without an audit entry.
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag) && result > 0)
			{
				Auditor.ConfigEffectivity(new TypeEffectivityCreatePacket(db.DatabaseName, db.UserCredential.Username)
				{
					Name = name
				});
			}

			return result;
		}

		private string GetEffectivityTypeName(int idEff)
		{
			// Loads the full effectivity type list on every call, so each audited operation costs
			// one extra query per name lookup.
			var effs = DbLoodsmanSession.MD_GetEffs(db, Result.List<DtoMD_GetEffs>);
			// SingleOrDefault yields null when no row has this id, and the null-conditional then
			// returns a null name; it throws InvalidOperationException if more than one row shares
			// the id.
			return effs.Where(x => x._EFF_ID == idEff).SingleOrDefault()?._EFF_NAME;
		}

		public void RenameEffectivityType(int idEff, string stNewName)
		{
			string oldName = null;
			// The old name is read before the rename, so the packet records the name as it stood
			// before the call; the lookup is skipped when auditing is off.
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				oldName = GetEffectivityTypeName(idEff);
			}

			// The rename runs whether or not auditing is enabled; only the name lookups and the
			// packet depend on the tag.
			DbLoodsmanSession.RenameEffectivityType(db, idEff, stNewName);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				Auditor.ConfigEffectivity(new TypeEffectivityModifyPacket(db.DatabaseName, db.UserCredential.Username)
				{
					Name = oldName,
					NewName = stNewName
				});
			}
		}

		public void DelEffectivityType(int idEff)
		{
			string name = null;
			// The name is captured before the delete runs, so the packet carries the name as it
			// stood before the call.
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				name = GetEffectivityTypeName(idEff);
			}

			DbLoodsmanSession.DeleteEffectivityType(db, idEff);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				Auditor.ConfigEffectivity(new TypeEffectivityDeletePacket(db.DatabaseName, db.UserCredential.Username)
				{
					Name = name
				});
			}
		}

		
		public void SetCanRefEndProductEff(int idEff, bool canSetRefEndProduct)  // BN_SetCanRefEndProductEff
		{
			// Unlike rename and delete, this call looks up the type name after the update, which
			// is fine because the flag change does not alter the name.
			DbLoodsmanSession.SetCanRefEndProductEff(db, idEff, canSetRefEndProduct);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				// A true flag is audited as Add and a false flag as Remove; for example,
				// canSetRefEndProduct = false yields a Remove packet.
				Auditor.ConfigEffectivity(new EffectivityEndProductReferencePacket(db.DatabaseName, db.UserCredential.Username)
				{
					Access = canSetRefEndProduct ? AddRemoveModifyAccessType.Add : AddRemoveModifyAccessType.Remove,
					EffTypeName = GetEffectivityTypeName(idEff)
				});
			}
		}

		public int AddEffTypeAttribute(string effTypeName, string attrName)  // BN_AddEffTypeAttribute
		{
			// The attribute is identified by the effectivity type name, not an id, so the packet
			// can reuse the caller's strings without a lookup.
			var result = DbLoodsmanSession.AddEffTypeAttribute(db, effTypeName, attrName);
	        // As with NewEffectivityType, only a positive result produces an audit entry.
	        if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag) && result > 0)
	        {
	            Auditor.ConfigEffectivity(new EffTypeAttributePacket(db.DatabaseName, db.UserCredential.Username)
	            {
	                Access = AddRemoveModifyAccessType.Add,
	                EffTypeName = effTypeName,
	                AttributeName = attrName
	            });
	        }

	        return result;
		}

		public void DelEffTypeAttribute(string effTypeName, string attrName)  // BN_DeleteEffTypeAttribute
		{
			// Removal always produces a Remove packet when the tag is on; the delete call returns
			// no value that would gate it.
			DbLoodsmanSession.DelEffTypeAttribute(db, effTypeName, attrName);
		    if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
		    {
		        Auditor.ConfigEffectivity(new EffTypeAttributePacket(db.DatabaseName, db.UserCredential.Username)
		        {
		            Access = AddRemoveModifyAccessType.Remove,
		            EffTypeName = effTypeName,
		            AttributeName = attrName
		        });
		    }
		}

		// StructureState

		public TableResult GetStructureStates(int idStructure)  // BN_GetStateOfStructure
		{
			// The columns _ID, _NAME and _IS_DEFAULT give callers the expected layout; idStructure
			// is not used to fill any rows.
			var result = new DataTableBuilder(builder => builder.Integer("_ID").String("_NAME").Short("_IS_DEFAULT"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public int AddStructureState(int idStructure, int idState)  // BN_AddStructureState
		{
			return (int)Error.ThrowMethodNotSupported("AddStructureState");
		}

		public void SetDefaultStructureState(int idStructure, int idState)  // BN_SetDefaultState
		{
			Error.ThrowMethodNotSupported("SetDefaultStructureState");
		}
		
	    public void DelStructureState(int idStructure, int idState)
		{
			Error.ThrowMethodNotSupported("DelStructureState");
		}

		public TableResult GetStructureStateACL(int idStructure, int idState)  // BN_GetStateTypeAccess
		{
			// Same pattern as the other structure getters: a column layout of _ID, _NAME, _ACCESS
			// and _IS_ADMIN is built and serialized with no rows added here.
			var result = new DataTableBuilder(builder => builder.Integer("_ID").String("_NAME").Integer("_ACCESS").Short("_IS_ADMIN"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public void SetStructureStateACL(int idStructure, int idState, string usrGroup, bool isDel)  // BN_SetStateTypeAccess
		{
			Error.ThrowMethodNotSupported("SetStructureStateACL");
		}

		public TableResult GetNextStructureStates(int idStructure, int idCurrentState)  // GetNextObjectStructure
		{
			// The transition id column comes first, ahead of the target state's id and name.
			var result = new DataTableBuilder(builder => builder.Integer("_ID_TRANSITION").Integer("_ID_STATE").String("_NAME_STATE"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public TableResult GetPrevStructureStates(int idStructure, int idCurrentState)  // GetPrevObjectStructure
		{
			var result = new DataTableBuilder(builder => builder.Integer("_ID").String("_NAME"));
			return MethodResultSerializer.SerializeTable(result);
		}
		
		public int AddNextStructureState(int idStructure, int idCurrentState, int idNextState)  // BN_AddTransitStateType
		{
			return (int)Error.ThrowMethodNotSupported("AddNextStructureState");
		}

		public void DelNextStructureState(int idStructure, int idCurrentState, int idNextState)  // BN_DelTransitStateType
		{
			Error.ThrowMethodNotSupported("DelNextStructureState");
		}

		public TableResult GetStructureStateTransitRoles(int idTransition)  // BN_GetRolesTransitObjectStructure
		{
			// Roles for a transition are described by _ID_ROLE, _ROLENAME and _IS_ADMIN, with no
			// rows added here.
			var result = new DataTableBuilder(builder => builder.Integer("_ID_ROLE").String("_ROLENAME").Short("_IS_ADMIN"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public void SetRightsOnStructStateTransition(int idTransition, string roleName, int inAllow)  // BN_SetRoleOnTransitOfStructureState
		{
			Error.ThrowMethodNotSupported("SetRightsOnStructStateTransition");
		}

		// Occurrences

		public TableResult GetStructureOccurrences(int idStructure)  // BN_GetOccurenceOfStruct
		{
			var result = new DataTableBuilder(builder => builder.Integer("_ID").String("_NAME"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public void AddStructureOccurrence(int idStructure, int idLinkType)  // BN_AddStructureTypeOccur
		{
			Error.ThrowMethodNotSupported("AddStructureOccurrence");
		}

		public void DelStructureOccurrence(int idStructure, int idLinkType)  // BN_DelStructureTypeOccur
		{
			Error.ThrowMethodNotSupported("DelStructureOccurrence");
		}

		// Type

		public TableResult GetTypeStructuresOfType(int idType)
		{
			// The layout lists structure id, name, basic flag, default state id and default-state
			// access, with no rows added here.
			var result = new DataTableBuilder(builder => builder.Integer("_ID").String("_NAME").Short("_IS_BASIC").Integer("_ID_DEFAULT_STATE").Short("_ACCESS_DEF_STATE"));
			return MethodResultSerializer.SerializeTable(result);
		}

		public int AddTypeStructureToType(int idType, int idStructure)  // BN_AddTypeStructureToType
		{
			return (int)Error.ThrowMethodNotSupported("AddTypeStructureToType");
		}

		public void SetTypeStructureBasic(int idType, int idStructure)  // BN_AddRefTypeStructToType
		{
			Error.ThrowMethodNotSupported("SetTypeStructureBasic");
		}

		public void DeleteTypeStructureFromType(int idType, int idStructure)  // BN_DelRefTypeStructFromType
		{
			Error.ThrowMethodNotSupported("DeleteTypeStructureFromType");
		}

		public TableResult GetTypesEffectivityOfType(int idType)  // BN_GetEffTypeOfType
		{
			// Unlike the structure getters, this call reads the database: the inherited
			// MethodResult is passed to the session call, and its table is returned unchanged.
			return DbLoodsmanSession.GetTypesEffectivityOfType(db, idType, MethodResult);
		}

		public int AddTypeEffectivityToType(int idType, int idEffectivity)  // MD_CreateTypeEffTypeDoc
		{
			// Auditing below follows the same positive-result gate as the other create calls.
			var result = DbLoodsmanSession.AddTypeEffectivityToType(db, idType, idEffectivity);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag) && result > 0)
			{
				Auditor.ConfigEffectivity(new TypeEffectivityTypeAvailabilityPacket(db.DatabaseName, db.UserCredential.Username)
				{
					Access = AddRemoveModifyAccessType.Add,
					EffectivityName = GetEffectivityTypeName(idEffectivity),
					TypeName = _metaCache.Types[idType].Name
				});
			}

			return result;
		}

		public void UpdateTypeEffectivityForType(int idType, int idEffectivity, bool onCreateDoCopy)  // BN_SetTypeDefEffTypeOfBase
		{
			// onCreateDoCopy reaches the database but is not included in the audit packet, which
			// records only a Modify of the type and effectivity pair.
			DbLoodsmanSession.UpdateTypeEffectivityForType(db, idType, idEffectivity, onCreateDoCopy);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				Auditor.ConfigEffectivity(new TypeEffectivityTypeAvailabilityPacket(db.DatabaseName, db.UserCredential.Username)
				{
					Access = AddRemoveModifyAccessType.Modify,
					EffectivityName = GetEffectivityTypeName(idEffectivity),
					TypeName = _metaCache.Types[idType].Name
				});
			}
		}

		public void DeleteTypeEffectivityFromType(int idType, int idEffectivity)  // MD_DeleteTypeRefEffType
		{
			// The availability is removed before the names are looked up; the type name comes from
			// the cache, so it does not depend on this row.
			DbLoodsmanSession.DelTypeEffectivityFromType(db, idType, idEffectivity);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				Auditor.ConfigEffectivity(new TypeEffectivityTypeAvailabilityPacket(db.DatabaseName, db.UserCredential.Username)
				{
					Access = AddRemoveModifyAccessType.Remove,
					EffectivityName = GetEffectivityTypeName(idEffectivity),
					TypeName = _metaCache.Types[idType].Name
				});
			}
		}
		public TableResult GetEffectivityOfTypeACL(int idType, int idEffectivity)  // BN_GetEffTypeAccess
		{
			// This call passes MethodResult through to the session in the same way as
			// GetTypesEffectivityOfType.
			return DbLoodsmanSession.GetTypeEffectivityOfTypeACL(db, idType, idEffectivity, MethodResult);
		}

		public void SetAccessOnEffectivityOfType(int idType, int idEffType, string roleName, short inAllow)  // BN_SetEffTypeAccess
		{
			Error.ThrowMethodNotSupported("SetAccessOnEffectivityOfType");
		}

		public void SetTypeStateEffectivityAccess(int typeId, int stateId, int effTypeId, string roleName, short access)	// Set Access On EffTypeOfTypeState -  BN_SetEffTypeAccessByState
		{
	        // The access value is stored as given, but the audit packet reduces it to a direction.
	        DbLoodsmanSession.SetTypeStateEffectivityAccess(db, typeId,stateId,effTypeId,roleName,access);
	        if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
	        {
	            Auditor.ConfigEffectivity(new TypeStateEffectivityAccessControlPacket(db.DatabaseName, db.UserCredential.Username)
	            {
	                Access = access == 1 ? AddRemoveModifyAccessType.Add : AddRemoveModifyAccessType.Remove,
	                AccessLevel = AccessLevelType.ReadWrite,
	                TypeName = _metaCache.Types[typeId].Name,
	                StateName = _metaCache.States[stateId].Name,
	                EffectivityType = GetEffectivityTypeName(effTypeId),
	                RoleName = roleName
	            });
	        }
        }

		public void SetAttributeForLinkDeterminationDoc(int idTypeRel, int idDoc, int idAttr)    // MD_SetAttrForLinkDeterminationDoc
		{
			// The session call takes idDoc before idTypeRel, the reverse of this method's
			// parameter order; this call and the one below write no audit entry.
			DbLoodsmanSession.SetAttrForLinkDeterminationDoc(db, idDoc, idTypeRel, idAttr);
        }

		public void DelAttributeForLinkDeterminationDoc(int idTypeRel, int idDoc)		// MD_DeleteLinkDeterminationDocAttr
		{
			DbLoodsmanSession.DeleteLinkDeterminationDocAttr(db, idDoc, idTypeRel);
        }

		public void SetTypeEffectivityCopyOptions(int typeId, int effectivityId, bool copyOnCreateVersion, bool copyOnCreateCopy)  // MD_SetCreateOnCopyingOfEffByType
		{
			// Both copy flags reach the database, but the audit packet does not carry them.
			DbLoodsmanSession.SetTypeEffectivityCopyOptions(db, typeId, effectivityId, copyOnCreateVersion, copyOnCreateCopy);
			if (Auditor.IsTagEnabled(Auditor.EffectivityMetadataTag))
			{
				// This is audited as a Modify availability packet, the same shape
				// UpdateTypeEffectivityForType sends, so the two changes look alike in the audit
				// trail.
				Auditor.ConfigEffectivity(new TypeEffectivityTypeAvailabilityPacket(db.DatabaseName, db.UserCredential.Username)
				{
					Access = AddRemoveModifyAccessType.Modify,
					EffectivityName = GetEffectivityTypeName(effectivityId),
					TypeName = _metaCache.Types[typeId].Name
				});
			}
		}
	}
}
