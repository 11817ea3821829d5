/*
 * MainSystemDatabase gives each test class its own database seeded with versions 258 and 259 of
 * product P-1 and version 3 of A-2. It also gives a program factory whose COD file manager is an
 * IniCod for that database. Call resolves a contract from a fresh scope inside a
 * ServiceOperationContext for a new session of user petrov. The tests below go through Call to the
 * distributed-system contract and read each TableResult into DTO rows.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.MainSystem;

/// <summary> The program with a database of its own holding three versions of two objects; a call runs in a client's session. </summary>
public sealed class MainSystemDatabase : IDisposable
{
   public AppServerDatabase Database { get; } = new();
   public AppServerFactory Factory { get; }

   public MainSystemDatabase()
   {
      Database.Execute("insert into dt_objects.versions (id, type_name, product, version) values " +
         "(258, 'Деталь', 'P-1', '1'), (259, 'Деталь', 'P-1', '2'), (3, 'Сборка', 'A-2', '1')");
      // The ICodFileManager override makes the program find this database rather than a configured
      // one.
      Factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(Database.Name)) };
   }

   public T Call<TContract, T>(Func<TContract, T> call)
   {
      var pg = AppServerDataTests.Pg;
      // A new random session id per call, pointing at the shared PostgreSQL server but this
      // class's database name.
      var session = new ClientSession("c-" + Guid.NewGuid().ToString("N")) { Username = "petrov", Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, Database.Name) };
      using var scope = Factory.Services.CreateScope();
      // The contract runs inside the entered operation context, and the session is reset in
      // finally even when the call throws.
      using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
         try { return call(scope.ServiceProvider.GetRequiredService<TContract>()); }
         finally { session.Reset(); }
   }

   public void Dispose()
   {
      // The factory is disposed before the database it connects to.
      Factory.Dispose();
      Database.Dispose();
   }
}

public class DistributedSystemTests : IClassFixture<MainSystemDatabase>
{
   private readonly MainSystemDatabase _db;

   public DistributedSystemTests(MainSystemDatabase db) => _db = db;

   [Fact]
   public void ObjectsGetTheirParticipantAndItsVersionsReadItBack()
   {
      var set = _db.Call<IDistributedContract, TableResult>(s => s.SetIsOriginAndParticipantForObjects(
         [new object[] { "Деталь", "P-1", 0, "SiteB" }, new object[] { "Деталь", "NOPE", 1, "SiteC" }]))
         .ReadToEnumerable<DtoDS_SetIsOriginAndParticipantForObjects>().ToList();
      // P-1 matches both seeded versions, so the first input row yields 258 and 259. NOPE matches
      // nothing and yields a row with a null version.
      Assert.Equal([258, 259, null], set.Select(x => x._ID_VERSION));
      // The unmatched row carries error code 41 and echoes its product back.
      Assert.Equal((41, "NOPE"), (set[2]._ERRCODE, set[2]._PRODUCT));

      var props = _db.Call<IDistributedContract, TableResult>(s => s.GetDistributedPropsForObjects([259, 3, 259]))
         .ReadToEnumerable<DtoDS_GetDistributedPropsForObjects>().ToList();
      // Input 259, 3, 259 gives two rows ordered by id: duplicates collapse. Version 3 is origin
      // with an empty participant, and 259 took SiteB with is-origin 0 from the call above.
      Assert.Equal([(3, true, ""), (259, false, "SiteB")], props.Select(x => (x._ID_VERSION, x._IS_ORIGIN, x._PARTICIPANT)));
   }
}

/// <summary>
/// xUnit builds a class fixture per test class, so these tests work on a database separate from
/// DistributedSystemTests.
/// </summary>
public class DistributedSystemRulesTests : IClassFixture<MainSystemDatabase>
{
   private readonly MainSystemDatabase _db;

   public DistributedSystemRulesTests(MainSystemDatabase db) => _db = db;

   [Fact]
   public void GuidsStubsAndPackageLog_AnswerPerItemAndRefuseBadInput()
   {
      var guid = Guid.NewGuid();
      // Object 3 exists and takes the GUID; 999 does not and comes back with error 41 and a null
      // GUID.
      var guids = _db.Call<IDistributedContract, TableResult>(s => s.SetObjectGuids(0, [new object[] { 3, guid.ToString() }, new object[] { 999, null }]))
         .ReadToEnumerable<DtoDS_SetVersionGuids>().ToList();
      // ERRCODE is null on success, so ?? 0 lets both rows be compared as ints.
      Assert.Equal([(3, guid.ToString(), 0), (999, null, 41)], guids.Select(x => (x._ID_OBJECT, x._GUID, x._ERRCODE ?? 0)));
      Assert.Throws<PdmException>(() => _db.Call<IDistributedContract, TableResult>(s => s.SetObjectGuids(1, [])));
      // A row with only one value is refused with PDM error code 8000.
      Assert.Equal(8000, Assert.Throws<PdmException>(() => _db.Call<IDistributedContract, TableResult>(s => s.SetStubVersions([new object[] { 3 }]))).ErrorCode);

      // The lambda returns 0 only because Call needs a result type.
      _db.Call<IDistributedContract, int>(s => { s.SetPackageLog(2, 1, 3, 258, "выгружен", "ivanov", 0); return 0; });
      var log = Assert.Single(_db.Call<IDistributedContract, TableResult>(s => s.GetPackageLogByPackage(258)).ReadToEnumerable<DtoDS_GetPackageLogByPackage>());
      // The publication GUID is the one set for object 3 earlier in this test, so the steps must
      // stay in this order. A-2 and P-1 are the products of versions 3 and 258.
      Assert.Equal(("A-2", "P-1", guid, "выгружен", (int?)null), (log._KEYATTR_PUBLICATION, log._KEYATTR_PACKAGE, log._GUID_PUBLICATION, log._MESSAGE, log._ID_SYNC_LOG));
   }
}
