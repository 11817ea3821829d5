using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Common.Models;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareResult;

namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Информация о вхождении. Лист в дереве вхождений.
    /// </summary>
    public class PdmLinkEntry : PdmEntryBasic
    {
        // Абстрактное вхождение, ссылку а которое представляет объект.
        public int AbsEntryId;
        /// <summary>
        /// Public field set apart from AbsEntryId. Nothing here keeps the two in step.
        /// </summary>
        public PdmAbsEntry AbsEntry;
        
        /// <summary>
        /// All lists start empty, so callers can add to them without null checks. IdenticalEntry
        /// stays null until assigned. The pdmKey argument becomes PlmKey, and the placement string
        /// is wrapped in a PdmMatrix4x4 once, here.
        /// </summary>
        public PdmLinkEntry( int id, PdmLink link, Guid pdmKey, Guid familyKey, string cadKey,
            string cadPlacement, double minQuantity, double maxQuantity )
            : base( id, pdmKey, familyKey ) {
            this.PdmLink = link;
            this.CadKey = cadKey;
            this.CadPlacement = new PdmMatrix4x4( cadPlacement );
            this.AbsPlacements = new List<AbsolutePlace>();
            this.MinQuantity = minQuantity;
            this.MaxQuantity = maxQuantity;
            this.InheritedEntries = new List<PdmLinkEntry>();
            this.CompareEntries = new List<CompareEntry>();
            this.ComparedByCadKey = new List<PdmLinkEntry>();
            this.Attributes = new List<PdmAttribute>();
           }
        /// <summary>
        /// Ссылка на информацию о вхождениях
        /// </summary>
        public PdmLink PdmLink { get; private set;}
        /// <summary>
        /// Идентификатор связи вхождения
        /// </summary>
        public int LinkId => PdmLink.LinkId;
        /// <summary>
        /// Ключ вхождения в системе проектирования
        /// </summary>
        public string CadKey { get; private set; }
        /// <summary>
        /// Размещение вхождения в системе проектирования
        /// </summary>
        public  PdmMatrix4x4 CadPlacement { get; private set; }
        /// <summary>
        /// Размещения вхождения в приложении
        /// </summary>
        public List<AbsolutePlace> AbsPlacements { get; }
        /// <summary>
        /// Минимальное количество
        /// </summary>
        public double MinQuantity { get; set; }
        /// <summary>
        /// Максимальное количество
        /// </summary>
        public double MaxQuantity { get; set; }
        /// <summary>
        /// Запись о вхождении, тождественная данному
        /// </summary>
        public  PdmLinkEntry IdenticalEntry { get; set; }
        /// <summary>
        /// Записи о вхождениях, унаследованных от данного
        /// </summary>
        public  List<PdmLinkEntry> InheritedEntries { get; set; }
        /// <summary>
        /// Записи о вхождениях, сравниваемые с данным
        /// </summary>
        public  List<CompareEntry> CompareEntries { get; set; }
        /// <summary>
        /// Записи о вхождениях, сравниваемые с данным по ключу системы проектирования
        /// </summary>
        public  List<PdmLinkEntry> ComparedByCadKey { get; set; }

        /// <summary>
        /// Takes the bounds from this entry and the unit from its link, so PdmLink must not be
        /// null. The bounds are non-nullable doubles, so no default of 1 applies here, unlike in
        /// PdmLink.GetQuantity.
        /// </summary>
        public AttrValue GetQuantity() {
            return new AttrValue(new QuanityValue( this.MinQuantity, this.MaxQuantity ), this.PdmLink.UnitId );
        }

        /// <summary>
        /// Text form of the same quantity, as produced by AttrValue.ToString.
        /// </summary>
        public string GetQuantityString() {
            return GetQuantity().ToString();
        }

        public List<PdmAttribute> Attributes { get; set; }

        /// <summary>
        /// Значение свойства вхождения
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public override AttrValue GetPropertyValue( PropertyEnum property ) {
            // Only the CAD key, placement and quantity belong to the entry itself. Other
            // properties go to the base, which returns null for anything it does not know.
            switch ( property ) {
                case PropertyEnum.cutCadKey:
                    return new AttrValue( CadKey );
                case PropertyEnum.cutCadPlacement:
                    return new AttrValue( CadPlacement );
                case PropertyEnum.cutQuantity:
                    return GetQuantity();
            }
            return base.GetPropertyValue( property );
        }
    }
}
