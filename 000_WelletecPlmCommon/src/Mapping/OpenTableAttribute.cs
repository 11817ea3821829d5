namespace Welletec.Plm.Common.Mapping;

/// <summary> Marks a class as a row of a result table that may carry columns the class does not name. </summary>
[AttributeUsage(AttributeTargets.Class)]
public class OpenTableAttribute : Attribute
{
}
