/*
 * Internal record of five auto-properties tagged Column: three integer ids, an integer code and a
 * string message.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_AddBPDocuments
    {
        [Column] public int _BPROC_ID { get; set; }
        [Column] public int _DOCUMENT_ID { get; set; }
        [Column] public int _LINK_ID { get; set; }
        [Column] public int _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
    };
}
