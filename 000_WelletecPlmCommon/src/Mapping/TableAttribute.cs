namespace Welletec.Plm.Common.Mapping;

/// <summary> Marks a class as a row of a result table. </summary>
[AttributeUsage(AttributeTargets.Class)]
public class TableAttribute : Attribute
{
}
