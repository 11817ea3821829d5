/*
 * Output row of rules for a proxy use case: a command type and an application, followed by one
 * pair of ints for each of attributes, structure and the alternative view.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetProxyUseCaseRulesOutputDto
    {
        [Column("_COMMAND")]
        public int CommandType { get; set; }
        [Column("_APPLICATION")]
        public int Application { get; set; }
        /// <summary>
        /// In each pair, the first int gives the action to take when getting that data, and the
        /// second says whether a request is needed.
        /// </summary>
        [Column("_GET_ATTRIBUTES")]
        public int ActionWhenGettingAttributes { get; set; }
        [Column("_REQUEST_ATTRIBUTE")]
        public int NeedRequestForGettingAttributes { get; set; }
        [Column("_GET_STRUCTURE")]
        public int ActionWhenGettingStructure { get; set; }
        [Column("_REQUEST_STRUCTURE")]
        public int NeedRequestForGettingStructure { get; set; }
        /// <summary>
        /// The SV columns back the AltView pair.
        /// </summary>
        [Column("_GET_SV")]  
        public int ActionWhenGettingAltView { get; set; }
        [Column("_REQUEST_SV")]
        public int NeedRequestForGettingAltView { get; set; }
    }
}
