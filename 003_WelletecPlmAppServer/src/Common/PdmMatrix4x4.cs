using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Welletec.Plm.AppServer.Common
{
   /// <summary>
   /// The placement of a link entry in its parent (CAD placement): a 4x4 matrix written as its 16 numbers row by row
   /// (invariant culture, separated by spaces or ';'); an empty placement is the identity. A point is a row vector, so a
   /// placement below a path is entry × parent × ... × root.
   /// </summary>
   public sealed class PdmMatrix4x4
   {
      private readonly double[] _m;

      private PdmMatrix4x4( double[] m ) => _m = m;

      public PdmMatrix4x4( string placement ) => _m = Parse( placement ) ?? throw Error.ThrowPlacementValidationError( placement );

      public static PdmMatrix4x4 Identity => new( [1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1] );

      private static double[] Parse( string placement )
      {
         if ( string.IsNullOrWhiteSpace( placement ) )
            return Identity._m;
         var parts = placement.Split( [' ', ';', '\t', '\r', '\n'], StringSplitOptions.RemoveEmptyEntries );
         var m = new double[16];
         return parts.Length == 16 && parts.Select( ( p, i ) => double.TryParse( p, NumberStyles.Float, CultureInfo.InvariantCulture, out m[i] ) ).All( ok => ok )
            ? m : null;
      }

      public static bool Check( string placement ) => Parse( placement ) != null;

      /// <summary> The product of the placements in their order (the first is the innermost). </summary>
      public static PdmMatrix4x4 MultiPly( IEnumerable<string> placements ) =>
         placements.Aggregate( Identity, ( product, placement ) => product.MultiPly( new PdmMatrix4x4( placement ) ) );

      public PdmMatrix4x4 MultiPly( PdmMatrix4x4 other )
      {
         var r = new double[16];
         for ( var i = 0; i < 4; i++ )
            for ( var j = 0; j < 4; j++ )
               for ( var k = 0; k < 4; k++ )
                  r[i * 4 + j] += _m[i * 4 + k] * other._m[k * 4 + j];
         return new PdmMatrix4x4( r );
      }

      /// <summary> The inverse by Gauss-Jordan elimination; a singular matrix is not a placement (error 601). </summary>
      public PdmMatrix4x4 InverseMatrix()
      {
         var a = (double[])_m.Clone();
         var inv = (double[])Identity._m.Clone();
         for ( var c = 0; c < 4; c++ )
         {
            var p = Enumerable.Range( c, 4 - c ).OrderByDescending( r => Math.Abs( a[r * 4 + c] ) ).First();
            if ( Math.Abs( a[p * 4 + c] ) < 1e-12 )
               return Error.ThrowPlacementValidationError( ToString() );
            for ( var k = 0; k < 4; k++ )
            {
               (a[c * 4 + k], a[p * 4 + k]) = (a[p * 4 + k], a[c * 4 + k]);
               (inv[c * 4 + k], inv[p * 4 + k]) = (inv[p * 4 + k], inv[c * 4 + k]);
            }
            var d = a[c * 4 + c];
            for ( var k = 0; k < 4; k++ )
            {
               a[c * 4 + k] /= d;
               inv[c * 4 + k] /= d;
            }
            for ( var r = 0; r < 4; r++ )
            {
               var f = a[r * 4 + c];
               if ( r == c || f == 0 )
                  continue;
               for ( var k = 0; k < 4; k++ )
               {
                  a[r * 4 + k] -= f * a[c * 4 + k];
                  inv[r * 4 + k] -= f * inv[c * 4 + k];
               }
            }
         }
         return new PdmMatrix4x4( inv );
      }

      public override string ToString() => string.Join( " ", _m.Select( x => Math.Round( x, 10 ).ToString( "R", CultureInfo.InvariantCulture ) ) );
   }
}
