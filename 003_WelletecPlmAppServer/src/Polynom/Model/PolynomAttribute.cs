namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// A named value of an MDM object; a compound attribute holds attributes of its own.
   /// </summary>
   public class PolynomAttribute : PolynomItem
   {
      public string Name { get; set; }

      public string Value { get; set; }

      public PolynomAttributeCollection Attributes { get; set; }
   }
}
