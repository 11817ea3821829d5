namespace Welletec.Plm.Common.Mapping;

/// <summary> Binds a property to a result column; without a name the property name is the column name. </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class ColumnAttribute : Attribute
{
   public ColumnAttribute(string name = null)
   {
      Name = name;
   }

   public string Name { get; }
}
