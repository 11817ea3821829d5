namespace Welletec.Plm.Common.Log;

/// <summary>
/// Lets through the tags named in the include list and not in the exclude list. Lists hold names separated
/// by spaces, commas or semicolons; "*" stands for every tag and "audit.*" for every tag that starts with "audit.".
/// </summary>
public sealed class TagFilter(string include, string exclude)
{
   private readonly string[] _include = Split(include);
   private readonly string[] _exclude = Split(exclude);

   public bool IsEnabled(Tag tag) => Matches(_include, tag.Name) && !Matches(_exclude, tag.Name);

   private static string[] Split(string list) =>
      (list ?? "").Split([' ', ',', ';', '\t'], StringSplitOptions.RemoveEmptyEntries);

   private static bool Matches(string[] patterns, string name) => patterns.Any(p => p.EndsWith('*')
      ? name.StartsWith(p[..^1], StringComparison.OrdinalIgnoreCase)
      : string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
}
