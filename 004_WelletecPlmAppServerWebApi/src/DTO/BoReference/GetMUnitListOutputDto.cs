using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

/// <summary>
/// IdUnit is a string, but BasicUnit is read from _BASICUNIT as an int.
/// </summary>
public class GetMUnitListOutputDto
    {
        /// <summary>
        /// Идентификатор единицы измерения
        /// </summary>
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }

        /// <summary>
        /// Наименование единицы измерения
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Идентификатор базовой единицы измерения
        /// </summary>
        [Column("_BASICUNIT")]
        public int BasicUnit { get; set; }
    }
