namespace Welletec.Plm.Common.Log;

/// <summary> The name of a category of log records, such as "audit.session"; compared without case. </summary>
public readonly record struct Tag(string Name)
{
   public static implicit operator Tag(string name) => new(name);

   public bool Equals(Tag other) => string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);

   public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? "");

   public override string ToString() => Name;
}
