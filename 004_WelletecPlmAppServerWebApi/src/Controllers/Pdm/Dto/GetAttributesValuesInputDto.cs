using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    public class GetAttributesValuesInputDto
    {
        /// <summary>
        /// SystemAttrEnum - тип атрибута объекта
        /// </summary>
        public int?[]             Ids            { get; set; }
        
        /// <summary>
        /// AttrTypeIds - тип заполняемого атрибута
        /// </summary>
        public int?[]             AttrIds        { get; set; }
        /// <summary>
        /// Comma-joined Ids for passing as one string parameter. A null element becomes an empty
        /// slot, so {1, null, 3} gives "1,,3". A null array throws ArgumentNullException.
        /// </summary>
        public string              stIds
        {
            get {return string.Join(",",Ids);}
        }
        /// <summary>
        /// Same joining rule as stIds, applied to AttrIds: null elements leave empty slots and a
        /// null array throws.
        /// </summary>
        public string              stAttrIds
        {
            get {return string.Join(",",AttrIds);}
        }
        /// <summary>
        /// Режим работы: 0 поиск атрибутов по заданному типу
        /// 1 поиск атрибутов по заданным объектам  
        /// </summary>
        public int                Mode           { get; set; }
    }
}
