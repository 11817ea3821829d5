using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Common
{
   /// <summary> Pairs compared item by item, each with its own comparer. </summary>
   public static class ValueTupleComparer
   {
      public static IEqualityComparer<(T1, T2)> Create<T1, T2>( IEqualityComparer<T1> first, IEqualityComparer<T2> second ) => new Comparer<T1, T2>( first, second );

      private sealed class Comparer<T1, T2>( IEqualityComparer<T1> first, IEqualityComparer<T2> second ) : IEqualityComparer<(T1, T2)>
      {
         public bool Equals( (T1, T2) x, (T1, T2) y ) => first.Equals( x.Item1, y.Item1 ) && second.Equals( x.Item2, y.Item2 );

         public int GetHashCode( (T1, T2) obj ) =>
            System.HashCode.Combine( obj.Item1 is null ? 0 : first.GetHashCode( obj.Item1 ), obj.Item2 is null ? 0 : second.GetHashCode( obj.Item2 ) );
      }
   }

   /// <summary> The special characters of the metadata (their code and the text standing for them). </summary>
   public static class SpecCharactersExtensions
   {
      /// <summary> Each character of the table replaced by its text; null stays null. </summary>
      public static string ReplaceNonPrintCharacters( this string text, IEnumerable<(int CharCode, string Substitute)> characters )
      {
         if ( string.IsNullOrEmpty( text ) )
            return text;
         foreach ( var (code, substitute) in characters )
            text = text.Replace( ( (char)code ).ToString(), substitute ?? "" );
         return text;
      }
   }
}
