/*
 * Seeds a route with an owner, an auditor and three stages in different states. As user 1 it sends
 * letters through the notification contract. It then reads the stored letters and their recipients
 * with Npgsql and checks who received each letter.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ContractsB;

/// <summary> The letters of a business process that the program's INotificationContract sends, and to whom. </summary>
public sealed class NotificationSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void LettersGoToTheOwnerTheAuditorsAndTheExecutorsOfTheStagesNamed()
   {
      // Owner 2, auditor 3; stage 1 in work given to post 1, stage 2 done by user 5, stage 3 new for user 6.
      fixture.Database.Execute("""
         insert into dt_wf.routes (id, name, id_owner) values (1, 'Согласование', 2);
         insert into dt_wf.auditors values (1, 3);
         insert into md_types.org_units (id, type, name) values (1, 1, 'Проверяющий');
         insert into dt_wf.stages (id, id_route, state) values (1, 1, 3), (2, 1, 4), (3, 1, 0);
         insert into dt_wf.stage_executors (id_stage, id_user, id_role) values (1, null, 1), (2, 5, null), (3, 6, null);
         """);
      // The value returned by the last send is the new letter's id, which is compared with the
      // table below.
      var letterId = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<INotificationContract>();
         system.SendMessageToInitiator(1, 1, "Об отказе", "Отказ");
         system.SendMessageToAuditors(1, 1, "Об отказе", "Отказ");
         // The second argument picks stages by state. Going by the recipients asserted below, 0
         // reaches the post on stage 1, -1 reaches user 5 on stage 2, and 3 reaches user 6 on
         // stage 3.
         system.SendMessageToParticipant(1, 0, "", "В работе", "");
         system.SendMessageToParticipant(1, -1, "", "Выполненным", "");
         system.SendMessageToParticipant(1, 3, "", "Новому", "");
         return system.SendLetterByBPToOneUser(1, null, 1, null, "Роли", "Текст");
      });

      // The letters are read directly from the fixture's database, using the shared server's
      // connection string with the database name replaced.
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = fixture.Database.Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand("""
         select l.id, l.subject, l.id_author, coalesce(r.id_user, -r.id_role) from dt_wf.letters l join dt_wf.letter_recipients r on r.id_letter = l.id order by l.id
         """, connection);
      using var reader = command.ExecuteReader();
      var rows = new List<(int, string, int, int)>();
      while (reader.Read())
         rows.Add((reader.GetInt32(0), reader.GetString(1), reader.GetInt32(2), reader.GetInt32(3)));

      Assert.Equal(new[] { ("Об отказе", 2), ("Об отказе", 3), ("В работе", -1), ("Выполненным", 5), ("Новому", 6), ("Роли", -1) },
         rows.Select(r => (r.Item2, r.Item4)));
      // Every letter's author is user 1, the user the calls ran as.
      Assert.All(rows, r => Assert.Equal(1, r.Item3));
      // The letter with the highest id is the last one sent. Its id is converted because the
      // call's result is compared as an int.
      Assert.Equal(rows[^1].Item1, Convert.ToInt32(letterId));
   }
}
