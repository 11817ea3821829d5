/*
 * Carries one object through creation and linking: input fields are copied from the DTO, while
 * Guid, ProductName, ChildId, Version, LinkId, Index and the success state change as results
 * arrive. Setters that record results return the same instance so they can be chained.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.InsertObjects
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
            // A null input guid is stored as Guid.Empty, which later means no guid was given.
            Guid = dto.Guid ?? Guid.Empty;
            LinkType = dto.LinkType;
            MinQuantity = dto.MinQuantity;
            MaxQuantity = dto.MaxQuantity;
            UnitGuid = dto.UnitGuid;
            // Every object starts successful, with no message and no index.
            IsSuccess = true;
            ErrorMessage = null;
            ClearIndex();
        }

        public Guid Guid { get; private set; }
        public string TypeName { get; }
        public string ProductName { get; private set; }
        public string StateName { get; }
        public bool IsProject { get; }
        public string LinkType { get; }
        public double? MinQuantity { get; }
        public double? MaxQuantity { get; }
        public string UnitGuid { get; }
        public int ParentId { get; }
        /// <summary>
        /// Null means the object is not in the current batch of rows; a number ties it to a result
        /// row.
        /// </summary>
        public int? Index { get; private set; }
        public bool IsSuccess { get; private set; }
        public string ErrorMessage { get; private set; }
        public int ChildId { get; private set; }
        public string Version { get; private set; }
        public int LinkId { get; private set; }

        public void SetIndex(int index)
        {
            Index = index;
        }

        public void ClearIndex()
        {
            Index = null;
        }

        /// <summary>
        /// Failure is one-way: nothing sets IsSuccess back to true, so a failed object stays out of
        /// later link rows.
        /// </summary>
        public void SetError(string errorMessage)
        {
            IsSuccess = false;
            ErrorMessage = errorMessage;
        }

        public ObjectForInsert SetGuid(string guid)
        {
            // Parses with the Guid string constructor, which throws on null or malformed text.
            Guid = new Guid(guid);
            return this;
        }

        public ObjectForInsert SetChildId(int childId)
        {
            ChildId = childId;
            return this;
        }

        public ObjectForInsert SetVersion(string version)
        {
            Version = version;
            return this;
        }

        public ObjectForInsert SetProductName(string productName)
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
