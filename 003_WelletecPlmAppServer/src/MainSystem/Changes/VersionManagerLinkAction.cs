/*
 * Describes one planned change to a single link of a version: which link and its direction, the
 * related type and state, the quantity range and unit, access and lock details, the old and new
 * parent and child ids, the chosen action with its option, and any error or non-blocking message.
 * The class holds data only and has no logic of its own.
 */
using System.ComponentModel;

namespace Welletec.Plm.AppServer.MainSystem.Changes;

class VersionManagerLinkAction
{
    public int Index { get; set; }

    public int LinkTypeId { get; set; }

    public int LinkId { get; set; }

    public LinkDirections LinkDirection { get; set; }

    public int LinkedVersionId { get; set; }

    public int RelatedTypeId { get; set; }

    public int RelatedStateId { get; set; }

    public double MinQuantity { get; set; }

    public double MaxQuantity { get; set; }

    public string MeasureId { get; set; }

    public string IdUnit { get; set; }

    public int AccessLevel { get; set; }

    public bool IsLocked { get; set; } //true - возник конфликт блокировки при предварительном редактировании или применении изменений

    public int LockedUserId { get; set; }

    public string LockedUserName { get; set; }

    public string LockedUserFullName { get; set; }

    public bool IsSynchMain { get; set; }

    public bool IsBoLink { get; set; }

    public int ParentId { get; set; }

    public int ChildId { get; set; }

    public int NewParentId { get; set; }

    public int NewChildId { get; set; }

    /// <summary>
    /// Nullable, unlike LinkId, so having no new link id stays distinct from an id of zero.
    /// </summary>
    public int? NewLinkId { get; set; }

    public Actions Action { get; set; }

    public short Option { get; set; }

    public bool CopyWithAttributes { get; set; }

    public int ErrCode { get; set; }

    public string ErrMessage { get; set; }

    public string NonBlockingMessage { get; set; }

    public int LinkedChange { get; set; }

    /// <summary>
    /// Each value is pinned explicitly, so the number stored for an action stays fixed; the
    /// Description texts are the display labels.
    /// </summary>
    public enum Actions
    {
        [Description("Связь сохраняется")]
        Cancel = 0,
        [Description("Замена версии")]
        MoveLink = 1,
        [Description("Копирование")]
        CopyLink = 2,
        [Description("Удаление")]
        DeleteLink = 3,
    }

    public enum LinkDirections
    {
        Down = 0,
        Up = 1
    }
}
