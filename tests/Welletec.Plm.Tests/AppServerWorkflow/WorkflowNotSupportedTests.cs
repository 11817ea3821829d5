/*
 * Starts the full program host and checks that the legacy ConnectWorkFlowOnDb call on the
 * not-supported contract throws a PdmException with error code 9000 and a message naming the
 * method.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class WorkflowNotSupportedTests
{
   [Fact]
   public void LegacyWorkflowMethodIsRefusedByName()
   {
      using var factory = new AppServerFactory();
      using var scope = factory.Services.CreateScope();
      var contract = scope.ServiceProvider.GetRequiredService<INotSupportedContract>();

      var error = Assert.Throws<PdmException>(() => contract.ConnectWorkFlowOnDb("127.0.0.1", "user", "secret"));
      Assert.Equal(9000, error.ErrorCode);
      Assert.Equal("Метод ConnectWorkFlowOnDb не поддерживается.", error.Message);
   }
}
