/*
 * Checks that CommandManager picks the command class for a message's event type, trims and
 * validates the command's data, and returns an error result for an event type with no command
 * class. Init is called before the first CreateCommand.
 */
using Welletec.Plm.AppServer.SSO.DomainModel.Commands;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class SsoCommandTests
{
   [Fact]
   public void MessageIsDispatchedToTheCommandOfItsEventType()
   {
      CommandManager.Init();

      var created = CommandManager.CreateCommand(new MessageBodyDto
      {
         Type = MQEventTypes.RegisterRole,
         Data = """{ "id": "3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b", "name": "  Конструктор  " }"""
      });
      var command = Assert.IsType<RegisterRoleCommand>(created.Value);
      // The name is stored without its surrounding spaces.
      Assert.Equal("Конструктор", command.Data.Name);

      var invalid = CommandManager.CreateCommand(new MessageBodyDto
      {
         Type = MQEventTypes.RegisterRole, Data = """{ "id": "3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b", "name": "   " }"""
      });
      // A name of spaces only fails validation, and the error names the event and its type number
      // before the validation message.
      Assert.StartsWith("Для события \"RegisterRole\" с Type = 301: ", invalid.Error);
      Assert.Contains("Название роли является обязательным", invalid.Error);

      // SetUserSSOGuid has no command class, so the result is an error rather than an exception.
      var unknown = CommandManager.CreateCommand(new MessageBodyDto { Type = MQEventTypes.SetUserSSOGuid, Data = "{}" });
      Assert.EndsWith("не определён объект для создания команды", unknown.Error);
   }
}
