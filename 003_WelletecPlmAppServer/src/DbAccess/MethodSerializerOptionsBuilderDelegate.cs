/*
 * Takes a serializer options builder and returns one, so configuration steps can be chained.
 */
namespace Welletec.Plm.AppServer.DbAccess
{
    public delegate MethodSerializerOptionsBuilder MethodSerializerOptionsBuilderDelegate(MethodSerializerOptionsBuilder optionsBuilder);
}
