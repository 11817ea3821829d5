using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class KillVersionsInputDto
    {
        /// <summary>
        /// Идентификаторы версии объекта.
        /// </summary>
        public List<int> Ids { get; set; }

        /// <summary>
        /// Параметры.
        /// 2 - полная отмена текущего состояния.
        /// </summary>
        public int Parameters { get; set; }
    }
}
