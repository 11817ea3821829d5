namespace Welletec.Plm.DataPacket;

/// <summary> How one column is packed: long data (memo/blob), Unicode text, or values of another type. </summary>
public class ColumnPackOptions
{
   public ColumnPackOptions(string name, bool? isLong = null, bool? isUnicode = null)
   {
      Name = name;
      IsLong = isLong;
      IsUnicode = isUnicode;
   }

   public string Name { get; }

   public bool? IsLong { get; set; }

   public bool? IsUnicode { get; set; }

   /// <summary> When set, the column's values are converted to this type and packed as it (e.g. Guid from text). </summary>
   public Type ValueType { get; set; }
}
