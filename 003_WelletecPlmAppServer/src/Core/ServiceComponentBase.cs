using System;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.DbAccess;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.Core
{
   /// <summary>
   /// Base of the System classes: the database session of the calling client and the executors that
   /// read a query's rows into a TableResult.
   /// </summary>
   public abstract class ServiceComponentBase
   {
      private readonly DbSessionProvider _dbSessionProvider;
      private readonly IHttpContextAccessor _httpContextAccessor;
      private DbSession _db;

      protected ServiceComponentBase(DbSessionProvider dbSessionProvider)
         : this(dbSessionProvider, null)
      {
      }

      protected ServiceComponentBase(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      {
         _dbSessionProvider = dbSessionProvider ?? throw new ArgumentNullException(nameof(dbSessionProvider));
         _httpContextAccessor = httpContextAccessor;
      }

      /// <summary>
      /// The session of the client whose call is served: the one the request carries, or else the
      /// one of the current operation.
      /// </summary>
      protected ClientSession ClientSession =>
         _httpContextAccessor?.HttpContext?.Features.Get<ServiceOperationContext>()?.Session
         ?? ServiceOperationContext.Current?.Session;

      /// <summary>
      /// The database session of the client, taken on first use.
      /// </summary>
      protected DbSession db => _db ??= _dbSessionProvider.GetAuthDbSession(ClientSession);

      /// <summary>
      /// The work project (check-out) the client is connected to; 0 for none.
      /// </summary>
      protected int LockId => ClientSession?.LockId ?? 0;

      /// <summary>
      /// Strings are packed as Unicode when the client asked for it.
      /// </summary>
      protected MethodResultSerializer MethodResultSerializer =>
         new MethodResultSerializer { IsUnicodeStrings = ClientSession?.IsUnicode ?? false };

      /// <summary>
      /// Reads the whole query result into a TableResult. It is passed as a method group wherever
      /// a wrapper expects an executor.
      /// </summary>
      protected TableResult MethodResult(IDbQuery query)
      {
         return query.ExecuteReader(MethodResultSerializer.SerializeReader);
      }

      protected Func<IDbQuery, TableResult> MethodResult(MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate)
      {
         var serializer = MethodResultSerializer;
         return query => query.ExecuteReader(reader => serializer.SerializeReader(reader, optionsBuilderDelegate));
      }

      /// <summary>
      /// The named string columns are packed as long (blob) columns.
      /// </summary>
      protected Func<IDbQuery, TableResult> MethodResultLongColumns(params string[] columns)
      {
         return MethodResult(builder => builder.SetLong(columns));
      }

      protected Func<IDbQuery, TableResult> MethodResultUnicodeLongColumns(params string[] columns)
      {
         return MethodResult(builder => SetAll(builder, columns, true));
      }

      protected Func<IDbQuery, TableResult> MethodResultUnicodeColumns(params string[] columns)
      {
         return MethodResult(builder => SetAll(builder, columns, null));
      }

      /// <summary> The name of the calling method, for its error messages. </summary>
      protected static string MethodName([System.Runtime.CompilerServices.CallerMemberName] string methodName = null) => methodName;

      private static MethodSerializerOptionsBuilder SetAll(MethodSerializerOptionsBuilder builder, string[] columns, bool? isLong)
      {
         foreach (var column in columns)
            builder.Set(column, isLong, isUnicode: true);
         return builder;
      }
   }
}
