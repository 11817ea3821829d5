namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// A node of an object read from the MDM service: an object or one of its attributes.
   /// </summary>
   public abstract class PolynomItem
   {
   }
}
