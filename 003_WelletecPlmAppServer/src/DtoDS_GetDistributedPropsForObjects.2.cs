using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 17bb65df-1f02-439e-9659-4415ee7f98b2
    class DtoDS_GetDistributedPropsForObjects
    {
        /// <summary>
        /// One row per version. A true _IS_ORIGIN marks the origin copy and false marks a
        /// reference. A true _IS_STUB marks a stub and false marks a version stored at the
        /// destination.
        /// </summary>
        [Column] public int _ID_VERSION { get; set; }   // Ключ версии
        [Column] public bool _IS_ORIGIN { get; set; }   // 0 - Справка 1 - Происхождение
        [Column] public string _PARTICIPANT { get; set; } //Участник распределения
        [Column] public bool _IS_STUB { get; set; }   // 0 - Сохраняется в пункте назначения 1 - Заглушка
    }

    //8652cb85-4210-4c19-9da6-b67866bf6b09
    class DtoDS_SetVersionGuids
    {
        /// <summary>
        /// Result row per object. Check _ERRCODE and _ERRMSG for each row, because a batch can fail
        /// for some objects only.
        /// </summary>
        [Column] public int _ID_OBJECT { get; set; }
        [Column] public string _GUID { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [Column] public int _ERRCODE { get; set; }
    }

    //430c7190-eb54-41d2-8a95-18fcc8956750
    class DtoDS_SetIsOriginAndParticipantForObjects
    {
        /// <summary>
        /// Each row echoes the version it changed, with its type, designation and version, plus a
        /// per-row error code and message.
        /// </summary>
        [Column] public string _TYPE { get; set; }      // Тип
        [Column] public string _PRODUCT { get; set; }   // Обозначение
        [Column] public int _ID_VERSION { get; set; }   // Ключ версии
        [Column] public string _VERSION { get; set; }   // Версия
        [Column] public bool _IS_ORIGIN { get; set; }   // 0 - Справка 1 - Происхождение
        [Column] public string _PARTICIPANT { get; set; }   // Участник распределения
        [Column] public string _ERRMSG { get; set; }    //Сообщение об ошибке
        [Column] public int _ERRCODE { get; set; }      //Код ошибки
    }

    //69cdbce2-0124-40cb-a1db-baa065e5e2e9
    class DtoDS_SetStubVersions
    {
        /// <summary>
        /// Per-version outcome of setting the stub flag. Read _ERRCODE before trusting _IS_STUB.
        /// </summary>
        [Column] public int _ID_VERSION { get; set; }   // Ключ версии
        [Column] public bool _IS_STUB { get; set; }   // 0 - Сохраняется в пункте назначения 1 - Заглушка
        [Column] public string _ERRMSG { get; set; }    // Сообщение об ошибке
        [Column] public int _ERRCODE { get; set; }      // Код ошибки
    }
}
