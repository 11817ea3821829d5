/*
 * Maps gateway rows to SortRule domain objects and checks every write before making it. Each Can*
 * method pairs an HTTP status code with a Result, so a caller can report why an operation is
 * refused. The matching write method runs the same check again, discards the code and throws
 * InvalidOperationException on failure. The gateway is the shared state: each mapped rule is
 * wrapped in a SortRuleProxy together with it. The three Update* methods sync stored child rows
 * with the rule's in-memory list: they delete rows whose name is absent, then add or update each
 * listed item.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class SortRuleRepository
{
    private readonly IDisplayOptionsGateway _displayOptionsGateway;

    public SortRuleRepository(IDisplayOptionsGateway displayOptionsGateway)
    {
        _displayOptionsGateway = displayOptionsGateway;
    }

    public IReadOnlyList<SortRule> GetSortRules(SortTypeIndexes? sortTypeIndex = null)
    {
        var sortRules = _displayOptionsGateway.GetSortRules(sortTypeIndex);
        return sortRules.Select(Map).ToList();
    }

    /// <summary>
    /// Fetches every sort rule and scans for the id, so each call reads the whole set; an unknown
    /// id yields a failure whose message names the id.
    /// </summary>
    public Result<SortRule> GetById(int id)
    {
        var sortRules = _displayOptionsGateway.GetSortRules();
        var sortRuleDao = sortRules.FirstOrDefault(r => r.Id == id);
        if (sortRuleDao == null)
        {
            return Result.Failure<SortRule>($"Рабочее правило с идентификатором {id} не существует");
        }
        return Result.Success(Map(sortRuleDao));
    }

    /// <summary>
    /// A null key throws ArgumentNullException. A key the gateway cannot resolve yields a failure
    /// that lists all four key parts; this includes a non-global key that would resolve only to the
    /// global rule.
    /// </summary>
    public Result<SortRule> GetByKey(SortRuleUniqueId sortRuleUniqueId)
    {
        ArgumentNullException.ThrowIfNull(sortRuleUniqueId);

        var sortRuleDao = _displayOptionsGateway.GetSortRuleByKey(sortRuleUniqueId);
        if (sortRuleDao == null)
        {
            return Result.Failure<SortRule>($"Рабочее правило с именем профиля \"{sortRuleUniqueId.ProfileName}\", " +
                $"именем типа \"{sortRuleUniqueId.TypeName}\", именем типа связи \"{sortRuleUniqueId.LinkTypeName}\" " +
                $"и индексом поддерживаемого типа сортировки {(int)sortRuleUniqueId.SortTypeIndex} не существует");
        }

        return Result.Success(Map(sortRuleDao));
    }

    /// <summary>
    /// Returns 409 Conflict when a rule with this key already exists, 404 Not Found when a copy
    /// source id is given but no rule has it, and 200 OK otherwise. Example: an existing key with
    /// an unknown copy id 7 gives 409, because the key check runs first.
    /// </summary>
    public (int statusCode, Result) CanCreate(SortRuleUniqueId sortRuleUniqueId, int? copyFromSortRuleId = null)
    {
        ArgumentNullException.ThrowIfNull(sortRuleUniqueId);

        var getSortRuleResult = _displayOptionsGateway.GetSortRuleByKey(sortRuleUniqueId);
        if (getSortRuleResult != null)
        {
            return (StatusCodes.Status409Conflict, Result.Failure($"Рабочее правило с именем профиля \"{sortRuleUniqueId.ProfileName}\", " +
                $"именем типа \"{sortRuleUniqueId.TypeName}\", именем типа связи \"{sortRuleUniqueId.LinkTypeName}\" " +
                $"и индексом поддерживаемого типа сортировки {(int)sortRuleUniqueId.SortTypeIndex} уже существует"));
        }

        if (copyFromSortRuleId is not null)
        {
            var getCopySortRuleResult = GetById(copyFromSortRuleId.Value);
            if (getCopySortRuleResult.IsFailure)
            {
                return (StatusCodes.Status404NotFound, Result.Failure(getCopySortRuleResult.Error));
            }
        }

        return (StatusCodes.Status200OK, Result.Success());
    }

    /// <summary>
    /// Reruns CanCreate and throws if it refuses. After creating, reloads the rule by its new id,
    /// and Value throws if that reload fails.
    /// </summary>
    public SortRule Create(SortRuleUniqueId sortRuleUniqueId, int? copyFromSortRuleId = null)
    {
        ArgumentNullException.ThrowIfNull(sortRuleUniqueId);

        var (_, result) = CanCreate(sortRuleUniqueId, copyFromSortRuleId);
        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        var sortRuleId = _displayOptionsGateway.CreateSortRule(sortRuleUniqueId, copyFromSortRuleId);
        return GetById(sortRuleId).Value;
    }

    /// <summary>
    /// Returns 404 when the key resolves to no rule and 409 when the found rule is global, which
    /// this method never lets through; otherwise 200.
    /// </summary>
    public (int statusCode, Result) CanDelete(SortRuleUniqueId sortRuleUniqueId)
    {
        ArgumentNullException.ThrowIfNull(sortRuleUniqueId);

        var getSortRuleResult = GetByKey(sortRuleUniqueId);
        if (getSortRuleResult.IsFailure)
        {
            return (StatusCodes.Status404NotFound, Result.Failure(getSortRuleResult.Error));
        }

        var sortRule = getSortRuleResult.Value;
        if (sortRule.IsGlobal)
        {
            return (StatusCodes.Status409Conflict, Result.Failure($"Нельзя удалить общее рабочее правило"));
        }

        return (StatusCodes.Status200OK, Result.Success());
    }

    public void Delete(SortRuleUniqueId sortRuleUniqueId)
    {
        ArgumentNullException.ThrowIfNull(sortRuleUniqueId);

        var (_, result) = CanDelete(sortRuleUniqueId);
        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        _displayOptionsGateway.DeleteSortRule(sortRuleUniqueId);
    }

    /// <summary>
    /// Shared by the three CanUpdate* methods: 404 if no stored rule has the given rule's id, then
    /// 409 if checkSupport fails, else 200. The predicate runs on the passed-in object, not on the
    /// stored rule.
    /// </summary>
    private (int statusCode, Result) CanUpdateSortRule(SortRule sortRule, Func<SortRule, Result> checkSupport)
    {
        ArgumentNullException.ThrowIfNull(sortRule);

        var getSortRuleResult = GetById(sortRule.Id);
        if (getSortRuleResult.IsFailure)
        {
            return (StatusCodes.Status404NotFound, Result.Failure(getSortRuleResult.Error));
        }

        var checkSupportResult = checkSupport(sortRule);
        if (checkSupportResult.IsFailure)
        {
            return (StatusCodes.Status409Conflict, Result.Failure(checkSupportResult.Error));
        }

        return (StatusCodes.Status200OK, Result.Success());
    }

    public (int statusCode, Result) CanUpdateTypeSorts(SortRule sortRule)
    {
        return CanUpdateSortRule(
            sortRule,
            (r) => r.HasTypeSort()
        );
    }

    public (int statusCode, Result) CanUpdateTableAttributes(SortRule sortRule)
    {
        return CanUpdateSortRule(
            sortRule,
            (r) => r.HasTableAttributes()
        );
    }

    public (int statusCode, Result) CanUpdateTreeAttributes(SortRule sortRule)
    {
        return CanUpdateSortRule(
            sortRule,
            (r) => r.HasTreeAttributes()
        );
    }

    /// <summary>
    /// Replaces the stored type sorts with the rule's TypeSorts list once CanUpdateTypeSorts
    /// passes. A failed check throws InvalidOperationException before anything is written.
    /// </summary>
    public void UpdateTypeSorts(SortRule sortRule)
    {
        ArgumentNullException.ThrowIfNull(sortRule);

        var (_, result) = CanUpdateTypeSorts(sortRule);
        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        // sortRuleDao refers to the same SortRule object that was passed in.
        var sortRuleDao = sortRule;
        var typeSortDaos = _displayOptionsGateway.GetTypeSorts(sortRuleDao.Id);
        // Stored rows whose TypeName matches no in-memory item, compared with ordinal
        // case-sensitive ==, are removed. Example: stored A and B with list B and C deletes A,
        // then sends B and C each with its Order.
        var typeSortsToDelete = typeSortDaos.Where(currentTypeSort => !sortRuleDao.TypeSorts.Any(typeSort => typeSort.TypeName == currentTypeSort.TypeName)).ToList();
        foreach (var currentTypeSort in typeSortsToDelete)
        {
            _displayOptionsGateway.DeleteTypeSort(sortRuleDao.Id, currentTypeSort.TypeName);
        }

        var typeSortDtos = sortRuleDao.TypeSorts;
        foreach (var typeSortDto in typeSortDtos)
        {
            _displayOptionsGateway.AddOrUpdateTypeSort(sortRuleDao.Id, typeSortDto.TypeName, typeSortDto.Order);
        }
    }

    public void UpdateTableAttributes(SortRule sortRule)
    {
        ArgumentNullException.ThrowIfNull(sortRule);

        var (_, result) = CanUpdateTableAttributes(sortRule);
        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        var sortRuleDao = sortRule;
        var tableAttributeDaos = _displayOptionsGateway.GetTableAttributes(sortRuleDao.Id);
        // Same sync as UpdateTypeSorts, keyed on AttributeName; deletions run before the
        // add-or-update pass.
        var tableAttributesToDelete = tableAttributeDaos.Where(currentTableAttribute =>
                !sortRuleDao.TableAttributes.Any(tableAttribute => tableAttribute.AttributeName == currentTableAttribute.AttributeName))
            .ToList();
        foreach (var currentTableAttribute in tableAttributesToDelete)
        {
            _displayOptionsGateway.DeleteTableAttribute(sortRuleDao.Id, currentTableAttribute.AttributeName);
        }

        var tableAttributeDtos = sortRuleDao.TableAttributes;
        foreach (var tableAttributeDto in tableAttributeDtos)
        {
            // SortOrder is forwarded as is, so a null value reaches the gateway as null.
            _displayOptionsGateway.AddOrUpdateTableAttribute(sortRuleDao.Id, tableAttributeDto.AttributeName, tableAttributeDto.Order, tableAttributeDto.SortOrder);
        }
    }

    public void UpdateTreeAttributes(SortRule sortRule)
    {
        ArgumentNullException.ThrowIfNull(sortRule);

        var (_, result) = CanUpdateTreeAttributes(sortRule);
        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        var sortRuleDao = sortRule;
        var treeAttributeDaos = _displayOptionsGateway.GetTreeAttributes(sortRuleDao.Id);
        // Tree attributes follow the same delete-then-add-or-update sync, matching on
        // AttributeName.
        var treeAttributesToDelete = treeAttributeDaos.Where(currentTreeAttribute =>
            !sortRuleDao.TreeAttributes.Any(treeAttribute => treeAttribute.AttributeName == currentTreeAttribute.AttributeName)).ToList();
        foreach (var currentTreeAttribute in treeAttributesToDelete)
        {
            _displayOptionsGateway.DeleteTreeAttribute(sortRuleDao.Id, currentTreeAttribute.AttributeName);
        }

        var treeAttributeDtos = sortRuleDao.TreeAttributes;
        foreach (var treeAttributeDto in treeAttributeDtos)
        {
            _displayOptionsGateway.AddOrUpdateTreeAttribute(sortRuleDao.Id, treeAttributeDto.AttributeName, treeAttributeDto.Order);
        }
    }

    /// <summary>
    /// Creates a SortRule through EntityReflectionHelper, then sets its id and each field. Field
    /// names are given as SortRuleDao property names via nameof.
    /// </summary>
    private SortRule Map(SortRuleDao dao)
    {
        var domainModel = EntityReflectionHelper.CreateIntEntity<SortRule>();
        EntityReflectionHelper.SetIntId(domainModel, dao.Id);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.ProfileId), dao.ProfileId);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.ProfileName), dao.ProfileName);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.TypeId), dao.TypeId);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.TypeName), dao.TypeName);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.LinkTypeId), dao.LinkTypeId);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.LinkTypeName), dao.LinkTypeName);
        // The cast to SortTypes does no range check, so a value with no named member passes
        // through unchanged.
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(domainModel, nameof(SortRuleDao.SortType), (SortTypes)dao.SortType);
        // The returned object is a SortRuleProxy holding the gateway, not the bare reflected
        // instance.
        return new SortRuleProxy(domainModel, _displayOptionsGateway);
    }
}
