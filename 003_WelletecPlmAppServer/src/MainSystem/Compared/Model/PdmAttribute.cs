namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Атрибут компоновки, связи или вхождения
    /// </summary>
    public class PdmAttribute
    {
        /// <summary>
        /// BlobType defaults to 0 for non-binary values. Status is not set here, so it starts at 0.
        /// </summary>
        public PdmAttribute( string name, AttrValue attrValue, int blobType = 0 ) {
            this.Name = name;
            this.Value = attrValue;
            this.BlobType = blobType;
        }
        /// <summary>
        /// Имя атрибута
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Значение атрибута
        /// </summary>
        public AttrValue Value { get; set; }
        /// <summary>
        /// Тип двоичного значения
        /// </summary>
        public int BlobType { get; set; }
        /// <summary>
        /// Статус атрибута
        /// </summary>
        public int Status { get; set; }
    }
}
