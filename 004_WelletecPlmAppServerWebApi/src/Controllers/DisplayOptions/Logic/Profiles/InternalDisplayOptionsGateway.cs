/*
 * Implements IDisplayOptionsGateway by forwarding calls to the injected IDisplayOptionsContract,
 * which is its only state. Write methods pass their arguments straight through. Read methods turn
 * the contract's result into typed DAO rows with ReadToEnumerable and copy them into a list.
 * Profiles and meta files are addressed by name or id, sort rules by the four parts of
 * SortRuleUniqueId, and type sorts, tree attributes and table attributes by sort rule id.
 * CreateSortRule issues the add, then reads the rule back by key to learn its id.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public sealed class InternalDisplayOptionsGateway : IDisplayOptionsGateway
{
    private readonly IDisplayOptionsContract _displayOptionsSystem;

    public InternalDisplayOptionsGateway(IDisplayOptionsContract displayOptionsSystem)
    {
        // A null contract fails here, not on the first forwarded call.
        _displayOptionsSystem = displayOptionsSystem ?? throw new ArgumentNullException(nameof(displayOptionsSystem));
    }

    public IReadOnlyList<UserProfileDao> GetUserProfiles()
    {
        // ToList builds the rows once, so callers get a list they can enumerate repeatedly.
        return _displayOptionsSystem.GetProfiles().ReadToEnumerable<UserProfileDao>().ToList();
    }

    public int RegisterUserProfile(string name)
    {
        return (int)_displayOptionsSystem.NewProfile(name);
    }

    public int RegisterUserProfileCopy(string name, string copyName)
    {
        return _displayOptionsSystem.CopyProfile(name, copyName);
    }

    public void UpdateUserProfile(string name, string newName)
    {
        _displayOptionsSystem.UpdateProfile(name, newName);
    }

    public void DeleteUserProfile(string name)
    {
        _displayOptionsSystem.DelProfile(name);
    }

    public IReadOnlyList<UserProfileMetaFileDao> GetUserProfileMetaFiles(int id)
    {
        return _displayOptionsSystem.GetProfileMetaFiles(id).ReadToEnumerable<UserProfileMetaFileDao>().ToList();
    }

    public int AddMetaFileToUserProfile(int userProfileId, string key, string name, byte[] content)
    {
        // The single name argument fills both name parameters of the contract call;
        // UpdateUserProfileMetaFile below does the same.
        return _displayOptionsSystem.AddProfileMetaFile(userProfileId, key, name, name, content);
    }

    public void UpdateUserProfileMetaFile(int id, string name, byte[] content)
    {
        _displayOptionsSystem.UpdateProfileMetaFile(id, name, name, content);
    }

    public void DeleteUserProfileMetaFile(int id)
    {
        _displayOptionsSystem.DeleteProfileMetaFile(id);
    }

    public byte[] GetUserProfileMetaFileContent(int id)
    {
        return _displayOptionsSystem.GetProfileMetaFileContent(id);
    }

    /// <summary>
    /// Only the first row of the contract's result is used, and an empty result gives null.
    /// </summary>
    public SortRuleDao? GetSortRuleByKey(SortRuleUniqueId sortRuleUniqueId)
    {
        var userProfileMetaFiles = _displayOptionsSystem.GetSortCase(sortRuleUniqueId.ProfileName, sortRuleUniqueId.TypeName, sortRuleUniqueId.LinkTypeName, (int)sortRuleUniqueId.SortTypeIndex);
        var sortRuleDao = userProfileMetaFiles.ReadToEnumerable<SortRuleDao>().FirstOrDefault();
        // A non-global key must not resolve to the global rule. If the contract returns a row
        // whose ids SortRule.IsGlobalSortRule classes as global, the lookup reports no rule. A
        // global key keeps that row.
        if (!sortRuleUniqueId.IsGlobal && sortRuleDao != null && SortRule.IsGlobalSortRule(sortRuleDao.ProfileId, sortRuleDao.TypeId, sortRuleDao.LinkTypeId))
        {
            return null;
        }

        return sortRuleDao;
    }

    public IReadOnlyList<SortRuleDao> GetSortRules(SortTypeIndexes? sortTypeIndex = null)
    {
        // A null index asks for every sort case; otherwise the enum value is passed as its int to
        // filter by index.
        var sortRuleDaos = (sortTypeIndex == null ? _displayOptionsSystem.GetAllSortCase() : _displayOptionsSystem.GetIndexSortCase((int)sortTypeIndex.Value));
        return sortRuleDaos.ReadToEnumerable<SortRuleDao>().ToList();
    }

    public int CreateSortRule(SortRuleUniqueId sortRuleUniqueId, int? copyFromSortRuleId)
    {
        // A null copy source is sent as 0 through GetValueOrDefault.
        _displayOptionsSystem.AddSortCase(sortRuleUniqueId.ProfileName,
            sortRuleUniqueId.TypeName,
            sortRuleUniqueId.LinkTypeName,
            (int)sortRuleUniqueId.SortTypeIndex,
            copyFromSortRuleId.GetValueOrDefault());
        // The new id comes from reading the rule back by the same key, so this relies on that
        // lookup finding a row; a null result makes the Id access throw NullReferenceException.
        return GetSortRuleByKey(sortRuleUniqueId).Id;
    }

    public void DeleteSortRule(SortRuleUniqueId sortRuleUniqueId)
    {
        _displayOptionsSystem.DelSortCase(sortRuleUniqueId.ProfileName, sortRuleUniqueId.TypeName, sortRuleUniqueId.LinkTypeName, (int)sortRuleUniqueId.SortTypeIndex);
    }

    public IReadOnlyList<TypeSortItemDao> GetTypeSorts(int sortRuleId)
    {
        var typeSortDaos = _displayOptionsSystem.GetSortTypes(sortRuleId);
        return typeSortDaos.ReadToEnumerable<TypeSortItemDao>().ToList();
    }

    public void AddOrUpdateTypeSort(int sortRuleId, string typeName, int order)
    {
        _displayOptionsSystem.AddTypeSort(sortRuleId, typeName, order);
    }

    public void DeleteTypeSort(int sortRuleId, string typeTypeName)
    {
        _displayOptionsSystem.DelTypeSort(sortRuleId, typeTypeName);
    }

    public IReadOnlyList<TreeAttributeItemDao> GetTreeAttributes(int sortRuleId)
    {
        var treeAttributeDaos = _displayOptionsSystem.GetSortTree(sortRuleId);
        return treeAttributeDaos.ReadToEnumerable<TreeAttributeItemDao>().ToList();
    }

    public void AddOrUpdateTreeAttribute(int sortRuleId, string attributeName, int order)
    {
        _displayOptionsSystem.AddAttrSortTree(sortRuleId, attributeName, order);
    }

    public void DeleteTreeAttribute(int sortRuleId, string attributeName)
    {
        _displayOptionsSystem.DelAttrSortTree(sortRuleId, attributeName);
    }

    public IReadOnlyList<TableAttributeItemDao> GetTableAttributes(int sortRuleId)
    {
        var tableAttributeDaos = _displayOptionsSystem.GetSortTable(sortRuleId);
        return tableAttributeDaos.ReadToEnumerable<TableAttributeItemDao>().ToList();
    }

    public void AddOrUpdateTableAttribute(int sortRuleId, string attributeName, int order, int? sortOrder)
    {
        _displayOptionsSystem.AddAttrSortTable(sortRuleId, attributeName, order, sortOrder);
    }

    public void DeleteTableAttribute(int sortRuleId, string attributeName)
    {
        _displayOptionsSystem.DelAttrSortTable(sortRuleId, attributeName);
    }
}
