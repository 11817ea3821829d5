/*
 * Base for entry records that hold an id, a layout key and a family key, and that look these up as
 * attribute values by property code. FamilyKeyComparer lets collections treat entries with the
 * same family key as one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
   public abstract class PdmEntryBasic
    {
         protected PdmEntryBasic( int id, Guid plmKey, Guid familyKey ) {
            this.Id = id;
            this.PlmKey = plmKey;
            this.FamilyKey = familyKey;
        }
        /// <summary>
        /// Идентификатор записи о вхождении
        /// </summary>
        public int Id { get; private set;}
        /// <summary>
        /// Ключ компоновки
        /// </summary>
        public Guid  PlmKey { get; private set; }
        /// <summary>
        /// Ключ семейства
        /// </summary>
        public Guid  FamilyKey { get; private set; }

         /// <summary>
         /// Handles only the id, the layout key and the family key, and returns null for any other
         /// property. Derived types handle their own codes first and fall back here.
         /// </summary>
         public virtual AttrValue GetPropertyValue( PropertyEnum property ) {
            switch ( property ) {
                case PropertyEnum.cutIdent:
                    return new AttrValue( Id );
                case PropertyEnum.cutPlmKey:
                    return new AttrValue( PlmKey );
                case PropertyEnum.cutFamilyKey:
                    return new AttrValue( FamilyKey );
                default:
                    return null;
            }
        }
    }
    /// <summary>
    ///  Сравнивает вхождения по ключу семейства.
    /// </summary>
    public class FamilyKeyComparer : IEqualityComparer<PdmEntryBasic>
    {
        public bool Equals(PdmEntryBasic x, PdmEntryBasic y) {
            if (ReferenceEquals( x, y )) {
                return true;
            }
            // A null entry and a non-null entry are never equal; two nulls were already caught by
            // ReferenceEquals.
            if (x is null || y is null) {
                return false;
            }
            return x.FamilyKey.Equals( y.FamilyKey );
        }

        public int GetHashCode( [DisallowNull] PdmEntryBasic obj ) {
            if (obj is null) {
                return 0;
            }
            // Entries with an empty family key all hash to 0. Equal keys always give equal hashes,
            // which keeps this consistent with Equals.
            return obj.FamilyKey != Guid.Empty ? obj.FamilyKey.GetHashCode() : 0;
        }
    }
}
