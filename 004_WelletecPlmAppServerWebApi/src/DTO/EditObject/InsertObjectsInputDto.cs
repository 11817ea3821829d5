/*
 * Input for inserting an object and linking it under a parent: type, product, state, link type,
 * project flag, optional proposed GUID, and the link's quantities and unit.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class InsertObjectsInputDto
    {
        /// <summary>
        /// Предложенный UUID
        /// </summary>
        public Guid? Guid { get; set; }

        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string StateName { get; set; }

        public string LinkType { get; set; }

        public bool IsProject { get; set; }



        //Входящие параметры для связи
        public int ParentId { get; set; }



        /// <summary>
        /// Nullable, so a quantity can be left out rather than sent as zero.
        /// </summary>
        public double? MinQuantity { get; set; }



        public double? MaxQuantity { get; set; }



        public string UnitGuid { get; set; }
    }
}
