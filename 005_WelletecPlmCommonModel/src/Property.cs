using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
    [DebuggerDisplay("{Name}-{Value}")]
    public class Property
    {
        public Property(string name)
        {
            Name = name;
        }

        public Property(string name, string value) : this(name)
        {
            Value = value;
        }

        ///<summary>
        ///Наименование свойства
        ///</summary>
        public string Name { get; }

        ///<summary>
        ///Значение свойства (если не является бинарным свойством) 
        ///</summary>
        public string Value { get; set; }

        public string IDNature { get; set; }

        public string IDUnit { get; set; }

        public bool Mandatory { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// BlobType 0, the default, marks a plain text property, and BlobType 2 is not treated as a
        /// blob either. Value and the blob fields are independent; ModelWriter writes only the side
        /// that matches IsBlob.
        /// </summary>
        public bool IsBlob { get { return BlobType == 5 || BlobType == 6 || BlobType == 8; } }
        // 2 - бинарное свойстово содержит значение null
        // 5 - бинарное свойстово содержит двоичные данные
        // 6 - бинарное свойстово содержит значение DBNull
        // 8 - бинарное свойстово содержит строку

        ///<summary>
        ///Тип бинарного свойства (если является бинарным свойством)
        ///</summary>
        public int BlobType { get; set; }

        ///<summary>
        ///Значение бинарного свойства (если является бинарным свойством)
        ///</summary>
        public object BlobValue { get; set; }
    }
}
