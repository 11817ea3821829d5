namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// What the services share: the kinds of org-structure unit a mode names.
   /// </summary>
   public static class ServiceHelper
   {
      /// <summary> The unit a mode asks about: a department (0) or a position (1). </summary>
      public enum Mode
      {
         Departament,
         Position
      }
   }
}
