namespace Welletec.Plm.Common.Mapping;

/// <summary> A column bound like <see cref="ColumnAttribute"/> whose value may be NULL. </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class ColumnNullableAttribute : ColumnAttribute
{
   public ColumnNullableAttribute(string name = null) : base(name)
   {
   }
}
