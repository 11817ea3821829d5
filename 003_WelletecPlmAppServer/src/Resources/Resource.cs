using System.Reflection;

namespace Welletec.Plm.AppServer.Resources;

/// <summary>
/// Facts about the build of the program.
/// </summary>
internal static class Resource
{
   /// <summary>
   /// The short id of the source commit the program was built from: the build adds the commit to
   /// the informational version after a '+'; empty when the build had none.
   /// </summary>
   public static string CommitShortSha { get; } = ReadCommitShortSha();

   private static string ReadCommitShortSha()
   {
      var version = typeof(Resource).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? string.Empty;
      var plus = version.IndexOf('+');
      var commit = plus < 0 ? string.Empty : version[(plus + 1)..];
      return commit.Length > 7 ? commit[..7] : commit;
   }
}
