namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// An MDM object: its class, its attributes and its child objects.
   /// </summary>
   public class PolynomObject : PolynomItem
   {
      public string ClassId { get; set; }

      public PolynomAttributeCollection Attributes { get; set; } = new PolynomAttributeCollection();

      public PolynomObjectCollection Objects { get; set; } = new PolynomObjectCollection();

      /// <summary> The object of the MDM library it was read from. </summary>
      public object ApiObject { get; set; }
   }
}
