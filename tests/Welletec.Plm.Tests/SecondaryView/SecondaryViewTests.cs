/*
 * Tests the secondary-view, file-manager, zip-upload and download services directly through
 * fixture.Call, which runs each call as user 1 or user 2 in its own scope. NewVersion gives each
 * test a fresh document, taken from a static counter, in the database the tests share. ServerFile
 * writes annotation text to a temp file whose path is handed to the annotation calls. Revisions
 * reads a document's revision list as DTOs. The file-manager tests open a checkout and cancel it
 * at the end, so each work copy exists only within that call.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.SecondaryView;

/// <summary> The secondary views, the file manager and the downloads of the program, as the SecondaryView and Downloads controllers call them. </summary>
public sealed class SecondaryViewTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// The first id handed out is 2001. Interlocked keeps ids distinct even if calls overlap.
   /// </summary>
   private static int _next = 2000;

   private int NewVersion()
   {
      // The users are inserted with "on conflict do nothing" so that every call can repeat this
      // insert, and the revision assertions read these names.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', ''), (2, 2, 'petrov', '') on conflict do nothing");
      var id = Interlocked.Increment(ref _next);
      fixture.Database.Execute($"insert into dt_objects.versions (id, type_name, product, version) values ({id}, 'Чертёж', 'П{id}', '1')");
      return id;
   }

   private static string ServerFile(string text)
   {
      // A Guid name gives each call a new file. The file is not deleted afterwards.
      var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".c3dcomment");
      File.WriteAllText(path, text);
      return path;
   }

   private GetSecondaryViewRevisionsOutputDto[] Revisions(int document) =>
      fixture.Call(1, sp => sp.GetRequiredService<ISecondaryViewContract>().GetSecondaryViewRevisions(document).ReadToEnumerable<GetSecondaryViewRevisionsOutputDto>().ToArray());

   [Fact]
   public void An_annotation_is_one_a_user_under_its_revision_and_goes_with_the_view()
   {
      var document = NewVersion();
      // Annotating a document that has no saved view throws PdmException with error code 98.
      Assert.Equal(98, Assert.Throws<PdmException>(() =>
         fixture.Call(1, sp => { sp.GetRequiredService<ISecondaryViewContract>().SaveAnnotationFile(document, ServerFile("a")); return 0; })).ErrorCode);

      var view = fixture.Call(1, sp =>
      {
         var views = sp.GetRequiredService<ISecondaryViewContract>();
         var saved = views.SaveSecondaryView(document, "v.pdf", new FileProperties(), new MemoryStream([1]));
         views.SaveAnnotationFile(document, ServerFile("first"));
         // A second annotation by the same user replaces the first: only "second" is read back
         // below.
         views.SaveAnnotationFile(document, ServerFile("second"));
         return saved.Id;
      });
      // User 2 annotates through the view's id and gets an annotation of his own.
      fixture.Call(2, sp => { sp.GetRequiredService<ISecondaryViewContract>().UpdateAnnotationFile(view, ServerFile("other")); return 0; });

      var revisions = Revisions(document);
      // The view lists the users who annotated it, joined by ", ".
      Assert.Equal("ivanov, petrov", revisions.Single(r => r.Id == view).UsersAnnotatedBy);
      var annotation = revisions.Single(r => r.ParentId == view && r.UserName == "ivanov");
      // The three revisions are the view plus one annotation per user.
      Assert.Equal(3, revisions.Length);
      // Result blocks on the asynchronous read inside the call.
      var content = fixture.Call(1, sp => sp.GetRequiredService<ISecondaryViewFileProvider>()
         .GetContent(sp.GetRequiredService<ISecondaryViewContract>().GetRevision(annotation.Id), default).Result);
      Assert.Equal("second", new StreamReader(content).ReadToEnd());

      fixture.Call(1, sp => { sp.GetRequiredService<ISecondaryViewContract>().DeleteSecondaryViewRevision(document, view); return 0; });
      // Deleting the view also removes its annotations, so the list is empty.
      Assert.Empty(Revisions(document));
   }

   [Fact]
   public void A_view_locked_by_one_user_is_refused_to_another_until_he_frees_it()
   {
      var document = NewVersion();
      void Lock(int user, bool isLock) => fixture.Call(user, sp => { sp.GetRequiredService<ISecondaryViewContract>().SetViewLock(document, isLock); return 0; });

      Lock(1, true);
      // Locking again by the user who holds the lock succeeds.
      Lock(1, true);
      Assert.ThrowsAny<Exception>(() => Lock(2, true));
      // An unlock by user 2 does not throw, but it does not free user 1's lock, as the next call
      // shows.
      Lock(2, false);
      Assert.ThrowsAny<Exception>(() => Lock(2, true));
      Lock(1, false);
      // Once user 1 has unlocked, user 2 can take the lock.
      Lock(2, true);
   }

   [Fact]
   public void The_info_about_views_is_the_latest_revision_of_each_document_that_has_one()
   {
      int first = NewVersion(), second = NewVersion(), none = NewVersion();
      var latest = fixture.Call(1, sp =>
      {
         var views = sp.GetRequiredService<ISecondaryViewContract>();
         // Null file properties are accepted here.
         views.SaveSecondaryView(first, "a.pdf", null, new MemoryStream([1]));
         var saved = views.SaveSecondaryView(first, "b.PNG", null, new MemoryStream([2]));
         views.SaveSecondaryView(second, "c.pdf", null, new MemoryStream([3]));
         return saved.Id;
      });

      var info = fixture.Call(1, sp => sp.GetRequiredService<ISecondaryViewContract>().GetInfoAboutSecondaryViews([first, second, none])
         .ReadToEnumerable<GetInfoAboutSecondaryViewsOutputDto>().ToArray());
      // The document without a view gets no row, and the other two come back in the order they
      // were asked for.
      Assert.Equal([first, second], info.Select(i => i.DocumentId));
      // The later of the first document's two views is reported, and its extension reads back in
      // lower case.
      Assert.Equal((latest, "png"), (info[0].RevisionId, info[0].Extension));
      // The second view of the same document is revision number "2".
      Assert.Equal("2", Revisions(first).Single(r => r.Id == latest).Number);
   }

   [Fact]
   public void A_file_is_prepared_for_download_when_the_clients_copy_differs_and_from_the_sessions_work_copy()
   {
      var document = NewVersion();
      fixture.Database.Execute($@"insert into dt_objects.files (id_version, name, path, size, content) values ({document}, 'a.txt', 'docs\', 1, '\x01')");
      var path = new FilePath("docs", "a.txt");
      fixture.Call(1, sp =>
      {
         var files = sp.GetRequiredService<IFileManager>();
         // With no client properties, the file has to be prepared, and the stored copy comes out.
         Assert.True(files.PrepareForExtraction(document, path, null, ExtractFileToTempOptions.Default, out PdmFile stored));
         // When the client's properties equal the stored file's, nothing is prepared and the call
         // returns false.
         Assert.False(files.PrepareForExtraction(document, path, stored.Properties, ExtractFileToTempOptions.Default, out PdmFile _));
         Assert.True(files.PrepareForExtraction(document, path, null, ExtractFileToWorkOptions.Default, out PdmProjectFile outside));
         // Outside a checkout, the work copy is read-only.
         Assert.True(outside.IsReadOnly);

         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         var project = (string)checkOut.CheckOut(string.Empty, string.Empty, string.Empty, 0);
         checkOut.ConnectToCheckOut(project, null);
         checkOut.AddToCheckOut(document, true);
         // Writes new bytes into the document's file within the checkout.
         sp.GetRequiredService<IFileContract>().AddFileWeb(document, path, null, new MemoryStream([9, 9]));
         // Even though the client holds the stored properties, the work copy has changed, so it is
         // prepared again, and now as writable.
         Assert.True(files.PrepareForExtraction(document, path, stored.Properties, ExtractFileToWorkOptions.Default, out PdmProjectFile work));
         Assert.False(work.IsReadOnly);
         // The work copy holds the new bytes while the stored copy keeps its original byte; Get
         // returns a MemoryStream for both.
         Assert.Equal(new byte[] { 9, 9 }, ((MemoryStream)files.Get(work)).ToArray());
         Assert.Equal(new byte[] { 1 }, ((MemoryStream)files.Get(stored)).ToArray());
         // Cancelling the checkout ends the project opened for this test.
         checkOut.Cancel(null, project, false, out _);
         return 0;
      });
   }

   [Fact]
   public void The_zips_entries_named_by_the_versions_files_become_their_new_content_in_the_project()
   {
      var document = NewVersion();
      fixture.Database.Execute($@"insert into dt_objects.files (id_version, name, path, size, content) values ({document}, 'a.txt', 'docs\', 1, '\x01')");
      using var zip = new MemoryStream();
      // The stream is left open so that it can be read after the archive is written. The entry
      // names use a forward slash.
      using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
         foreach (var name in new[] { "docs/a.txt", "other.txt" })
            using (var entry = archive.CreateEntry(name).Open())
               entry.Write([5, 6]);
      // The stream is rewound so that the upload reads the archive from its start.
      zip.Position = 0;
      fixture.Call(1, sp =>
      {
         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         var project = (string)checkOut.CheckOut(string.Empty, string.Empty, string.Empty, 0);
         checkOut.ConnectToCheckOut(project, null);
         checkOut.AddToCheckOut(document, true);
         // Only the name that is both requested (backslash form) and present in the zip is
         // unpacked. "b.txt" is not in the zip, and "other.txt" was not requested.
         var unpacked = sp.GetRequiredService<IZipFileUploadService>().UploadFilesInZipStream(zip, [@"docs\a.txt", "b.txt"], document, default).Result;
         Assert.Equal(new[] { @"docs\a.txt" }, unpacked);
         // The file now holds the zip entry's bytes.
         Assert.Equal(new byte[] { 5, 6 }, (byte[])sp.GetRequiredService<IFileContract>().GetFileById(document, "a.txt", "docs"));
         checkOut.Cancel(null, project, false, out _);
         return 0;
      });
   }

   [Fact]
   public async Task A_closed_download_is_refused()
   {
      var downloads = fixture.Call(1, sp => sp.GetRequiredService<IDownloadsService>());
      // A session can be created from a file description alone, without content.
      var id = downloads.CreateSession(new PdmFile { Path = new FilePath("", "a.txt") });
      Assert.Equal("a.txt", downloads.GetProperties(id).Path.Filename);
      await downloads.CloseSession(id, default);
      // After the session is closed, activating it throws PdmException with error code 320.
      Assert.Equal(320, Assert.Throws<PdmException>(() => downloads.Activate(id)).ErrorCode);
   }
}
