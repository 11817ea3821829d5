/*
 * Health-check transfer object whose ConvertToDao copies both values unchanged into a new
 * GSSHealthCheckDao.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class GSSHealthCheckDto
    {
        public bool IsHealth { get; set; }
        public string OS { get; set; }

        public GSSHealthCheckDao ConvertToDao()
        {
            return new GSSHealthCheckDao
            {
                IsHealth = IsHealth,
                OS = OS
            };
        }
    }
}
