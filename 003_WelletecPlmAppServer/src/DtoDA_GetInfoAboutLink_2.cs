using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    //c8efb96f-4f1c-4d60-a919-e3d80acb25c2
    class DtoDA_GetInfoAboutLink_2
    {
        /// <summary>
        /// Suffix _2 marks the second mapping of this link query. Parent and child come back as
        /// display names for type, object and version.
        /// </summary>
        [Column] public int _ID_LINK { get; set; }        //PLM:Ключ связи родительского объекта
        [Column] public int _ID_PARENT { get; set; }       //PLM:ID Родительского
        [Column] public string _PARENT_TYPE{ get; set; }       //PLM:Имя типа Родительского
        [Column] public string _PARENT_PRODUCT { get; set; }    //PLM:Имя родительского объекта
        [Column] public string _PARENT_VERSION { get; set; }    //PLM:Имя версии родительского объекта
        /// <summary>
        /// Key of the child object, the counterpart of _ID_PARENT.
        /// </summary>
        [Column] public int _ID_CHILD { get; set; }        //PLM:Ключ типа папки/документа
        [Column] public string _CHILD_TYPE { get; set; }       //PLM:Имя типа дочернего объекта
        [Column] public string _CHILD_PRODUCT { get; set; }    //PLM:Имя дочернего объекта
        [Column] public string _CHILD_VERSION { get; set; }    //PLM:Имя версии дочернего объекта
        [Column] public string _NAME { get; set; }             //PLM:Имя связи
    }
}
