/*
 * Holds one object of an insert batch: the input needed to create it and link it to a parent, plus
 * the outcomes recorded as the create and link steps return. Input fields stay fixed except
 * ProductName, which the create step can replace. The fluent setters return the same instance so
 * results can be chained.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects
{
    public sealed class ObjectForInsert
    {
        public ObjectForInsert(InsertObjectsInputDto dto)
        {
            TypeName = dto.TypeName;
            ProductName = dto.ProductName;
            StateName = dto.StateName;
            IsProject = dto.IsProject;

            ParentId = dto.ParentId;
            LinkType = dto.LinkType;
            MinQuantity = dto.MinQuantity;
            MaxQuantity = dto.MaxQuantity;
            UnitGuid = dto.UnitGuid;

            IsSuccess = true;
            ErrorMessage = null;
            // A missing input Guid becomes the empty Guid, which the create row treats as having
            // no Guid.
            Guid = dto.Guid ?? default;
            ClearIndex();
        }

        public Guid Guid { get; private set; }

        // Данные для создания объекта 
        public string TypeName { get; }
        public string? ProductName { get; private set; }
        public string? StateName { get; }
        public bool IsProject { get; }

        // Данные для создания связи
        public string? LinkType { get; }
        public double? MinQuantity { get; }
        public double? MaxQuantity { get; }
        public string? UnitGuid { get; }
        public int ParentId { get; }

        // Поля модели, а не входных данных
        public int? Index { get; private set; }
        /// <summary>
        /// Starts true, and only SetError changes it. Nothing sets it back.
        /// </summary>
        public bool IsSuccess { get; private set; }
        public string? ErrorMessage { get; private set; }
        public int ChildId { get; private set; }
        public string? Version { get; private set; }
        /// <summary>
        /// Stays 0 until SetLinkId records a link.
        /// </summary>
        public int LinkId { get; private set; }
        public int? LinkOrder { get; set; }

        public void SetIndex(int index)
            => Index = index;

        public void ClearIndex()
            => Index = null;

        public void SetError(string errorMessage)
        {
            IsSuccess = false;
            ErrorMessage = errorMessage;
        }

        public ObjectForInsert SetGuid(string? guid)
        {
            // Guid(string) throws on a null or malformed string, so a success result needs a valid
            // Guid.
            Guid = new Guid(guid);
            return this;
        }

        public ObjectForInsert SetChildId(int childId)
        {
            ChildId = childId;
            return this;
        }

        public ObjectForInsert SetVersion(string? version)
        {
            Version = version;
            return this;
        }

        public ObjectForInsert SetProductName(string? productName)
        {
            ProductName = productName;
            return this;
        }

        public ObjectForInsert SetLinkId(int linkId)
        {
            LinkId = linkId;
            return this;
        }
    }
}
