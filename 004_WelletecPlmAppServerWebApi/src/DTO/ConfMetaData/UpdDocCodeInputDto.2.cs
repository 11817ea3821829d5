/*
 * Input with old and new code-and-name pairs plus a TypeName; all five strings are null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdDocCodeInputDto
    {        
        public string OldCode { get; set; } = null!;        
        public string OldName { get; set; } = null!;
        public string NewCode { get; set; } = null!;        
        public string NewName { get; set; } = null!;        
        public string TypeName { get; set; } = null!;
    }
}
