/*
 * Collects error and conflict rows raised while processing a model, so they can be returned
 * together as one report. Each public method builds one ReportRow, using an MObject, a Link, a
 * parent/child pair or plain type/product/version strings, adds a fixed Russian message text, and
 * appends the row to a private list. GetReport hands back that list. The Column attributes give
 * each row property a column name, and several of those columns are constant on every row.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.CommonModel;

namespace Welletec.Plm.AppServer.Integration;

internal class ModelProcessorReport
{
    /// <summary>
    /// The settable properties are filled in by the reporting methods. MessageType (1), LinkId (0),
    /// State (null) and AttrName (null) are computed constants, so they are the same on every row
    /// regardless of which method created it.
    /// </summary>
    public class ReportRow
    {
        [Column("_MESSAGETYPE")]
        public int MessageType => 1;

        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_TYPE")]
        public string? Type { get; set; }

        [Column("_PRODUCT")]
        public string? Product { get; set; }

        [Column("_VERSION")]
        public string? Version { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_LOCKED")]
        public int Locked { get; set; }

        [Column("_FILENAME")]
        public string? Filename { get; set; }

        [Column("_LOCALNAME")]
        public string? Localname { get; set; }

        [Column("_MESSAGE")]
        public string? Message { get; set; }

        [Column("_ID_LINK")]
        public int LinkId => 0;

        [Column("_STATE")]
        public string? State => null;

        [Column("_ATTRNAME")]
        public string? AttrName => null;
    }

    /// <summary>
    /// Rows build up in call order. No method here removes or clears them, so one instance collects
    /// everything reported over its lifetime.
    /// </summary>
    private List<ReportRow> _reports = new();

    /// <summary>
    /// Returns the live list itself, not a snapshot, so rows added after this call are visible
    /// through the returned reference.
    /// </summary>
    public IEnumerable<ReportRow> GetReport()
    {
        return _reports;
    }

    public void Error(MObject obj, string message)
    {
        _reports.Add(new ReportRow
        {
            VersionId = obj.GetVersionId(),
            Type = obj.Type,
            Product = obj.Product,
            Version = obj.Version,
            Message = message
        });
    }

    /// <summary>
    /// The Product column combines three values: the display name, the object's own product in
    /// parentheses, and the parent product. For example, "Bolt", "M8" and "Asm" give "Bolt (M8)
    /// связанный с Asm".
    /// </summary>
    public void BoError(MObject obj, string displayName, string parentProduct, string message)
    {
        _reports.Add(new ReportRow
        {
            VersionId = obj.GetVersionId(),
            Type = obj.Type,
            Product = $"{displayName} ({obj.Product}) связанный с {parentProduct}",
            Version = obj.Version,
            Message = message
        });
    }

    /// <summary>
    /// A null or empty displayName falls back to the bare product, or "" if that is null. Otherwise
    /// the text is "name (product)", as in BoError but without a parent. The caller's message is
    /// appended after a fixed prefix.
    /// </summary>
    public void BoAltViewError(MObject obj, string displayName, string message)
    {
        _reports.Add(new ReportRow
        {
            VersionId = obj.GetVersionId(),
            Type = obj.Type,
            Product = string.IsNullOrEmpty(displayName) ? obj.Product ?? "" : $"{displayName} ({obj.Product})",
            Version = obj.Version,
            Message = $"Не удалось установить представление у стандартного изделия. Ошибка: {message}"
        });
    }

    /// <summary>
    /// This is the only method that fills Filename and Localname.
    /// </summary>
    public void FileError(MObject obj, string filename, string localname, string message)
    {
        _reports.Add(new ReportRow
        {
            VersionId = obj.GetVersionId(),
            Type = obj.Type,
            Product = obj.Product,
            Version = obj.Version,
            Filename = filename,
            Localname = localname,
            Message = message
        });
    }

    public void LinkCreationError(Link link, string message)
    {
        AddLinkError(link, "Не удалось создать связь", message);
    }

    public void LinkUpdateError(Link link, string message)
    {
        AddLinkError(link, "Не удалось обновить связь", message);
    }

    /// <summary>
    /// The parent and child arrive as nullable values, not as MObjects. A null parentId gives
    /// VersionId 0, and a null parent leaves Type, Product and Version null. A null child makes
    /// childText null, which interpolates as empty, so the bracketed child part disappears from the
    /// message.
    /// </summary>
    public void LinkDeletionError(int? parentId, DtoDA_GetTypeProductVersion? parent, DtoDA_GetTypeProductVersion? child, string linkType, string message)
    {
        var childText = child != null ? $" - [{child._TYPE} - {child._PRODUCT} - {child._VERSION}]" : null;
        _reports.Add(new ReportRow
        {
            VersionId = parentId ?? 0,
            Type = parent?._TYPE,
            Product = parent?._PRODUCT,
            Version = parent?._VERSION,
            Message = $"Не удалось удалить связь [{linkType}]{childText}. {message}"
        });
    }

    /// <summary>
    /// The row always describes the logical parent. When link.Inverse is true, the roles swap: the
    /// row carries link.Child's identity, and the message names link.Parent as the child.
    /// </summary>
    private void AddLinkError(Link link, string messagePrefix, string message)
    {
        var isInverse = link.Inverse;
        var parent = !isInverse ? link.Parent : link.Child;
        var child = !isInverse ? link.Child : link.Parent;
        _reports.Add(new ReportRow
        {
            VersionId = parent.GetVersionId(),
            Type = parent.Type,
            Product = parent.Product,
            Version = parent.Version,
            Message = $"{messagePrefix} [{link.Type}] - [{child.Type} - {child.Product} - {child.Version}]. {message}"
        });
    }

    /// <summary>
    /// Goes through Error, so the row carries the object's full identity. The group name is placed
    /// before the caller's message.
    /// </summary>
    public void ChangeGroupError(MObject obj, string groupName, string message)
    {
        Error(obj, "Не удалось обновить группу замены " + groupName + ". " + message);
    }

    /// <summary>
    /// VersionId and Version are left at their defaults (0 and null) because the two versions
    /// disagree. Both version numbers are written into the message instead.
    /// </summary>
    public void FileAndIntContextVersionsConfict(MObject obj, string fileVersionNumber, string intCtxtVersionNumber)
    {
        _reports.Add(new ReportRow
        {
            Type = obj.Type,
            Product = obj.Product,
            Message = $"Версии, подобранные по открытым файлам и по структуре, отличаются. Номер версии, определенный по открытым файлам: [{fileVersionNumber}]. Номер версии, найденный в структуре: [{intCtxtVersionNumber}]."
        });
    }

    /// <summary>
    /// When linkCreationError is true, a second sentence saying the link cannot be created is
    /// appended.
    /// </summary>
    public void NoVersionsSelected(string? type, string? product, bool linkCreationError = false)
    {
        _reports.Add(new ReportRow
        {
            Type = type,
            Product = product,
            Message = "Ни одна версия не проходит по правилу." + (linkCreationError ? " Невозможно создать связь." : string.Empty)
        });
    }

    public void VersionIsLocked(string? type, string? product, string? version)
    {
        _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Объект заблокирован в другом рабочем проекте." });
    }

    public void VersionIsDeleted(string? type, string? product, string? version)
    {
        _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Объект удален в текущем рабочем проекте." });
    }

    public void NoRightsOnVersion(string? type, string? product, string? version)
    {
        _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Недостаточно прав на версию объекта." });
    }

    /// <summary>
    /// Only Type is set. The two differing key attribute values go into the message.
    /// </summary>
    public void ProductsConfict(MObject obj, string structKeyAttr, string modelKeyAttr)
    {
        _reports.Add(new ReportRow
        {
            Type = obj.Type,
            Message = $"Значение ключевого атрибута у соответствующих документов сформированной структуры и модели инструмента различается. Ключевой атрибут сформированной структуры: [{structKeyAttr}]. Ключевой атрибут модели инструмента: [{modelKeyAttr}]."
        });
    }

    public void LinkAltViewCreationError(Link link, string message)
    {
        // The child part is added only when the child has a Type. Unlike AddLinkError, this
        // ignores link.Inverse and always reports link.Parent.
        var childText = !string.IsNullOrEmpty(link.Child.Type) ? $" - [{link.Child.Type} - {link.Child.Product}]" : null;
        _reports.Add(new ReportRow
        {
            VersionId = link.Parent.GetVersionId(),
            Type = link.Parent.Type,
            Product = link.Parent.Product,
            Version = link.Parent.Version,
            Message = $"Не удалось обновить вторичное представление для связи [{link.Type}]{childText}. {message}"
        });
    }
}
