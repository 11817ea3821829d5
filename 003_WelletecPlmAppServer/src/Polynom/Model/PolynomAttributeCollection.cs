/*
 * The list PolynomApi.GetObject fills with an MDM object's properties, one attribute each.
 */
namespace Welletec.Plm.AppServer.Polynom
{
   public class PolynomAttributeCollection
   {
      public List<PolynomAttribute> List { get; set; } = new List<PolynomAttribute>();
   }
}
