using System;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.Enums;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    /// <summary>
    /// Модель описывает сущность элемента отчётов в системе.
    /// </summary>
    public abstract class ReportItem : Entity<int>
    {
        /// <summary>
        /// Название.
        /// </summary>
        public virtual string Name
        {
            // The setter has no checks, unlike the constructor, which rejects null.
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Название.
        /// </summary>
        protected string _name = null!;

        /// <summary>
        /// Идентификатор родительской папки.
        /// </summary>
        public virtual int? ParentId
        {
            // Settable without checks. A negative id is rejected only by Report's factories.
            get => _parentId;
            set => _parentId = value;
        }

        /// <summary>
        /// Идентификатор родительской папки.
        /// </summary>
        protected int? _parentId;

        /// <summary>
        /// Описание.
        /// </summary>
        public virtual string? Description => _description;

        /// <summary>
        /// Описание.
        /// </summary>
        protected string? _description;

        /// <summary>
        /// Тип элемента отчётов.
        /// </summary>
        public virtual ReportItemTypes Type => _type;

        /// <summary>
        /// Тип элемента отчётов.
        /// </summary>
        protected ReportItemTypes _type;

        /// <summary>
        /// Тип объекта к которому относится элемент отчётов.
        /// </summary>
        public virtual ObjectUsageTypes UsageType
        {
            get => _usageType;
            set => _usageType = value;
        }

        /// <summary>
        /// Тип объекта к которому относится элемент отчётов.
        /// </summary>
        protected ObjectUsageTypes _usageType;

        /// <summary>
        /// Конструктор.
        /// Используется для ORM.
        /// Не использовать в коде для создания неинициализированных сущностей!
        /// </summary>
        protected ReportItem()
        {
        }

        /// <summary>
        /// Конструктор.
        /// Создаёт новую сущность элемента отчётов.
        /// </summary>
        /// <param name="name">Название</param>
        /// <param name="parentId">Идентификатор родительской папки</param>
        /// <param name="type">Тип элемента отчётов</param>
        /// <param name="usageType">Тип объекта к которому относится элемент отчётов</param>
        /// <exception cref="System.ArgumentNullException">Если <paramref name="name"/> является <see langword="null"/></exception>
        /// <exception cref="System.InvalidOperationException">Если <paramref name="type"/> или <paramref name="usageType"/> содержат недопустимое значение</exception>
        protected ReportItem(string name, int? parentId, ReportItemTypes type, ObjectUsageTypes usageType)
        {
            // Only null is rejected here. Blank names are refused by Report's factories but not by
            // ReportFolder.
            _name = name ?? throw new ArgumentNullException(nameof(name));
            _parentId = parentId;
            // The type is checked before the usage type. The first invalid value throws, so
            // neither field is set.
            var enumCheckResult = EnumValidator.CheckEnum(type);
            if (enumCheckResult.IsFailure)
            {
                throw new InvalidOperationException(enumCheckResult.Error);
            }
            enumCheckResult = EnumValidator.CheckEnum(usageType);
            if (enumCheckResult.IsFailure)
            {
                throw new InvalidOperationException(enumCheckResult.Error);
            }
            // Assigned only after both checks pass.
            _type = type;
            _usageType = usageType;
        }

        /// <summary>
        /// Преобразует сущность в объект передачи данных.
        /// </summary>
        /// <returns><see cref="ReportItemDto"/></returns>
        public abstract ReportItemDto ConvertToItemDto();
    }
}
