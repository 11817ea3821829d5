/*
 * Runs a note's whole life through the note contract as user 1, inside a single fixture.Call. The
 * test creates a note with a subscriber and a reply, edits it, sets its state, closes it, changes
 * its subscribers and uploads an attachment. It then reads all of this back and deletes the note
 * together with its reply.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Note;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ContractsB;

/// <summary> Notes on an object, their replies, subscribers and attachments, through the program's INoteContract. </summary>
public sealed class NoteSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void NotesAreWrittenAnsweredFollowedAndDeletedWithTheirReplies()
   {
      // User 2 exists so that he can be subscribed when the note is created and then removed.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.')");
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<INoteContract>();
         // Parent 0 makes a top-level note, as the IdParent 0 checked below shows. The final array
         // subscribes user 2.
         var note = system.CreateNoteExt(1, 258, 0, "", "Проверить размер", true, [2]);
         var reply = system.CreateNote(1, 258, note, "", "Исправлено");
         system.UpdateNote(note, "Проверить размер 10", "a.png");
         system.UpdateNoteState(note, 2);
         system.CloseNote(note);
         system.AddNoteSubscriber(note, 1);
         system.DeleteNoteSubscriber(note, 2);
         var attachment = system.UploadNoteAttachment(note, [1, 2, 3], "Чертёж", "png");

         var notes = system.GetNotes(1, 258).ReadToEnumerable<GetNotesOutputDto>().ToList();
         // A reply is listed after its parent. The state set through UpdateNoteState is 2, and the
         // reply keeps state 0.
         Assert.Equal(new[] { (note, 0, "Проверить размер 10", 2), (reply, note, "Исправлено", 0) },
            notes.Select(n => (n.IdNote, n.IdParent, n.Text, n.State)));
         // NotifySubscribers reads back as 1 from the true passed at creation.
         Assert.Equal(("ivanov", 1, "ivanov"), (notes[0].AuthorName, notes[0].NotifySubscribers, notes[0].WorkedUserName));
         // Closing sets DateClosed to something other than the OLE zero date.
         Assert.NotEqual(DateTime.FromOADate(0), notes[0].DateClosed);
         // User 1 was added and user 2 removed, so exactly one subscriber remains.
         Assert.Equal("ivanov", Assert.Single(system.GetNoteSubscribers(note).ReadToEnumerable<GetNoteSubscribersOutputDto>()).Name);
         var file = Assert.Single(system.GetNoteAttachmentsList(note).ReadToEnumerable<GetNoteAttachmentsOutputDto>());
         // The size reported is the length of the three bytes uploaded.
         Assert.Equal((attachment, "Чертёж", 3L), (file.Id, file.Name, file.Size));
         Assert.Equal(new byte[] { 1, 2, 3 }, system.GetNoteAttachmentBody(attachment));

         system.DeleteNote(note);
         // Deleting the parent note leaves no notes at all, so its reply goes with it.
         Assert.Empty(system.GetNotes(1, 258).ReadToEnumerable<GetNotesOutputDto>());
         // fixture.Call needs a result, so the lambda returns 0.
         return 0;
      });
   }
}
