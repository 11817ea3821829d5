/*
 * Collects the problems met while processing a model as report rows in an in-memory list, which
 * GetReport hands back. Each public method builds one ReportRow from an MObject, MLink, LinkEntry
 * or lookup DTO: it fills the columns that identify the object (version id, type, product,
 * version) and composes a message from a fixed prefix plus caller details. The link and link-entry
 * creation and update errors share AddLinkError, which decides from link.Inverse which end of the
 * link the row describes. Rows accumulate in call order and are never removed.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.CommonModel;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Integration
{
    class ModelProcessorReport
    {
        /// <summary>
        /// Returns the live list itself, not a copy, so rows added later still show up; adding a
        /// row while this result is being enumerated makes the List enumerator throw.
        /// </summary>
        public IEnumerable<ReportRow> GetReport()
        {
            return _reports;
        }

        /// <summary>
        /// obj is dereferenced without a check, so a null obj throws; the same holds for every
        /// method here that takes an MObject or MLink.
        /// </summary>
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
        /// The Product column joins three parts: displayName, obj.Product in parentheses, then a
        /// fixed linking phrase and parentProduct. For example, "Bolt", "M8" and "Frame" give "Bolt
        /// (M8) … Frame".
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
		/// With an empty or null displayName, Product is obj.Product, or "" when that is null;
		/// otherwise it is "displayName (product)". The caller's message is appended after a fixed
		/// prefix.
		/// </summary>
		public void BoAltViewError(MObject obj, string displayName, string message)
        {
            _reports.Add(new ReportRow
            {
                VersionId = obj.GetVersionId(),
                Type = obj.Type,
                Product = string.IsNullOrEmpty(displayName)? obj.Product ?? "": displayName + " (" + obj.Product + ")",
                Version = obj.Version,
                Message = "Не удалось установить представление у стандартного изделия. Ошибка: "+message
            });
        }

        /// <summary>
        /// Only this method fills the Filename and Localname columns; other rows leave them null.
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

        public void LinkCreationError(MLink link, string message)
        {
            AddLinkError(link, "Не удалось создать связь", message);
        }

        public void LinkUpdateError(MLink link, string message)
        {
            AddLinkError(link, "Не удалось обновить связь", message);
        }

        /// <summary>
        /// A null parentId gives VersionId 0, and a null parent leaves Type, Product and Version
        /// null.
        /// </summary>
        public void LinkDeletionError(int? parentId, DtoDA_GetTypeProductVersion parent, DtoDA_GetTypeProductVersion child, string linkType, string message)
        {
            // A null child makes this null, which interpolates as empty text, so the message then
            // has no child segment.
            var childObjInfo = child != null ? $" - [{child._TYPE} - {child._PRODUCT} - {child._VERSION}]" : null;
            _reports.Add(new ReportRow
            {
                VersionId = parentId.GetValueOrDefault(),
                Type = parent?._TYPE,
                Product = parent?._PRODUCT,
                Version = parent?._VERSION,
                Message = $"Не удалось удалить связь [{linkType}]{childObjInfo}. {message}"
            });
        }

        /// <summary>
        /// Shared by the link and link-entry creation and update errors. The row always identifies
        /// the logical parent, and the message names the link type and the child's type, product
        /// and version, followed by the caller's message.
        /// </summary>
        private void AddLinkError(MLink link, string messagePrefix, string message)
        {
            // When Inverse is true the roles swap: link.Child is reported as the parent and
            // link.Parent as the child.
            var direct = !link.Inverse;
            var parentObj = direct ? link.Parent : link.Child;
            var childObj = direct ? link.Child : link.Parent;

            _reports.Add(new ReportRow
            {
                VersionId = parentObj.GetVersionId(),
                Type = parentObj.Type,
                Product = parentObj.Product,
                Version = parentObj.Version,
                Message = $"{messagePrefix} [{link.Type}] - [{childObj.Type} - {childObj.Product} - {childObj.Version}]. {message}"
            });
        }

        /// <summary>
        /// Reuses the link layout, with the entry's CadKey added to the prefix, so the message
        /// reads "prefix [type] - [child]. message".
        /// </summary>
        public void LinkEntryCreationError(LinkEntry entry, string message)
        {
            AddLinkError(entry.Link, "Не удалось создать вхождение для связи. CadKey вхождения - " + entry.CadKey + ".", message);
        }

        public void LinkEntryUpdateError(LinkEntry entry, string message)
        {
            AddLinkError(entry.Link, "Не удалось обновить вхождение для связи. CadKey вхождения - " + entry.CadKey + ".", message);
        }

        /// <summary>
        /// Used when only lookup data is available. A null parent gives VersionId 0 and null
        /// identity columns, and a null child drops the child segment from the message.
        /// </summary>
        public void LinkEntryDeletionError(string CadKey, ChildObjectInfo parent, ChildObjectInfo child, string linkType, string message)
        {
            var childObjInfo = child != null ? $" - [{child.TypeName} - {child.Product} - {child.Version}]" : null;
            _reports.Add(new ReportRow
            {
                VersionId = parent?.VersionId ?? 0,
                Type = parent?.TypeName,
                Product = parent?.Product,
                Version = parent?.Version,
                Message = $"Не удалось удалить вхождение у связи [{linkType}]{childObjInfo}. CadKey вхождения - {CadKey}. {message}"
            });
        }

        /// <summary>
        /// Delegates to Error, so the row takes obj's full identity; only the message gains the
        /// group name.
        /// </summary>
        public void ChangeGroupError(MObject obj, string groupName, string message)
        {
            Error(obj, "Не удалось обновить группу замены " + groupName + ". " + message);
        }

        /// <summary>
        /// VersionId stays 0 and Version null, because the two candidate version numbers disagree;
        /// both are written into the message instead.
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
        /// A true linkCreationError appends a second sentence saying the link cannot be created.
        /// </summary>
        public void NoVersionsSelected(string type, string product, bool linkCreationError = false)
        {
            _reports.Add(new ReportRow { Type = type, Product = product, Message = "Не удалось подобрать конкретную версию объекта." + (linkCreationError ? " Невозможно создать связь." : string.Empty) });
        }

        public void VersionIsLocked(string type, string product, string version)
        {
            _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Объект заблокирован в другом рабочем проекте." });
        }

        public void VersionIsDeleted(string type, string product, string version)
        {
            _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Объект удален в текущем рабочем проекте." });
        }

        public void NoRightsOnVersion(string type, string product, string version)
        {
            _reports.Add(new ReportRow { Type = type, Product = product, Version = version, Message = "Недостаточно прав на версию объекта." });
        }

        /// <summary>
        /// The Product column takes oldProduct, the value before the change.
        /// </summary>
        public void ChangeProductError(int idVersion, string type, string oldProduct, string newProduct, string message)
        {
            _reports.Add(new ReportRow { VersionId = idVersion, Type = type, Product = oldProduct, Message = "Не удалось изменить значение ключевого атрибута объекта: " + message });
        }

        /// <summary>
        /// Only Type is set; both differing key-attribute values go into the message.
        /// </summary>
        public void ProductsConfict(MObject obj, string structKeyAttr, string modelKeyAttr)
        {
            _reports.Add(new ReportRow
            {
                Type = obj.Type,
                Message = $"Значение ключевого атрибута у соответствующих документов сформированной структуры и модели инструмента различается. Ключевой атрибут сформированной структуры: [{structKeyAttr}]. Ключевой атрибут модели инструмента: [{modelKeyAttr}]."
            });
        }

        /// <summary>
        /// Unlike AddLinkError, this ignores link.Inverse and always reports link.Parent. The child
        /// segment appears only when the child's Type is non-empty, and it leaves out the child's
        /// version.
        /// </summary>
        public void LinkAltViewCreationError(MLink link, string message)
        {
            var childObjInfo = !string.IsNullOrEmpty(link.Child.Type) ? $" - [{link.Child.Type} - {link.Child.Product}]" : null;
            _reports.Add(new ReportRow
            {
                VersionId = link.Parent.GetVersionId(),
                Type = link.Parent.Type,
                Product = link.Parent.Product,
                Version = link.Parent.Version,
                Message = $"Не удалось обновить вторичное представление для связи [{link.Type}]{childObjInfo}. {message}"
            });
        }

        /// <summary>
        /// One output row. Each property carries a Column attribute naming its column; MessageType,
        /// LinkId, State and AttrName are fixed values. This class never sets AccessLevel or
        /// Locked, so they stay 0.
        /// </summary>
        public class ReportRow
        {
            [Column("_MESSAGETYPE")]
            public int MessageType => 1;

            [Column("_ID_VERSION")]
            public int VersionId { get; set; }

            [Column("_TYPE")]
            public string Type { get; set; }

            [Column("_PRODUCT")]
            public string Product { get; set; }

            [Column("_VERSION")]
            public string Version { get; set; }

            [Column("_ACCESSLEVEL")]
            public int AccessLevel { get; set; }

            [Column("_LOCKED")]
            public int Locked { get; set; }

            [Column("_FILENAME")]
            public string Filename { get; set; }

            [Column("_LOCALNAME")]
            public string Localname { get; set; }

            [Column("_MESSAGE")]
            public string Message { get; set; }

            [Column("_ID_LINK")]
            public int LinkId => 0;

            [Column("_STATE")]
            public string State => null;

            [Column("_ATTRNAME")]
            public string AttrName => null;
        }

        /// <summary>
        /// Created once with the instance and never cleared, so the report grows for as long as the
        /// object lives.
        /// </summary>
        private List<ReportRow> _reports = new List<ReportRow>();
    }
}
