using Welletec.Plm.Common.Mapping;
using System.Collections;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Groups unique-name check results under one type name and product name. It has no Column
    /// attributes, so it is built in code, not mapped from a result set.
    /// </summary>
    public class ObjectUniqueNamesGroupDto
    {

        /// <summary>
        /// <para>Название типа объекта</para>
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// <para>Название продукта</para>
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// <para>Найденные уникальные продукты</para>
        /// </summary>
        public IEnumerable<CheckUniqueNameOutputDto> ObjectVersions { get; set; }
    }
}
