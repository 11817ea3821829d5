using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Links
{
    /// <summary>
    /// The route resolves to api/links. Every action here is hidden from the API explorer and
    /// marked obsolete.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class LinksController : ApiController
    {
        private readonly IObjectInfoContract _objectInfoSystem;
        private readonly IMetaDataContract _metaDataSystem;

        public LinksController(IObjectInfoContract objectInfoSystem, IMetaDataContract metaDataSystem)
        {
            _objectInfoSystem = objectInfoSystem;
            _metaDataSystem = metaDataSystem;
        }

        /// <summary>
        /// Получение информации о доступных связях версии объекта
        /// </summary>
        /// <param name="idVersion">id версии объекта</param>
        /// <param name="stLinkType">тип связи</param>
        /// <param name="inverse">тип связи INORDER; False - для связей OUTORDER, True - для связей INORDER (INORDER только для очередности)</param>
        /// <param name="fullLink">False - возвращает типы связей доступных для непосредственных потомков; True - возвращает типы связей доступных для всех потомков визуализированного дерева</param>
        /// <param name="groupByProduct">True - только для fullLink=True; внутри версии объекта текущего продукта не группирует, а перечисляет связи OUTORDER  (INORDER для очередности) в порядке возрастания для каждой группы идентификаторов продукта; False - возвращает информацию о связях версий объектов как один текущий продукт, так и один другой продукт.</param>
        /// <returns>Возвращает набор данных, который содержит информацию о полях:
        /// ID - id линка;
        /// ID_LINK_TYPE - id типа линка;
        /// LINK_TYPE - тип линка;
        /// ID_OBJECT2 - id объекта, с которым существует связь;
        /// ID_VERSION2 - id версии объекта, с которым существует связь;
        /// TYPE_OBJECT2 - тип объекта, с которым объект существует связь;
        /// NAME - наименование объекта, с которым существует связь;
        /// ATTR_VALUE - значение обозначение (документа или объекта учета данных), с которым существует связь;
        /// VERSION - версия объекта, с которым существует связь;
        /// ISWORK - состояния версии объекта, с которым существует связь (0 - основная, 1 - рабочая); или пустое значение, если для типа объекта, с которым существует связь у обозначения (основного документа), существует другое не основное обозначение, которое в данный момент используется в плоском списке спецификации в качестве родительского;
        /// ISSHOW - признак возможности отображения, 0 - нельзя отображать, 1 - только прочитать, 2 - полный доступ.
        /// MODE - путь, по которому установлена связь. Имеет смысл только для набора строк, полученных в результате выбора связей в режиме быстрого или медленного варианта обхода, FULLLINK = 1. В режиме обычного выбора связей принимается значение 0.
        /// LINKMODE - режим связи. Определяет, является ли связь обозначением версии, в этом случае имеет значение 2 (обычное обозначение), 3 (пи обозначение) или 4 (аи обозначение). Все прочие типы связей, 0.
        /// In1 - признак вхождение в результирующий набор связей функции GetGrouplLinkedObjects - 1, то связь не входит в результирующий набор.
        /// EXCLUDE – признак исключенности связи из процесса,в котором находится объект.
        ///    Может иметь значения :
        ///        False - объект, на который показывает запись, в котором записано это поле, не находится в процессе. Процесс, в котором находится объект сполна описывается записями набора данных до тех пор,
        ///        пока поле «FINALOFSTAGE» не примет значение «True».
        ///        True -  объект, на который показывает запись, в котором записано это поле,
        ///        исключен из процесса, в котором находится объект,
        ///        если поле «EXCLUDE» принимает значение «True», тогда условие «FINALOFSTAGE = True» имеет силу только, если выполняется условие «ISWORK = 0».  
        /// </returns>
        /// <exception cref="ArgumentNullException"></exception>
        [Route("getlists")]
        [HttpGet]
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetLinkedObjects2")]
        public IEnumerable<BaseLinkDto> GetList(int idVersion, string stLinkType, bool inverse, bool fullLink, bool groupByProduct)
        {
            // Zero is rejected as a missing version id before any call to the object info system.
            if (idVersion == 0)
            {
                throw new ArgumentNullException(nameof(idVersion));
            }

            // All three branches call GetLinkedObjects2 with identical arguments. They differ only
            // in the DTO the rows are mapped to: ExplodeLinkDto for a full tree without grouping,
            // GroupLinkDto for a full tree grouped by product, and LinkDto otherwise.
            if (fullLink && !groupByProduct)
            {
                return Mapper<ExplodeLinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);
            }

            // This is reached only when fullLink is false or groupByProduct is true. The
            // non-short-circuit & gives the same result as && for two bools.
            if (fullLink & groupByProduct)
            {
                return Mapper<GroupLinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);
            }

            // groupByProduct without fullLink also falls through to here, matching the note that
            // grouping applies only together with fullLink.
            return Mapper<LinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);
        }

        /// <summary>
        /// Получить информацию о существовании связей
        /// </summary>
        /// <param name="typeName">имя связи</param>
        /// <param name="inMode">устанавливать ли связь в одну
        ///   Может иметь значения :
        ///        0 - связи с идентификаторами «типов связей»,
        ///        на которые есть ссылки в наборе в записях,
        ///        в которых «MODE = inMode», могут быть заменены как
        ///        на одну, так и на другую или перекрестную связь;
        ///    1 - устанавливается связь, свойство которой есть в наборе в записи,
        ///        в которой «TYPE = NameLinkType» и «MODE = inMode»;
        ///    2 - устанавливается любая связь, свойство которой есть в наборе.
        ///        Если найдена такая связь, то она заменяется на ту связь, которая описана в записи,
        ///        в которой «TYPE = NameLinkType» и «MODE=inMode».
        ///        Если такая связь не найдена, то устанавливается обычная связь.
        /// </param>
        /// <returns>
        ///   Если параметрам name «NameLinkType» и value «inMode» в наборе данных соответствует информация о связи,
        ///   то возвращается содержащий её набор данных. В противном случае возвращается пустой набор
        /// </returns>
        [Route("getaboutlinktype")]
        [HttpGet]
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutType")]
        public IEnumerable<AboutLinkTypeDto> GetAboutLinkType(string typeName, int inMode)
        {
            // inMode is passed through unchanged. The documented values are 0, 1 and 2.
            return Mapper<AboutLinkTypeDto>(_metaDataSystem.GetInfoAboutType(typeName, inMode).Value);
        }
        
        /// <summary>
        /// получение информации о существовании связей
        /// входной параметр inMode=2
        /// </summary>
        /// <param name="idLink">имя связи</param>
        /// <returns>Набор данных, который содержит информацию о полях:
        /// C_NAME - наименование  типа обтектов, для которых существует связь;
        /// C_NAME_LINK - наименование типа связи
        /// </returns>
        [Route("get-info-about-link-objects")]
        [HttpGet]
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutLink")]
        public IActionResult GetInfoAboutLinkObjects(int idLink)
        {
            // The mode is fixed at 2, so callers cannot request another mode. Rows are read
            // directly into InfoAboutLinkMode2Dto.
            return Ok(_objectInfoSystem.GetInfoAboutLink(idLink, 2).ReadToEnumerable<InfoAboutLinkMode2Dto>());
        }
    }
}    
