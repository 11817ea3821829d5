/*
 * User status codes: active (0, the default), inactive (1, obsolete) and dismissed (2).
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum UserStatuses
    {
        [Display(Name = "Активный")]
        Available,

        /// <summary>
        /// Deleting this member would renumber Dismissed from 2 to 1.
        /// </summary>
        [Obsolete("Эта опция больше не поддерживается и у всех пользователей в БД хранится значение Available")]
        [Display(Name = "Неактивный")]
        NotAvailable,

        [Display(Name = "Уволенный")]
        Dismissed
    }
}
