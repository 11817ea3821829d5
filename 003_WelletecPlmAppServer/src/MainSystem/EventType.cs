namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// виды серверных событий
    /// </summary>
    internal enum EventType
    {
        /// <summary>
        /// изменение типа объекта до
        /// </summary>
        ChangeObjectTypeBefore,

        /// <summary>
        /// изменение типа объекта после
        /// </summary>
        ChangeObjectTypeAfter,

        /// <summary>
        /// изменение ключевого атрибута до
        /// </summary>
        ChangeObjectKeyBefore,

        /// <summary>
        /// изменение ключевого атрибута после
        /// </summary>
        ChangeObjectKeyAfter,

        /// <summary>
        /// изменение состояния до
        /// </summary>
        ChangeObjectStateBefore,

        /// <summary>
        /// изменение состояния после
        /// </summary>
        ChangeObjectStateAfter,

        /// <summary>
        /// удаление объекта до
        /// </summary>
        DeleteObjectBefore,


        /// <summary>
        /// добавление файла до
        /// </summary>
        NewFileBefore,

        /// <summary>
        /// добавление файла после
        /// </summary>
        NewFileAfter,

        /// <summary>
        /// изменение файла до
        /// </summary>
        ChangeFileBefore,

        /// <summary>
        /// изменение файла после
        /// </summary>
        ChangeFileAfter,

        /// <summary>
        /// удаление файла до
        /// </summary>
        DeleteFileBefore,

        /// <summary>
        /// удаление файла после
        /// </summary>
        DeleteFileAfter,


        /// <summary>
        /// установка значения атрибута до
        /// </summary>
        SetAttributeBefore,

        /// <summary>
        /// установка значения атрибута после
        /// </summary>
        SetAttributeAfter,

        /// <summary>
        /// очищение значения атрибута до
        /// </summary>
        DeleteAttributeBefore,

        /// <summary>
        /// очищение значения атрибута после
        /// </summary>
        DeleteAttributeAfter,


        /// <summary>
        /// создание связи в БД до
        /// </summary>
        CreateLinkBefore,

        /// <summary>
        /// создание связи в БД после
        /// </summary>
        CreateLinkAfter,

        /// <summary>
        /// изменение связи в БД до
        /// </summary>
        ChangeLinkBefore,

        /// <summary>
        /// изменение связи в БД после
        /// </summary>
        ChangeLinkAfter,

        /// <summary>
        /// удаление связи из БД до
        /// </summary>
        DeleteLinkBefore,

        /// <summary>
        /// установка значения атрибута связи до
        /// </summary>
        SetLinkAttributeBefore,

        /// <summary>
        /// установка значения атрибута связи после
        /// </summary>
        SetLinkAttributeAfter,

        /// <summary>
        /// очищение значения атрибута связи до
        /// </summary>
        DeleteLinkAttributeBefore,

        /// <summary>
        /// очищение значения атрибута связи после
        /// </summary>
        DeleteLinkAttributeAfter,


        /// <summary>
        /// Check-out event, after the operation. Members have implicit values in declaration order:
        /// ChangeObjectTypeBefore is 0, this member is 26 and CreateObjectAfter is 30. Inserting a
        /// member anywhere renumbers every member after it. Not every operation has both moments
        /// here. DeleteObject, DeleteLink, Checkin and CancelCheckout have only a before member,
        /// and Checkout has only this after member.
        /// </summary>
        CheckoutAfter,

        /// <summary>
        /// Серверное событие Check-in до
        /// </summary>
        CheckinBefore,

        /// <summary>
        /// Серверное событие Cancel Check-out до
        /// </summary>
        CancelCheckoutBefore,

        /// <summary>
        /// создание объекта в БД до
        /// </summary>
        CreateObjectBefore,

        /// <summary>
        /// создание объекта в БД после
        /// </summary>
        CreateObjectAfter
    }
}
