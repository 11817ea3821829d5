using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic;
using Welletec.Plm.AppServer.WebApi.ValidationAttributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class CreateAbsEntriesInputDto
    {
        /// <summary>
        /// Идентификатор версии с требуемым вхождением
        /// </summary>
        [Required]
        [EntityId]
        public int RootSourceVersionId { get; set; }

        /// <summary>
        /// Список списков идентификаторов вхождений. Список, состоящий из одного списка, описывает путь до требуемого вхождения.
        /// Если имеется несколько списков, то осуществляется создание связи по указанной закладке в нескольких вхождениях.
        /// Вхождения в списке представляют собой вложения друг в друга
        /// </summary>
        [Required]
        [SourceLinkEntriesPathsAttribute]
        public List<List<int>> SourceLinkEntriesPaths { get; set; }

        /// <summary>
        /// Идентификатор обрамляющей версии
        /// </summary>
        [Required]
        [EntityId]
        public int RootTargetVersionId { get; set; }

        /// <summary>
        /// Список идентификаторов вхождений, по которому осуществляется создание связи (обрамления версии с требуемым вхождением)
        /// </summary>
        [TargetLinkEntriesPath]
        public List<int> TargetLinkEntriesPath { get; set; }

        /// <summary>
        /// Наименование связи заимствования
        /// </summary>
        [Required]
        [MinLength(1, ErrorMessage = "Название связи не может быть пустым")]
        [MaxLength(255, ErrorMessage = "Название связи не может превышать 255 символов")]
        public string LinkName { get; set; }

        /// <summary>
        /// Идентификатор версии, куда идет создание вхождения
        /// </summary>
        [Required]
        [EntityId]
        public int VersionId { get; set; }

        /// <summary>
        /// Идентификатор объекта назначения (в который идет заимствование)
        /// </summary>
        [Required]
        [EntityId]
        public int ParentTargetVersionId { get; set; }
    }
}
