using Welletec.Plm.AppServer.Import;
using Xunit;

namespace Welletec.Plm.Tests.Import;

/// <summary>
/// The import checks its controller between operations: a pause holds it there until it is resumed, a cancel ends it,
/// and an ended import takes no more pause, resume or cancel.
/// </summary>
public sealed class ImportControllerTests
{
   [Fact]
   public async Task Pause_HoldsTheImportUntilResumed_CancelEndsIt()
   {
      var controller = new ImportController();
      Assert.True(controller.Pause());
      var held = Task.Run(controller.HandleLifecycle);
      await Task.Delay(200);
      Assert.False(held.IsCompleted);
      Assert.True(controller.Resume());
      await held;

      controller.Pause();
      var cancelled = Task.Run(controller.HandleLifecycle);
      Assert.True(controller.Cancel());
      await Assert.ThrowsAsync<OperationCanceledException>(() => cancelled);
      controller.Finish(ImportState.Error);
      Assert.False(controller.Resume());
   }
}
