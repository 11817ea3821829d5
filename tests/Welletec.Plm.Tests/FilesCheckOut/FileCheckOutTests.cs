/*
 * Calls IFileContract, ICheckOutContract and IUserReplacementContract directly, without HTTP,
 * through fixture.Call. A call with 1 and a call with 2 act as different users, as the test
 * comments state. NewVersion seeds a version and returns it free of any project. Open starts an
 * empty project and adds versions to it, and CheckIn submits the project's new files and ends it.
 * Each test then checks what the version keeps, or which errors are raised, from the other side.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.CheckOut;
using Welletec.Plm.AppServer.WebApi.DTO.File;
using Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.FilesCheckOut;

/// <summary>
/// The files of versions and the work projects they change in, through the program's IFileContract and ICheckOutContract,
/// in the order the CheckOut and FilesTransfer controllers call them.
/// </summary>
public sealed class FileCheckOutTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary> A new version, found by CheckOut with its type, product and number (the new project's root), then cancelled. </summary>
   private int NewVersion(string product)
   {
      // Every test calls NewVersion, some of them twice, so the user row is inserted with on
      // conflict do nothing.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.') on conflict do nothing");
      fixture.Database.Execute($"insert into dt_objects.versions (type_name, product, version) values ('Деталь', '{product}', '1')");
      // The id is found by checking the version out and reading it back from the locked objects,
      // because the insert does not return it. The project is cancelled straight away so the test
      // starts with the version free.
      return fixture.Call(1, sp =>
      {
         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         var project = (string)checkOut.CheckOut("Деталь", product, "1", 0);
         checkOut.ConnectToCheckOut(project, null);
         // Single requires that the fresh project holds only the one root version.
         var id = checkOut.GetLockedObjects(0).ReadToEnumerable<GetLockedObjectsOutputDto>().Single().IdVersion;
         checkOut.Cancel(null, project, false, out _);
         return id;
      });
   }

   /// <summary> Opens a project of the user with the versions in it, as CheckOutHelper.AddObjectToCheckout does. </summary>
   private static string Open(IServiceProvider sp, params int[] versions)
   {
      var checkOut = sp.GetRequiredService<ICheckOutContract>();
      // CheckOut with empty type, product and number opens a project that holds no object. The
      // loop below then adds the versions one by one.
      var project = (string)checkOut.CheckOut(string.Empty, string.Empty, string.Empty, 0);
      checkOut.ConnectToCheckOut(project, null);
      foreach (var version in versions)
         checkOut.AddToCheckOut(version, true);
      return project;
   }

   /// <summary> Check-in as CheckOutHelper.CheckIn2: the project's new files are submitted, the project ends, its web copies go. </summary>
   private static void CheckIn(IServiceProvider sp, string project)
   {
      var checkOut = sp.GetRequiredService<ICheckOutContract>();
      // Only writable, new files that are not deleted are submitted. Pre-existing, read-only or
      // deleted entries are left out of the id list.
      var ids = checkOut.GetFiles(int.Parse(project)).Where(f => !f.IsReadOnly && !f.Status.IsDeleted && f.Status.IsNew).Select(f => f.Id).ToArray();
      // Finalize together with ContinueCurrentWork is passed here. The ids of the written files
      // come back for the web clean-up.
      var written = checkOut.Submit(null, project, ids, ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);
      // Distinct stops one file from being cleaned up twice when Submit reports it more than once.
      checkOut.CleanUpWeb(written.Select(f => f.Id).Distinct().ToArray());
   }

   [Fact]
   public void FileAddedInProjectIsKeptByTheVersionAfterCheckIn()
   {
      var version = NewVersion("Вал");
      fixture.Call(1, sp =>
      {
         var files = sp.GetRequiredService<IFileContract>();
         var project = Open(sp, version);
         // "чертёж" is six Cyrillic letters of two UTF-8 bytes each, giving the 12 bytes asserted
         // below.
         using (var content = new MemoryStream(Encoding.UTF8.GetBytes("чертёж")))
            files.AddFileWeb(version, new FilePath("docs", "val.txt"), new FileProperties { CreatedAt = new DateTime(2026, 1, 2) }, content);
         var file = Assert.Single(sp.GetRequiredService<ICheckOutContract>().GetFiles(int.Parse(project)));
         // Before check-in the file is a new, writable work file. Its directory "docs" comes back
         // as "docs\".
         Assert.Equal((true, false, 12L, @"docs\", "val.txt"), (file.Status.IsNew, file.IsReadOnly, file.Properties.Size, file.Path.Directory, file.Path.Filename));
         CheckIn(sp, project);
         return 0;
      });
      // A session with no project reads what the version keeps; the project is gone and holds no version any more.
      fixture.Call(2, sp =>
      {
         // The second user, with no project open, reads the content the version now keeps.
         Assert.Equal("чертёж", Encoding.UTF8.GetString((byte[])sp.GetRequiredService<IFileContract>().GetFileById(version, "val.txt", "docs")));
         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         // No locked entry remains for the version, which shows the project no longer holds it.
         Assert.Empty(checkOut.GetLockedObjects(2).ReadToEnumerable<GetLockedObjectsOutputDto>().Where(x => x.IdVersion == version));
         return 0;
      });
   }

   [Fact]
   public void RenameAndDeleteReachTheVersionOnlyWhenSubmitted()
   {
      var version = NewVersion("Корпус");
      // Stores two one-byte files in the version with an empty path. The project works on copies
      // of them.
      fixture.Database.Execute($"insert into dt_objects.files (id_version, name, path, size, content) values ({version}, 'a.txt', '', 1, 'A'), ({version}, 'b.txt', '', 1, 'B')");
      fixture.Call(1, sp =>
      {
         var files = sp.GetRequiredService<IFileContract>();
         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         var project = Open(sp, version);
         // A rename can change both the directory and the name. The out value reports the file as
         // it was before.
         var renamed = files.Rename(version, new FilePath("", "a.txt"), new FilePath("old", "a1.txt"), out var original);
         Assert.Equal(("a.txt", "a1.txt"), (original.Path.Filename, renamed.Path.Filename));
         // A delete returns true and reports the file as deleted.
         Assert.True(files.Delete(version, new FilePath("", "b.txt"), out var deleted));
         Assert.True(deleted.Status.IsDeleted);
         // Deleting a file the version does not have returns false and does not throw.
         Assert.False(files.Delete(version, new FilePath("", "none.txt"), out _));

         // Before the submit the version still has both files; a.txt is held by the user's project.
         var seen = files.CheckFileNameEx("a.txt", "").ReadToEnumerable<CheckFileNameExOutputDto>().Single();
         // IdLock is the project's number and NewName is the pending name, so the lookup reports
         // the rename without applying it.
         Assert.Equal((int.Parse(project), "a1.txt", "ivanov"), (seen.IdLock, seen.NewName, seen.Username));
         // The submit passes no file ids and no options. It still ends the project and applies the
         // rename and the delete to the version.
         checkOut.Submit(null, project, [], ProjectSubmitOptions.None);
         Assert.Equal(string.Empty, checkOut.CurrentCheckOut);
         return 0;
      });
      fixture.Call(2, sp =>
      {
         var files = sp.GetRequiredService<IFileContract>();
         // The renamed file keeps its content "A" under its new directory and name.
         Assert.Equal("A", Encoding.UTF8.GetString((byte[])files.GetFileById(version, "a1.txt", "old")));
         // Reading the deleted b.txt raises PdmException 80.
         Assert.Equal(80, Assert.Throws<PdmException>(() => files.GetFileById(version, "b.txt", "")).ErrorCode);
         // Nothing is found any longer under the old name a.txt.
         Assert.Empty(files.CheckFileNameEx("a.txt", "").ReadToEnumerable<CheckFileNameExOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void VersionIsChangedOnlyInTheProjectThatHoldsIt()
   {
      var version = NewVersion("Крышка");
      // User 1 leaves the project open, so it keeps holding the version.
      fixture.Call(1, sp => Open(sp, version));
      fixture.Call(2, sp =>
      {
         var files = sp.GetRequiredService<IFileContract>();
         using var content = new MemoryStream([1]);
         // No project: edit mode only. Another user's project holds the version: refused.
         Assert.Equal(100, Assert.Throws<PdmException>(() => files.AddFileWeb(version, new FilePath("", "k.txt"), null, content)).ErrorCode);
         // Opens an empty project for user 2, so the failures below come from user 1's hold on the
         // version.
         Open(sp);
         // Adding a version held by another user's project is refused with 53. The next line shows
         // that a file upload into that version is refused with 53 as well.
         Assert.Equal(53, Assert.Throws<PdmException>(() => sp.GetRequiredService<ICheckOutContract>().AddToCheckOut(version, true)).ErrorCode);
         Assert.Equal(53, Assert.Throws<PdmException>(() => files.AddFileWeb(version, new FilePath("", "k.txt"), null, content)).ErrorCode);
         return 0;
      });
   }

   [Fact]
   public void CancelAndResetDropTheWorkCopiesAndFreeTheVersions()
   {
      var top = NewVersion("Узел");
      var part = NewVersion("Винт");
      // Links the part under the top version, so "Through" options and scopes reach it.
      fixture.Database.Execute($"insert into dt_objects.links (parent_id, child_id) values ({top}, {part})");
      fixture.Call(1, sp =>
      {
         var files = sp.GetRequiredService<IFileContract>();
         var checkOut = sp.GetRequiredService<ICheckOutContract>();
         var project = Open(sp, top, part);
         // Creates a work file v.txt in the part while both versions are in the project.
         files.UpFileById(part, "v.txt", "", [7], new DateTime(2026, 3, 4), false);
         // Default gives only the version asked for, while Through also follows the link to the
         // part.
         Assert.Equal(new[] { top }, checkOut.GetSavedObjects(project, [top], CheckOutOptions.Default));
         Assert.Equal(new[] { top, part }, checkOut.GetSavedObjects(project, [top], CheckOutOptions.Through));

         // Reset through the links frees both versions and answers the work copy of v.txt.
         var reset = checkOut.Reset(top, Scope.Through);
         Assert.Equal("v.txt", Assert.Single(reset).Path.Filename);
         Assert.Empty(checkOut.GetLockedObjects(0).ReadToEnumerable<GetLockedObjectsOutputDto>());

         // Adds the part again with false so that w.txt can be added before the cancel.
         checkOut.AddToCheckOut(part, false);
         files.UpFileById(part, "w.txt", "", [8], default, false);
         // The cancel returns true and, through the out value, every work file it dropped, in the
         // order v.txt then w.txt.
         Assert.True(checkOut.Cancel(null, project, false, out var dropped));
         Assert.Equal(new[] { "v.txt", "w.txt" }, dropped.Select(f => f.Path.Filename));
         Assert.Equal(string.Empty, checkOut.CurrentCheckOut);
         // Connecting to a cancelled project is refused with 203, the same code a repeated cancel
         // gets over REST.
         Assert.Equal(203, Assert.Throws<PdmException>(() => checkOut.ConnectToCheckOut(project, null)).ErrorCode);
         // w.txt never reached the version, so reading it raises 80.
         Assert.Equal(80, Assert.Throws<PdmException>(() => files.GetFileById(part, "w.txt", "")).ErrorCode);
         return 0;
      });
   }

   [Fact]
   public void ReplacementSeesTheProjectsOfTheMissingUserAndTheirVersions()
   {
      var version = NewVersion("Шайба");
      var project = fixture.Call(1, sp =>
      {
         var name = Open(sp, version);
         // The new name becomes the project's description, which the replacement search below
         // matches.
         sp.GetRequiredService<ICheckOutContract>().RenameCheckout(name, "Доработка шайбы");
         return int.Parse(name);
      });
      fixture.Call(2, sp =>
      {
         var replacement = sp.GetRequiredService<IUserReplacementContract>();
         // The user-replacement contract, called by the second user, finds the first user's
         // project through the fragment "шайб" of its description. The fragment "вал" finds
         // nothing.
         var found = replacement.GetCheckOutsOfUser("ivanov", "шайб").ReadToEnumerable<GetCheckOutsOfUserOutputDto>().Single();
         Assert.Equal((project, "Доработка шайбы"), (found.Id, found.Description));
         Assert.Empty(replacement.GetCheckOutsOfUser("ivanov", "вал").ReadToEnumerable<GetCheckOutsOfUserOutputDto>());
         var held = replacement.GetCheckOutLockedObjects(project).ReadToEnumerable<GetCheckOutLockedObjectsOutputDto>().Single();
         // The project's locked object is reported with the version id, its product as Name and
         // its number as Version.
         Assert.Equal((version, "Шайба", "1"), (held.Id, held.Name, held.Version));
         return 0;
      });
   }
}
