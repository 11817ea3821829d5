using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 17514f70-b3c2-43df-8b76-38f37f566fc7
    // Получает список типов документов интегрированных с системой бизнес-обозревателя
    
    
    class DtoBO_GetBOIntegratedTypes
    {
        /// <summary>
        /// Minimal list of integrated types, holding only the key and the name.
        /// </summary>
        [Column] public int _TYPE_ID { get; set; } // Ключ типа
        [Column] public string _TYPE_NAME { get; set; } // Название типа
    }
}
