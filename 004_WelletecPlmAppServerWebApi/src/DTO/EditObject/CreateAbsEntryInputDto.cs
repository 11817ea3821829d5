using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Single-entry borrow. MinLength(1) makes each path hold at least one id; for example,
    /// SourceLinkEntryIds [7, 9] means entry 9 is nested in entry 7. The version ids carry no
    /// validation attributes.
    /// </summary>
    public class CreateAbsEntryInputDto
    {
        public int SourceVersionId { get; set; }

        /// <summary>
        /// Путь состоит из идентификаторов вхождений, начинающихся с заимствуемой связи и рекурсивно переходя на вложения до последнего элемента, чтобы кликнуть закладку в этом элементе
        /// Вхождения в пути представляют собой вложения друг в друга
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] SourceLinkEntryIds { get; set; }

        public int TargetVersionId { get; set; }

        /// <summary>
        /// Путь состоит из идентификаторов вхождений, начинающихся с объекта, куда производится заимствование, и рекурсивно переходя на вложения до последнего элемента, чтобы кликнуть закладку в этом элементе
        /// Вхождения в пути представляют собой вложения друг в друга
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] TargetLinkEntryIds { get; set; }
    }
}
