/*
 * Holds one sort rule, scoped to a profile, type or link type, with its supported sort kinds as
 * flags and three item lists. Each value sits in a private field behind a virtual property, so a
 * derived proxy can override the reads and supply the lists later. Replacing a list copies the
 * input, and every list read returns a fresh copy, so callers never share the stored list.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

/// <summary>
/// Рабочее правило сортировки: для профиля, типа и типа связи (общее, если не задано ни одно из них)
/// </summary>
public class SortRule : Entity<int>
{
    private int? _profileId;
    public virtual int? ProfileId => _profileId;

    private string? _profileName;
    public virtual string? ProfileName => _profileName;

    private int? _typeId;
    public virtual int? TypeId => _typeId;

    private string? _typeName;
    public virtual string? TypeName => _typeName;

    private int? _linkTypeId;
    public virtual int? LinkTypeId => _linkTypeId;

    private string? _linkTypeName;
    public virtual string? LinkTypeName => _linkTypeName;

    // Поддерживаемые типы сортировки
    private SortTypes _sortType;
    /// <summary>
    /// Flags combine: HasFlag below succeeds when the bit of the asked kind is set, whatever other
    /// bits are set too.
    /// </summary>
    public virtual SortTypes SortType => _sortType;

    private List<TypeSortItem> _typeSorts = [];
    /// <summary>
    /// ToList makes a new list on every read, so changing the returned value never alters the rule;
    /// use ReplaceTypeSorts instead.
    /// </summary>
    public virtual IReadOnlyList<TypeSortItem> TypeSorts => _typeSorts.ToList();

    private List<TableAttributeItem> _tableAttributes = [];
    public virtual IReadOnlyList<TableAttributeItem> TableAttributes => _tableAttributes.ToList();

    private List<TreeAttributeItem> _treeAttributes = [];
    public virtual IReadOnlyList<TreeAttributeItem> TreeAttributes => _treeAttributes.ToList();

    /// <summary>
    /// Protected and parameterless: instances come from derived types, and a fresh rule has null
    /// scope and three empty lists.
    /// </summary>
    protected SortRule() { }

    public virtual bool IsGlobal => IsGlobalSortRule(ProfileId, TypeId, LinkTypeId);

    // Общее правило не привязано ни к профилю, ни к типу, ни к типу связи
    public static bool IsGlobalSortRule(int? profileId, int? typeId, int? linkTypeId) =>
        profileId == null && typeId == null && linkTypeId == null;

    public virtual Result HasTypeSort() => HasSortType(SortTypes.TypeSort, "сортировку типов");

    public virtual Result HasTableAttributes() => HasSortType(SortTypes.TableAttributes, "сортировку атрибутов таблицы");

    public virtual Result HasTreeAttributes() => HasSortType(SortTypes.TreeAttributes, "сортировку атрибутов дерева");

    /// <summary>
    /// Example: with SortType holding only the TypeSort and TreeAttributes flags, HasTypeSort and
    /// HasTreeAttributes succeed, and HasTableAttributes fails with a message naming this rule's
    /// Id.
    /// </summary>
    private Result HasSortType(SortTypes sortType, string sortTypeCaption) =>
        SortType.HasFlag(sortType)
            ? Result.Success()
            : Result.Failure($"Рабочее правило с идентификатором {Id} не поддерживает {sortTypeCaption}");

    public virtual void ReplaceTypeSorts(IEnumerable<TypeSortItem> typeSorts)
    {
        ArgumentNullException.ThrowIfNull(typeSorts);
        // ToList runs a lazy sequence once, here, and keeps a private copy, so later changes to
        // the source do not reach the rule.
        _typeSorts = typeSorts.ToList();
    }

    public virtual void ReplaceTableAttributes(IEnumerable<TableAttributeItem> tableAttributes)
    {
        ArgumentNullException.ThrowIfNull(tableAttributes);
        _tableAttributes = tableAttributes.ToList();
    }

    public virtual void ReplaceTreeAttributes(IEnumerable<TreeAttributeItem> treeAttributes)
    {
        ArgumentNullException.ThrowIfNull(treeAttributes);
        _treeAttributes = treeAttributes.ToList();
    }

    public SortRuleShortDto ConvertToShortDto()
    {
        return new SortRuleShortDto
        {
            Id = Id,
            ProfileId = ProfileId,
            ProfileName = ProfileName,
            TypeId = TypeId,
            TypeName = TypeName,
            LinkTypeId = LinkTypeId,
            LinkTypeName = LinkTypeName,
            SortType = SortType
        };
    }

    /// <summary>
    /// Reads go through the virtual properties, so on a proxy this loads all three lists;
    /// ConvertToShortDto reads no list and loads nothing.
    /// </summary>
    public SortRuleDto ConvertToDto()
    {
        return new SortRuleDto
        {
            Id = Id,
            ProfileId = ProfileId,
            ProfileName = ProfileName,
            TypeId = TypeId,
            TypeName = TypeName,
            LinkTypeId = LinkTypeId,
            LinkTypeName = LinkTypeName,
            SortType = SortType,
            TypeSorts = TypeSorts.Select(ts => ts.ConvertToDto()).ToList(),
            TableAttributes = TableAttributes.Select(ta => ta.ConvertToDto()).ToList(),
            TreeAttributes = TreeAttributes.Select(ta => ta.ConvertToDto()).ToList()
        };
    }
}
