/*
 * Exercises the data a process carries through IBPContract on the workflow fixture's database.
 * Each test seeds rows with SQL, runs its calls inside fixture.Call as the given user id, returns
 * the results as a tuple and asserts on them outside. The tests cover attaching documents, setting
 * and clearing variables and the blob, writing attribute values and reaching the variables of
 * ancestor processes. Each test keeps its own ids because the class fixture, and so its database,
 * is shared by all the tests in the class.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.BPSystem;

/// <summary> What a process holds: documents, variables, its blob and attributes' values. </summary>
public sealed class BPSystemDataTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void DocumentsAttachWhenTheirVersionExists()
   {
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (51, 51, 'kuznetsov');
         insert into dt_objects.versions (id, type_name, product, version) values (51, 'Деталь', 'Болт', '1'), (52, 'Сборка', 'Узел', '2');
         insert into dt_wf.routes (id, name, id_owner, pdm_id) values (50, 'С документами', 51, 52);
         """);
      // The batch call takes pairs of version id and parent id and reports on each row: 51 exists
      // and gets error code 0, 99 does not and gets 1. The single AddBPDocument on the missing
      // version 98 throws instead.
      var (added, list, attached, refused) = fixture.Call(51, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         return (bp.AddBPDocuments(50, [new object[] { 51, 7 }, new object[] { 99, null }]).ReadToEnumerable<AddBPDocumentsOutputDto>().ToList(),
            bp.GetAttachDocumentListIntoProcess(50).ReadToEnumerable<GetAttachDocumentListIntoProcessOutputDto>().ToList(),
            bp.GetBPAttachedObjects(50, 0, "").ReadToEnumerable<GetBPAttachedObjectsOutputDto>().ToList(),
            Record.Exception(() => bp.AddBPDocument(50, 98, 0)));
      });

      Assert.Equal([(51, 0), (99, 1)], added.Select(a => (a.ObjectId, a.ErrorCode)));
      Assert.Equal((51, (int?)7), (Assert.Single(list).Id, list[0].ParentObjectId));
      // The attached objects list the route's main object 52 with no user, and the added document
      // 51 with the user who added it.
      Assert.Equal([(ObjectAttachmentTypes.Main, 52, (int?)null), (ObjectAttachmentTypes.Route, 51, 51)],
         attached.Select(a => (a.AttachmentType, a.Id.Value, a.UserId)));
      Assert.NotNull(refused);

      // Attached 52 too: the user reads 52, holds nothing on 51.
      fixture.Database.Execute("""
         insert into dt_wf.route_docs (id_route, id_version) values (50, 52);
         insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) values (52, 0, 51, 1);
         """);
      // Only 51 counts: the user holds a read right on 52 and none on 51.
      Assert.Equal(1, fixture.Call(51, sp => sp.GetRequiredService<IBPContract>().GetInvisibleAttachedObjToProcess(50)));
   }

   [Fact]
   public void EmptyValueRemovesVariableAndNullRemovesBlob()
   {
      fixture.Database.Execute("insert into dt_wf.routes (id, name) values (60, 'С переменными')");
      var (set, removed, blob, noBlob) = fixture.Call(1, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         bp.SetVariable(60, "Срок", 5, true);
         var set = bp.GetBPVariables([60]).ReadToEnumerable<GetBPVariableOutputDto>().ToList();
         // Names match regardless of case, and an empty value removes the variable rather than
         // storing an empty string, so the later read finds nothing.
         bp.SetVariable(60, "срок", "", false);
         bp.SetBPBlobVariable(60, [1, 2, 3]);
         var blob = bp.GetBPBlobVariable(60).ReadToEnumerable<GetBPBlobVariableOutputDto>().Single().Value;
         bp.SetBPBlobVariable(60, null);
         return (set, bp.GetBPVariables([60]).ReadToEnumerable<GetBPVariableOutputDto>().ToList(), blob,
            bp.GetBPBlobVariable(60).ReadToEnumerable<GetBPBlobVariableOutputDto>().ToList());
      });

      Assert.Equal(("Срок", "5", true), (Assert.Single(set).Name, set[0].Value, set[0].AllowChangeValueFromChild));
      Assert.Empty(removed);
      Assert.Equal([1, 2, 3], blob);
      Assert.Empty(noBlob);
   }

   [Fact]
   public void AttributeValueNeedsAKnownAttributeAndAProcessNotLockedByAnother()
   {
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (71, 71, 'belov');
         insert into dt_wf.bproc_attributes (id, name, attr_type) values (71, 'Приоритет', 1);
         insert into dt_wf.routes (id, name, locked_by) values (70, 'С атрибутами', 71);
         """);
      var (values, unknown, locked) = fixture.Call(72, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         // User 72 writes while user 71 holds the lock. With 0 as the last argument the write goes
         // through, and the lower-case name still finds the attribute; with 1 the write is
         // refused.
         bp.SetBProcAttrValue(70, "приоритет", "высокий", 0);
         return (bp.GetBProcAttrValues(70).ReadToEnumerable<GetBProcAttrValuesOutputDto>().ToList(),
            Record.Exception(() => bp.SetBProcAttrValue(70, "Срок", "1", 0)),
            Record.Exception(() => bp.SetBProcAttrValue(70, "Приоритет", "низкий", 1)));
      });

      Assert.Equal((71, "Приоритет", "высокий"), (Assert.Single(values).Id, values[0].Name, values[0].Value));
      Assert.NotNull(unknown);
      Assert.NotNull(locked);
   }

   [Fact]
   public void ChildReachesItsAncestorsVariablesUnlessTheyAreReadOnlyForIt()
   {
      // 82 is the child of 81, the child of 80.
      fixture.Database.Execute("""
         insert into dt_wf.routes (id, name) values (80, 'Корень');
         insert into dt_wf.routes (id, name, parent_id_route) values (81, 'Родитель', 80), (82, 'Дочерний', 81);
         insert into dt_wf.bproc_variables (id_route, name, value, read_only) values (80, 'Итог', 'нет', false), (81, 'Срок', '3', true);
         """);
      var (count, root, refused, changed) = fixture.Call(1, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         var count = bp.GetParentCount(82);
         // Level 1 is the parent 81 and level 2 the grandparent 80; the variable name is matched
         // regardless of case.
         var root = bp.GetParentVar(82, 2, "итог");
         // The variable on 81 is read-only, so writing it from the child throws.
         var refused = Record.Exception(() => bp.SetParentVar(82, 1, "Срок", "5"));
         bp.SetParentVar(82, 2, "Итог", "да");
         return (count, root, refused, bp.GetVariable(80, "Итог"));
      });

      Assert.Equal((2, "нет", "да"), ((int)count, (string)root, (string)changed));
      Assert.NotNull(refused);
   }
}
