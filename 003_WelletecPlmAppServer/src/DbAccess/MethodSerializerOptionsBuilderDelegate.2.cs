/*
 * Callback that takes an options builder and returns the builder to use afterwards.
 */
namespace Welletec.Plm.AppServer.DbAccess
{
    public delegate MethodSerializerOptionsBuilder MethodSerializerOptionsBuilderDelegate(MethodSerializerOptionsBuilder optionsBuilder);
}
