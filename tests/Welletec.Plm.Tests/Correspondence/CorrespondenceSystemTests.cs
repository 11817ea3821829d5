/*
 * Calls ICorrespondenceContract directly, with each call made as a chosen user through
 * WorkflowSystemsFixture.Call. The tests check how one letter looks from the author's side and
 * from the recipients' side. Letters move between numbered folders per user, and the tests read
 * those folders after each step instead of the letter's own state.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.Correspondence;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.Correspondence;

/// <summary> Letters between users through the program's ICorrespondenceContract: folders, recipients, marks, search. </summary>
public sealed class CorrespondenceSystemTests : IClassFixture<WorkflowSystemsFixture>
{
   private readonly WorkflowSystemsFixture _fixture;

   // Users 1 ivanov (the authors), 2 petrov, 3 sidorov; post 1 held by sidorov.
   public CorrespondenceSystemTests(WorkflowSystemsFixture fixture)
   {
      _fixture = fixture;
      // xUnit builds the class anew for every test while the fixture's database is shared, so the
      // seed rows use on conflict do nothing to stay repeatable.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov'), (2, 2, 'petrov'), (3, 3, 'sidorov') on conflict do nothing;
         insert into md_types.org_units (id, type, name) values (1, 1, 'Технолог') on conflict do nothing;
         insert into md_types.position_users (id_position, id_user) values (1, 3) on conflict do nothing;
         """);
   }

   /// <summary>
   /// Resolves the contract inside the fixture's call for that user; contract methods that return
   /// nothing are wrapped in lambdas returning 0 so they fit this signature.
   /// </summary>
   private T Call<T>(int userId, Func<ICorrespondenceContract, T> call) =>
      _fixture.Call(userId, sp => call(sp.GetRequiredService<ICorrespondenceContract>()));

   /// <summary>
   /// Letter ids in one user's folder, always asked with 0 as the second argument of GetLetters.
   /// </summary>
   private List<int> Folder(int userId, int folder) =>
      Call(userId, s => s.GetLetters(folder, 0).ReadToEnumerable<GetLettersOutputDto>().Select(l => l.LetterId).ToList());

   [Fact]
   public void The_workflows_auto_message_reaches_the_executor_once_sent()
   {
      // As WorkflowNotificationService.SendMessageDoStartStage writes it: the format's name stands where the deadline is.
      var id = Call(1, s => s.NewLetter(0, "Новое задание", "Этап 1", 0, 0, 0, -1, 0, "plaintext"));
      Call(1, s => { s.AddRecipient(id, 2, 1); return 0; });
      Assert.DoesNotContain(id, Folder(2, 2));
      Call(1, s => { s.SendLetter(id); return 0; });

      // Narrowed to this letter, since the shared database may hold letters from other tests.
      var letter = Assert.Single(Call(2, s => s.GetIncomingLetterList(0, 0).ReadToEnumerable<GetIncomingLetterListOutputDto>().Where(l => l.LetterId == id).ToList()));
      Assert.Equal(("Новое задание", "ivanov", "petrov"), (letter.Subject, letter.AuthorLogin, letter.UserLogin));
   }

   [Fact]
   public void Each_side_archives_deletes_and_restores_its_own_copy()
   {
      var id = Call(1, s => { var l = s.NewLetter(0, "Отчёт", "", 0, null, 0, -1, 0, null); s.AddRecipient(l, 2, 1); s.SendLetter(l); return l; });

      // Petrov's archiving moves only his copy, to his folder 4, while ivanov's copy stays in
      // folder 3.
      Call(2, s => { s.SetLetterArchived(id, 1, 1); return 0; });
      Assert.Contains(id, Folder(2, 4));
      Assert.Contains(id, Folder(1, 3));
      // The author's delete moves his copy to folder 5 and leaves petrov's archived copy where it
      // was; the outgoing list with mode 1 still shows it.
      Call(1, s => { s.DelLetter2(id, 0); return 0; });
      Assert.Contains(id, Folder(1, 5));
      Assert.Contains(id, Folder(2, 4));
      Assert.Contains(id, Call(1, s => s.GetOutcomingLetterList(1, 0).ReadToEnumerable<GetOutcomingLetterListOutputDto>().Select(l => l.LetterId).ToList()));
      // Restoring brings it back to folder 3 and drops it from that mode-1 list.
      Call(1, s => { s.RestoreLetter(id); return 0; });
      Assert.Contains(id, Folder(1, 3));
      Assert.DoesNotContain(id, Call(1, s => s.GetOutcomingLetterList(1, 0).ReadToEnumerable<GetOutcomingLetterListOutputDto>().Select(l => l.LetterId).ToList()));
   }

   [Fact]
   public void A_letter_to_a_post_reaches_its_holder_who_reads_it_in_that_post()
   {
      // Post 1 goes in through AddLetterRecipient and petrov directly with type 2, so sidorov, who
      // holds post 1, should receive it.
      var id = Call(1, s => { var l = s.NewLetter(0, "Маршрут", "", 0, null, 0, -1, 0, null); s.AddLetterRecipient(l, 1, null); s.AddRecipient(l, 2, 2); s.SendLetter(l); return l; });

      Assert.Contains(id, Folder(3, 2));
      // The post is listed as its holder sidorov with type 1, beside petrov with type 2; sorting
      // makes the check independent of row order.
      Assert.Equal(new[] { ("petrov", 2), ("sidorov", 1) },
         Call(1, s => s.GetLetterRecipients2(id).ReadToEnumerable<GetLetterRecipients2OutputDto>().Select(r => (r.UserLogin, (int)r.LetterRecipientType)).OrderBy(r => r).ToList()));
      Call(3, s => { s.SetLetterRead(id, 1, 1); return 0; });
      var read = Call(1, s => s.GetLetterRecipients(id, 2).ReadToEnumerable<GetLetterRecipientsOutputDto>().ToList());
      // With mode 2 the row under the post name "Технолог" carries the read mark, and the row with
      // an empty role, petrov's, stays unread.
      Assert.Equal(new[] { ("", false), ("Технолог", true) }, read.Select(r => (r.RoleName, r.IsRead)).OrderBy(r => r.Item1).ToList());
      Assert.NotNull(Call(3, s => s.GetLetter(id, 1).ReadToEnumerable<GetLetterOutputDto>().Single().DateTimeRead));

      // Removed by the same pair it was added with: no user (0).
      Call(1, s => { s.DelLetterRecipient(id, 1, 0); return 0; });
      Assert.DoesNotContain(id, Folder(3, 2));
   }

   [Fact]
   public void Letters_are_found_by_pattern_by_the_users_mark_and_by_an_attached_object()
   {
      var (a, b) = Call(1, s =>
      {
         var a = s.NewLetter(0, "Извещение 17", "об изменении", 0, null, 0, -1, 0, null);
         var b = s.NewLetter(0, "Прочее", "", 0, null, 0, -1, 0, null);
         s.NewLetterAttachment(b, "", "Вал", 0, 42, 1, null, null);
         s.NewLetterMark(a, 5, "Важно");
         return (a, b);
      });

      // The pattern is a lower-case regular expression that still finds the capitalised subject
      // "Извещение 17".
      Assert.Equal(new[] { a }, Call(1, s => s.FindLetters("извещение \\d+", 7, 0).ReadToEnumerable<FindLettersOutputDto>().Select(l => l.LetterId).ToList()));
      Assert.Equal(new[] { a }, Call(1, s => s.GetLettersByMark(5, 0).ReadToEnumerable<GetLetterOutputDto>().Select(l => l.LetterId).ToList()));
      // Marks belong to the user who set them, so petrov sees none on letter a.
      Assert.Empty(Call(2, s => s.GetLetterMarks(a).ReadToEnumerable<GetLetterMarksOutputDto>()));
      // Drafts only with mode 1.
      Assert.Empty(Call(1, s => s.GetLettersByObject(1, 42, 0, 0).ReadToEnumerable<GetLetterByObjectOutputDto>()));
      Assert.Equal(new[] { b }, Call(1, s => s.GetLettersByObject(1, 42, 0, 1).ReadToEnumerable<GetLetterByObjectOutputDto>().Select(l => l.LetterId).ToList()));
      var attachment = Assert.Single(Call(1, s => s.GetLetterAttachments(b).ReadToEnumerable<GetLetterAttachmentsOutputDto>().ToList()));
      // The attachment keeps its name, object id 42 and entity type 1, with no icon.
      Assert.Equal(("Вал", 42, 1, (byte[])null), (attachment.AttachmentName, attachment.ObjectId, (int)attachment.AttachmentEntityType, attachment.Icon));
   }

   [Fact]
   public void An_updated_letter_is_sent_anew_unread_and_keeps_what_is_not_given()
   {
      var id = Call(1, s => { var l = s.NewLetter(0, "Тема", "Текст", 0, null, 0, -1, 0, null); s.AddRecipient(l, 2, 1); s.SendLetter(l); return l; });
      Call(2, s => { s.SetLetterRead(id, null, 1); return 0; });

      // A null subject keeps "Тема", while the new body and priority 2 replace the old values.
      Call(1, s => { s.UpdateMessage2(id, null, "Новый текст", 2, null); return 0; });

      var letter = Call(2, s => s.GetLetter(id, 1).ReadToEnumerable<GetLetterOutputDto>().Single());
      // The read mark petrov set before the update is gone afterwards.
      Assert.Equal(("Тема", "Новый текст", 2, (DateTime?)null), (letter.Subject, letter.Body, letter.Priority, letter.DateTimeRead));
   }

   [Fact]
   public void A_process_lists_the_letters_attached_to_it_with_whether_the_author_owns_it()
   {
      // Route 7 is owned by user 1, who also writes the letter, so IsCreator is expected to be
      // true.
      _fixture.Database.Execute("insert into dt_wf.routes (id, name, id_owner) values (7, 'Согласование', 1)");
      // AttachLetterToProcess returns the new letter id as an object, hence the conversion.
      var id = Call(1, s => Convert.ToInt32(s.AttachLetterToProcess(7, null, "Ход работ", "Начато")));

      var letter = Assert.Single(Call(2, s => s.GetCorrespondenceList(7).ReadToEnumerable<GetCorrespondenceListOutputDto>().ToList()));
      Assert.Equal((id, "Ход работ", "ivanov", true), (letter.LetterId, letter.Subject, letter.AuthorLogin, letter.IsCreator));
   }
}
