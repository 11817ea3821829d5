/*
 * Node of a Model that adds itself to the model when constructed, keeps an attribute bag, and
 * tracks outgoing and incoming MLink lists, which AddLink and DelLink keep in step. Type, Product,
 * Version and Skip read and write the attributes of those names.
 */
using System.Collections;
using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
    [DebuggerDisplay("{Type}-{Product}-{Version}")]
    public class MObject: IEnumerable
    {
        private readonly Model _model;

        private readonly List<MLink> _reverseLinks = new List<MLink>();
        private readonly List<MLink> _links = new List<MLink>();

        public PropertyCollection Properties { get; } = new PropertyCollection();

        /// <summary>
        /// The object is added to the model first, so Count - 1 is its own position; the first
        /// object in an empty model gets Index 0.
        /// </summary>
        public MObject(Model model)
        {
            _model = model;
            _model.AddObject(this);
            Index = model.Objects.Count - 1;
        }

        ///<summary>
        ///вхідні звязки обєкта
        ///</summary>
        public IReadOnlyList<MLink> ReverseLinks => _reverseLinks;

        ///<summary>
        ///вихідні звязки об’єкта
        ///</summary>
        public IReadOnlyList<MLink> Links => _links;

        ///<summary>
        ///Индекс объекта в модели
        ///</summary>
        public int Index { get; }

        ///<summary>
        ///Пропустить объект. Не брать обьект при заполнении структуры в нативном CAD
        ///</summary>
        public bool Skip
        {
            // The literal comes first, so a missing SKIP attribute gives false.
            get { return ModelExtensions.EqualsIgnoreCase("TRUE", this["SKIP"]); }
            set { this["SKIP"] = value ? "TRUE" : "FALSE"; }
        }

        public object AttachedData { get; set; }

        /// <summary>
        /// The same-model check keeps both ends of a link in one Objects list, which ModelWriter
        /// needs to map ends to indexes. Each call makes a new link, so linking the same child
        /// twice gives two links.
        /// </summary>
        public MLink AddLink(MObject child)
        {
            if (child == null) throw new ArgumentNullException("child");
            if (child._model != _model) throw new ArgumentException("Объекты принадлежат разным моделям", "child");
            MLink link = new MLink(this, child);
            _links.Add(link);
            child._reverseLinks.Add(link);
            return link;
        }

        /// <summary>
        /// Removes the link from this object's outgoing list and from the child's incoming list;
        /// the MLink keeps its properties and entries.
        /// </summary>
        public void DelLink(MLink link)
        {
            _links.Remove(link);
            link.Child._reverseLinks.Remove(link);
        }

        /// <summary>
        /// Implementing IEnumerable lets C# collection initializers call the Add overloads, but
        /// enumerating an object throws NotSupportedException.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => throw new NotSupportedException();

        #region атрибуты:

        ///<summary>
        ///Добавить атрибут
        ///</summary>
        public void Add(string attributeName, string attributeValue) => Properties.Add(attributeName, attributeValue);

        public void Add(Property property) => Properties.Add(property);
        public void AddRange(IEnumerable<Property> properties) => Properties.AddRange(properties);
        public string this[string attributeName]
        {
            get { return Properties[attributeName]?.Value; }
            // Lookup ignores letter case, and setting a value replaces the stored property with a
            // new one that holds only the value.
            set { Properties.Add(attributeName, value); }
        }

        /// <summary>
        /// Тип объекта
        /// </summary>
        public string Type
        {
            get => this["TYPE"];
            set => this["TYPE"] = value;
        }
        /// <summary>
        /// Кодовое имя позиции
        /// </summary>
        public string Product
        {
            get => this["PRODUCT"];
            set => this["PRODUCT"] = value;
        }
        /// <summary>
        /// Версия объекта
        /// </summary>
        public string Version
        {
            get => this["VERSION"];
            set => this["VERSION"] = value;
        }
        #endregion
    }
}
