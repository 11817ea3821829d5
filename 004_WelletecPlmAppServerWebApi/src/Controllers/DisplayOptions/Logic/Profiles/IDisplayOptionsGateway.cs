/*
 * Declares storage for display options: named user profiles with their meta files, and sort rules
 * with type, tree-attribute and table-attribute entries. Profiles are created, renamed and deleted
 * by name, but meta files use int ids. Sort rules are addressed by SortRuleUniqueId, and their
 * entries by an int sortRuleId.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles
{
	public interface IDisplayOptionsGateway
	{
		IReadOnlyList<UserProfileDao> GetUserProfiles();

		int RegisterUserProfile(string name);

		int RegisterUserProfileCopy(string name, string copyName);

		void UpdateUserProfile(string name, string newName);

		void DeleteUserProfile(string name);

		IReadOnlyList<UserProfileMetaFileDao> GetUserProfileMetaFiles(int id);

		int AddMetaFileToUserProfile(int userProfileId, string key, string name, byte[] content);

		void UpdateUserProfileMetaFile(int id, string name, byte[] content);

		void DeleteUserProfileMetaFile(int id);
		
		byte[] GetUserProfileMetaFileContent(int id);

		SortRuleDao GetSortRuleByKey(SortRuleUniqueId sortRuleUniqueId);

		/// <summary>
		/// sortTypeIndex defaults to null, so callers may omit it.
		/// </summary>
		IReadOnlyList<SortRuleDao> GetSortRules(SortTypeIndexes? sortTypeIndex = null);
		
		/// <summary>
		/// copyFromSortRuleId is nullable, so a rule can be created with no source rule to copy.
		/// </summary>
		int CreateSortRule(SortRuleUniqueId sortRuleUniqueId, int? copyFromSortRuleId);

		void DeleteSortRule(SortRuleUniqueId sortRuleUniqueId);
		
		IReadOnlyList<TypeSortItemDao> GetTypeSorts(int sortRuleId);

		void AddOrUpdateTypeSort(int sortRuleId, string typeName, int order);

		void DeleteTypeSort(int sortRuleId, string typeTypeName);
		
		IReadOnlyList<TreeAttributeItemDao> GetTreeAttributes(int sortRuleId);
		
		void AddOrUpdateTreeAttribute(int sortRuleId, string attributeName, int order);

		void DeleteTreeAttribute(int sortRuleId, string attributeName);
		
		IReadOnlyList<TableAttributeItemDao> GetTableAttributes(int sortRuleId);
		
		/// <summary>
		/// sortOrder is nullable while order is not, so a table attribute can be stored without a
		/// sort order.
		/// </summary>
		void AddOrUpdateTableAttribute(int sortRuleId, string attributeName, int order, int? sortOrder);

		void DeleteTableAttribute(int sortRuleId, string attributeName);
	}
}
