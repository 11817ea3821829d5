using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoCED_GetTypeQualifications
    {
        /// <summary>
        /// Each type row carries its numbering basis as a key, a name and a code.
        /// </summary>
        [Column] public Int32 _ID { get; set; }                //Ключ типа
        [Column] public string _NAME { get; set; }             //PLM:Имя:REPO:TYPE
        [Column] public Int32 _QUALIFICATION_ID { get; set; }  //PLM:Ключоснования нумерации:REPO:TYPE
        [Column] public string _QUALIFICATION_NAME { get; set; }  //Имя основания нумерации:REPO:TYPE
        [Column] public Int32 _QUALIFICATION_CODE { get; set; }    //Код основания нумерации:REPO:TYPE

    }
}
