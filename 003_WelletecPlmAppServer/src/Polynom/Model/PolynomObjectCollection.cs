/*
 * Holds an MDM object's child objects; each new collection starts with an empty list.
 */
namespace Welletec.Plm.AppServer.Polynom
{
   public class PolynomObjectCollection
   {
      public List<PolynomObject> List { get; set; } = new List<PolynomObject>();
   }
}
