using System;
using System.Collections.Generic;
using System.Diagnostics;
using Welletec.Plm.AppServer.Common.Models;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareResult;

namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Информация о компоновке
    /// </summary>
    [DebuggerDisplay("Id={Id}, {Type}-{Product}, v.:{Version}")]
    public class PdmObject
    {
        /// <summary>
        /// NumberOccurrences starts at 1 and can only change inside this class. Node stays null, so
        /// reading Attributes throws until Node is assigned.
        /// </summary>
        public PdmObject(int id, string type, int typeId, string product, string version = null, string state = null)
        {
            Id = id;
            Type = type;
            TypeId = typeId;
            Product = product;
            Version = version;
            State = state;
            CheckParents = new List<CheckParentCompare>();
            NumberOccurrences = 1;
            ComparisonTypes = new List<ComparisonType>();
            ComparisonResults = new List<ComparedEssential>();
            TypeAnalogRules = new Dictionary<ComparisonType, AnalogRules>();
            CompositionCompareResults = new Dictionary<PdmObject, List<CompositionCompareResult>>();
        }
        /// <summary>
        /// Идентификатор компоновки
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Идентификатор главной ревизии
        /// </summary>
        public int MainId { get; set; }
        /// <summary>
        /// Тип компоновки
        /// </summary>
        public string Type { get; }
        /// <summary>
        /// Идентификатор типа компоновки
        /// </summary>
        public int TypeId { get; }
        /// <summary>
        /// Обозначение компоновки
        /// </summary>
        public string Product { get; }
        /// <summary>
        /// Ревизия и версия компоновки
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Состояние компоновки
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Автор компоновки
        /// </summary>
        public string Creator { get; set; }
        /// <summary>
        /// Дата создания компоновки
        /// </summary>
        public DateTime DateCreate  { get; set;}
        /// <summary>
        /// Узел дерева сравнения, соответствующий компоновке
        /// </summary>
        public CompareNode Node { get; set;}
        /// <summary>
        /// Компоновка верхнего уровня дерева
        /// </summary>
        public PdmObject Root { get; set;}
        /// <summary>
        /// Атрибуты компоновки. Указатель на атрибуты узла дерева сравнения
        /// </summary>
        public List<PdmAttribute> Attributes => this.Node.Attributes;
        /// <summary>
        /// Статус компоновки в ходе сравнения
        /// </summary>
        public ObjectStatus Status { get; set; }
        /// <summary>
        /// Проверки родителей компоновки
        /// </summary>
        public List<CheckParentCompare> CheckParents { get;}
        /// <summary>
        /// Количество вхождений компоновки в вышестоящую компоновку
        /// </summary>
        public int NumberOccurrences { get; private set; }
        // признак того, что компоновка была разложена автоматически
        public string ModelFixedLink{ get; set;}
        /// <summary>
        /// Типы компоновки
        /// </summary>
        public List<ComparisonType> ComparisonTypes { get; }
        /// <summary>
        /// Результат сравнения
        /// </summary>
        public List<ComparedEssential> ComparisonResults { get; }
        /// <summary>
        /// Правила сравнения
        /// </summary>
        public Dictionary<ComparisonType, AnalogRules> TypeAnalogRules { get; }

        /// <summary>
        /// PdmObject does not override Equals or GetHashCode, so keys are matched by reference. Two
        /// instances with the same Id are separate keys.
        /// </summary>
        public Dictionary<PdmObject, List<CompositionCompareResult>> CompositionCompareResults { get; private set; }
        /// <summary>
        /// Значение свойства компоновки.
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        public AttrValue GetPropertyAttrValue(PropertyEnum prop)
        {
            // Unlike the occurrence records, an object has no quantity of its own, so cutQuantity
            // yields an empty 0..0 range with no unit. MainId, Type and TypeId are not exposed
            // here, and any other property returns null.
            switch ( prop ) {
                case PropertyEnum.cutVersion:
                    return new AttrValue(Version);
                case PropertyEnum.cutIdent:
                    return new AttrValue(Id);
                case PropertyEnum.cutCreator:
                    return  new AttrValue(Creator);
                case PropertyEnum.cutState:
                    return new AttrValue(State);
                case PropertyEnum.cutProduct:
                    return new AttrValue(Product);
                case PropertyEnum.cutQuantity:
                    return new AttrValue( new QuanityValue(0,0) );
                default:
                    return null;
            }
        }
    }
}
