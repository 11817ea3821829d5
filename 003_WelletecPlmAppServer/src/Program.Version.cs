using System.Reflection;

public partial class Program
{
   /// <summary> The program's version, as the audit log folder names it. </summary>
   public static Version GetVersion() => Assembly.GetExecutingAssembly().GetName().Version ?? new Version();
}
