/*
 * Meta file text paired with an IsConvertToJson flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class UserProfileMetaFileContentDto
    {
        public string Content { get; set; }
        public bool IsConvertToJson { get; set; }
    }
}
