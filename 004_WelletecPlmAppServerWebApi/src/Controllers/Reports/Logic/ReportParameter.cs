/*
 * Models one input parameter of a report as an entity whose Id comes from the Entity<int> base.
 * The public constructor requires a name and checks both enum arguments with EnumValidator,
 * throwing on failure instead of returning a Result. Every other value is set afterwards through
 * properties. ReportProxy builds loaded parameters differently: it creates them through
 * EntityReflectionHelper and writes each value by property name. ConvertToDto copies all values,
 * Id included, into a ReportParameterDto.
 */
using CSharpFunctionalExtensions;

using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportParameter : Entity<int>
    {
        private string _name;

        private string _description;

        private ReportParameterTypes _type;

        private ReportParameterControlInputTypes _controlInputType;

        private string? _defaultValue;

        /// <summary>
        /// The bounds are stored as text whatever Type says; nothing in this class parses them or
        /// compares them with DefaultValue.
        /// </summary>
        private string? _minValue;

        private string? _maxValue;

        /// <summary>
        /// Held as a single string; this class does not split it.
        /// </summary>
        private string? _possibleValues;

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Тип
        /// </summary>
        public ReportParameterTypes Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Тип контрола ввода
        /// </summary>
        public ReportParameterControlInputTypes ControlInputType
        {
            get => _controlInputType;
            set => _controlInputType = value;
        }

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public string? DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public string? MinValue
        {
            get => _minValue;
            set => _minValue = value;
        }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public string? MaxValue
        {
            get => _maxValue;
            set => _maxValue = value;
        }

        /// <summary>
        /// Список возможных значений
        /// </summary>
        public string? PossibleValues
        {
            get => _possibleValues;
            set => _possibleValues = value;
        }

        /// <summary>
        /// Конструктор для EF
        /// </summary>
        private ReportParameter()
        { }

        public ReportParameter(string name, ReportParameterTypes type, ReportParameterControlInputTypes controlInputType)
        {
            // A null name fails before any enum check runs, with ArgumentNullException rather than
            // the InvalidOperationException used below.
            _name = name ?? throw new ArgumentNullException(nameof(name));
            
            // CheckEnum returns a Result; on failure its Error text becomes the exception message,
            // so no object is built with a rejected type.
            var typeResult = EnumValidator.CheckEnum<ReportParameterTypes>(type);
            if (typeResult.IsFailure)
                throw new InvalidOperationException(typeResult.Error);
            
            var controlInputTypeResult = EnumValidator.CheckEnum<ReportParameterControlInputTypes>(controlInputType);
            if (controlInputTypeResult.IsFailure)
                throw new InvalidOperationException(controlInputTypeResult.Error);
            
            // Assigned only after both checks pass. Description, DefaultValue, MinValue, MaxValue
            // and PossibleValues stay null until set through their properties.
            _type = type;
            _controlInputType = controlInputType;
        }

        /// <summary>
        /// Конвертирует в DTO
        /// </summary>
        public ReportParameterDto ConvertToDto()
            => new ReportParameterDto
            {
                Id = this.Id,
                Name = this.Name,
                Description = this.Description,
                Type = this.Type,
                ControlInputType = this.ControlInputType,
                DefaultValue = this.DefaultValue,
                MinValue = this.MinValue,
                MaxValue = this.MaxValue,
                PossibleValues = this.PossibleValues
            };
    }
}
