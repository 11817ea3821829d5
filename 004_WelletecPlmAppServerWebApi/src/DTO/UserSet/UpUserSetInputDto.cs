using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Входные данные для метода UserProp_UpUserSet для изменения имени и добавления/удаления объекта из группы, принадлежащее вошедшему пользователю
    /// </summary>
    public class UpUserSetInputDto
    {
        /// <summary>
        /// Имя бывшей группы
        /// </summary>
        public string UserSetName { get; set; }

        /// <summary>
        /// Имя текущей БД
        /// </summary>
        public string DbName { get; set; }
        
        /// <summary>
        /// Новое имя группы
        /// </summary>
        public string NewUserSetName { get; set; }

        /// <summary>
        /// Имя группы, с которым работаем
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Операция над группой. 0 - добавить в группу, 1 - удалить из группы
        /// </summary>
        public int GroupOperation { get; set; }

        /// <summary>
        /// Если true - то если ничего не добавляем в группу, но передаем в нее, то группа удаляется.<para/>
        /// Если false - то группа переиначивается в объекты группы GroupName
        /// </summary>
        public bool Delete { get; set; }
    }
}
