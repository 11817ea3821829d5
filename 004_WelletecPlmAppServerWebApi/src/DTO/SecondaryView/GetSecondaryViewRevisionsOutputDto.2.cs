using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView
{
    /// <summary>
    /// Выходной DTO GetSecondaryViewRevisions.
    /// </summary>
    public class GetSecondaryViewRevisionsOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор родителя файла вторичного представления.
        /// </summary>
        [Column("_PARENT_ID")]
        public int ParentId { get; set; }

        /// <summary>
        /// Номер вторичного представления.
        /// </summary>
        [Column("_NUMBER")]
        public string Number { get; set; }

        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        [Column("_USER_ID")]
        public int UserId { get; set; }

        /// <summary>
        /// Имя пользователя, создавшего вторичное представление.
        /// </summary>
        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Дата создания.
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        /// <summary>
        /// В состоянии.
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// Пользователи, на которых проставлены визы.
        /// </summary>
        [Column("_USERS_ANNOTATED_BY")]
        public string UsersAnnotatedBy { get; set; }
    }
}
