/*
 * Holds one object row with ids for version, type, state, lock and owner, product and version
 * text, access level, label, creation and modification times, Id1 and two more text columns. Most
 * Column names start with an underscore. The last two are plain words instead, so they must match
 * their source column names exactly.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjects3OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
        [Column("_ID_TYPE")]
        public int TypeId { get; set; }
        [Column("_ID_STATE")]
        public int StateId { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_ID_LOCK")]
        public int LockId { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_ID_OWNER")]
        public int OwnerId { get; set; }
        /// <summary>
        /// Created and DataModifity are non-nullable DateTime, so neither has a null state in this
        /// row.
        /// </summary>
        [Column("_CREATED")]
        public DateTime Created { get; set; }
        [Column("_DATEMODIFITY")]
        public DateTime DataModifity { get; set; }
        [Column("_ID1")]
        public int Id1 { get; set; }
        [Column("Наименование")]
        public string Name { get; set; }
        [Column("Позиция")]
        public string Position { get; set; }
    }
}
