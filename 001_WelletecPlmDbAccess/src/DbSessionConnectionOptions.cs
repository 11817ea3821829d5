/*
 * Connection pool and timeout settings whose defaults are pooling off, a pool of 0 to 100, and a
 * connect timeout of 60.
 */
namespace Welletec.Plm.DbAccess
{
    public class DbSessionConnectionOptions
    {
        public bool Pooling { get; set; } = false;

        public int MinPoolSize { get; set; } = 0;

        public int MaxPoolSize { get; set; } = 100;

        public int ConnectTimeout { get; set; } = 60;
    }
}
