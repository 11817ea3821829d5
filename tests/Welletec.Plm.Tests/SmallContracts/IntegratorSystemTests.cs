/*
 * Seeds one link between two versions, a file of the child version and an integration use case,
 * then drives IIntegratorContract as user 1 inside fixture.Call. It checks the form of the service
 * URL. It sets a file status for the triple of link, file and use case, and reads that status back
 * through GetOpenedFiles and GetFileStatus. A last call as user 2 shows that the opened files are
 * listed only for the user who set them.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Integrator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.SmallContracts;

/// <summary> The integrator service's address and the statuses of files of links' documents, through the program's IIntegratorContract. </summary>
public sealed class IntegratorSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void FileStatusesAreKeptByLinkFileAndUseCaseAndListedForTheirUser()
   {
      // Link 61 joins version 51 as parent to version 52 as child, and file 71 belongs to version
      // 52, so the opened-file row takes its parent product from 51 and its product from 52. Its
      // link type comes from link type 1.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov'), (2, 2, 'petrov');
         insert into md_types.types (id, name) values (1, 'Сборка'), (2, 'Чертёж');
         insert into md_types.link_types (id, name) values (1, 'Документация');
         insert into md_integration.proxies (id, name) values (1, 'CAD');
         insert into md_integration.use_cases (id, id_proxy, id_document) values (3, 1, 2);
         insert into dt_objects.versions (id, type_name, product, version) values (51, 'Сборка', 'СБ-5', '1'), (52, 'Чертёж', 'СБ-5 СБ', '1');
         insert into dt_objects.links (id, parent_id, child_id, id_link_type) values (61, 51, 52, 1);
         insert into dt_objects.files (id, id_version, name, file_name) values (71, 52, 'СБ-5.cdw', 'C:\w\СБ-5.cdw')
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IIntegratorContract>();
         // Only the URL's form is checked: an http scheme, any host without a slash, and port 9096
         // at the very end.
         Assert.Matches("^http://[^/]+:9096$", system.GetIntegratorServiceUrl());
         // Arguments, going by the reads below: link, file, use case and status. With status 1 the
         // file is listed as opened; after status 2 it is not.
         system.SetFileStatus(61, 71, 3, 1);
         var opened = Assert.Single(system.GetOpenedFiles(1).ReadToEnumerable<GetOpenedFilesOutputDto>());
         Assert.Equal((61, "Документация", "СБ-5", "СБ-5 СБ", "СБ-5.cdw", 3), (opened.IdLink, opened.LinkType, opened.ParentProduct, opened.Product, opened.FileName, opened.IdUseCase));
         system.SetFileStatus(61, 71, 3, 2);
         // Exactly one row comes back for the triple, holding 2, so the second SetFileStatus
         // replaced the first row and did not add another.
         Assert.Equal(2, Assert.Single(system.GetFileStatus(61, 71, 3).ReadToEnumerable<GetFileStatusOutputDto>()).Status);
         Assert.Empty(system.GetOpenedFiles(1).ReadToEnumerable<GetOpenedFilesOutputDto>());
         return 0;
      });
      // The files are listed for the user who gave them their status.
      Assert.Empty(fixture.Call(2, sp => sp.GetRequiredService<IIntegratorContract>().GetOpenedFiles(2).ReadToEnumerable<GetOpenedFilesOutputDto>()));
   }
}
