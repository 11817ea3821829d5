namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
   /// <summary>
   /// An entity of the SSO model stored in the database (a user, a unit); its Id is the database id, set by its
   /// repository once the entity is read or created.
   /// </summary>
   public abstract class AggregateRoot
   {
      public int Id { get; internal set; }
   }
}
