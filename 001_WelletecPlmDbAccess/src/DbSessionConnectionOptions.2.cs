/*
 * Connection settings with defaults: ConnectTimeout 60, pooling off, pool size from 0 to 100.
 */
namespace Welletec.Plm.DbAccess
{
    // ReSharper disable once CheckNamespace
    public class DbSessionConnectionOptions
    {
        public int ConnectTimeout { get; set; } = 60;
        public bool Pooling { get; set; } = false;
        public int MinPoolSize { get; set; } = 0;
        public int MaxPoolSize { get; set; } = 100;
    }
}
