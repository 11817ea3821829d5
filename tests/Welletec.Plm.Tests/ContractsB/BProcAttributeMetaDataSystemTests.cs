/*
 * Exercises the business-process attribute contract straight from the service provider, as user 1
 * inside fixture.Call. The test creates two attributes, changes the name, list and list-only flag
 * of one of them, lists all attributes, deletes the changed one and lists them again.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ContractsB;

/// <summary> The business processes' attributes, as the program's IBProcAttributeMetaDataContract keeps them. </summary>
public sealed class BProcAttributeMetaDataSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void AttributesAreCreatedChangedListedAndDeleted()
   {
      var (afterUpdate, afterDelete) = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IBProcAttributeMetaDataContract>();
         var kept = system.NewBProcAttribute("Срок", 3, null, false);
         var changed = system.NewBProcAttribute("Важность", 1, "низкая\nвысокая", false);
         // The second attribute is renamed and changed to accept list items only.
         system.UpdateBProcAttribute(changed, "Приоритет", 1, "низкая\nвысокая", true);
         var afterUpdate = system.GetBProcAttributes().ReadToEnumerable<GetBProcAttributesOutputDto>().ToList();
         system.DeleteBProcAttribute(changed);
         return (afterUpdate, system.GetBProcAttributes().ReadToEnumerable<GetBProcAttributesOutputDto>().Select(a => a.Id).ToList());
      });

      // Attributes are listed by name, so the renamed one comes first. A null list reads back as
      // an empty string, and the list-only flag reads back as 1 or 0.
      Assert.Equal(new[] { ("Приоритет", "низкая\nвысокая", 1), ("Срок", "", 0) },
         afterUpdate.Select(a => (a.Name, a.List, a.OnlyListItems)));
      Assert.Equal((BusinessProcessAttributeTypes)3, afterUpdate[1].AttrType);
      // After the deletion only the kept attribute's id is left.
      Assert.Equal(afterUpdate[1].Id, Assert.Single(afterDelete));
   }
}
