/*
 * Wraps a loaded SortRule and puts off reading its three item lists until each is first requested.
 * Scalar members forward to the wrapped rule. On its first call, each list getter asks the
 * display-options gateway for the rows of this rule's Id, turns them into items, stores them in
 * the wrapped rule and returns the wrapped rule's copy. A per-list flag keeps later reads from
 * calling the gateway again, and an explicit replacement sets the same flag, so loaded rows never
 * overwrite it.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

/// <summary>
/// Рабочее правило сортировки, списки сортировок которого читаются через шлюз при первом обращении
/// </summary>
public sealed class SortRuleProxy : SortRule, IEntityProxy<SortRule, int>
{
    private readonly SortRule _subject;
    private readonly IDisplayOptionsGateway _displayOptionsGateway;

    /// <summary>
    /// One flag per list; each turns true only after a load or a replacement and never goes back to
    /// false.
    /// </summary>
    private bool _typeSortsIsInitialized = false;
    private bool _tableAttributesIsInitialized = false;
    private bool _treeAttributesIsInitialized = false;

    /// <summary>
    /// Reading lists through Subject skips the gateway load, so they hold whatever the wrapped rule
    /// already had.
    /// </summary>
    public SortRule Subject
    {
        get => _subject;
    }

    public SortRuleProxy(SortRule subject, IDisplayOptionsGateway displayOptionsGateway)
    {
        _subject = subject ?? throw new ArgumentNullException(nameof(subject));
        _displayOptionsGateway = displayOptionsGateway ?? throw new ArgumentNullException(nameof(displayOptionsGateway));
    }

    /// <summary>
    /// Every field inherited from the base class stays at its default; all reads must go to the
    /// wrapped rule.
    /// </summary>
    public override int Id => _subject.Id;
    public override int? ProfileId => _subject.ProfileId;
    public override string? ProfileName => _subject.ProfileName;
    public override int? TypeId => _subject.TypeId;
    public override string? TypeName => _subject.TypeName;
    public override int? LinkTypeId => _subject.LinkTypeId;
    public override string? LinkTypeName => _subject.LinkTypeName;
    public override SortTypes SortType => _subject.SortType;
    public override bool IsGlobal => _subject.IsGlobal;

    public override Result HasTypeSort() => _subject.HasTypeSort();
    public override Result HasTableAttributes() => _subject.HasTableAttributes();
    public override Result HasTreeAttributes() => _subject.HasTreeAttributes();

    public override IReadOnlyList<TypeSortItem> TypeSorts
    {
        get
        {
            if (!_typeSortsIsInitialized)
            {
                _subject.ReplaceTypeSorts(_displayOptionsGateway.GetTypeSorts(Id)
                    .Select(dao => new TypeSortItem(dao.TypeName, dao.Order)));
                // The flag is set only after ReplaceTypeSorts returns, so if the gateway throws,
                // the next read tries again.
                _typeSortsIsInitialized = true;
            }

            return _subject.TypeSorts;
        }
    }

    public override IReadOnlyList<TableAttributeItem> TableAttributes
    {
        get
        {
            if (!_tableAttributesIsInitialized)
            {
                // Same pattern as TypeSorts; here the SortOrder of each row also becomes part of
                // the item, which the tree list does not carry.
                _subject.ReplaceTableAttributes(_displayOptionsGateway.GetTableAttributes(Id)
                    .Select(dao => new TableAttributeItem(dao.AttributeName, dao.Order, dao.SortOrder)));
                _tableAttributesIsInitialized = true;
            }

            return _subject.TableAttributes;
        }
    }

    public override IReadOnlyList<TreeAttributeItem> TreeAttributes
    {
        get
        {
            if (!_treeAttributesIsInitialized)
            {
                _subject.ReplaceTreeAttributes(_displayOptionsGateway.GetTreeAttributes(Id)
                    .Select(dao => new TreeAttributeItem(dao.AttributeName, dao.Order)));
                _treeAttributesIsInitialized = true;
            }

            return _subject.TreeAttributes;
        }
    }

    // Замена списка отменяет его чтение из шлюза
    public override void ReplaceTypeSorts(IEnumerable<TypeSortItem> typeSorts)
    {
        _subject.ReplaceTypeSorts(typeSorts);
        _typeSortsIsInitialized = true;
    }

    public override void ReplaceTableAttributes(IEnumerable<TableAttributeItem> tableAttributes)
    {
        _subject.ReplaceTableAttributes(tableAttributes);
        _tableAttributesIsInitialized = true;
    }

    public override void ReplaceTreeAttributes(IEnumerable<TreeAttributeItem> treeAttributes)
    {
        _subject.ReplaceTreeAttributes(treeAttributes);
        _treeAttributesIsInitialized = true;
    }
}
