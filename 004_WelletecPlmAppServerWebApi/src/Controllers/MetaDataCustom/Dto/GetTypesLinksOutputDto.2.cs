using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;

/// <summary>
/// Информация о строке связей типов объектов
/// </summary>
public class GetTypesLinksOutputDto
{
        /// <summary>
        /// Идентификатор типа 1
        /// </summary>
        [Column("_TYPE_ID_1")] 
        public int TypeId1 { get; set; }

        /// <summary>
        /// Идентификатор типа 2
        /// </summary>
        [Column("_TYPE_ID_2")] 
        public int TypeId2 { get; set; }

        /// <summary>
        /// Идентификатор связи
        /// </summary>
        [Column("_ID_LINKTYPE")] 
        public int IdLinkType { get; set; }

        /// <summary>
        /// Направление связи (1 - по порядку, 0 - в обратном)
        /// </summary>
        [Column("_DIRECTION")] 
        public int Direction { get; set; }
}
