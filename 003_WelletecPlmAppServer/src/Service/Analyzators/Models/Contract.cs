/*
 * Wraps a service-contract type and its members as value objects whose equality depends only on
 * their display names, which is what lets AnalyzatorsManager merge same-named contracts and skip
 * duplicate members. Contract and member names are computed lazily on first read and cached,
 * combining the WCF attribute's Name with the CLR name. Member flags for Web API presence, Web API
 * non-support and COM export exclusion are likewise read from attributes once and cached in
 * nullable fields.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.Core;

using CSharpFunctionalExtensions;

using JetBrains.Annotations;

using System.Reflection;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Service.Analyzators.Models;

/// <summary>
///     Контракт
/// </summary>
public sealed class Contract : ValueObject
{
    private readonly Type _type;
    private string? _name;

    /// <summary>
    ///     Имя контракта
    /// </summary>
    public string Name
    {
        get
        {
            // Example: interface IOrders with ServiceContract Name "Orders" yields "Orders
            // (IOrders)", while a missing or blank Name leaves just "IOrders". The attribute is
            // present here because the constructor rejects types without it.
            if (_name == null)
            {
                _name = _type.Name;
                ServiceContractAttribute serviceContractAttribute = _type.GetCustomAttribute<ServiceContractAttribute>();
                if (!string.IsNullOrWhiteSpace(serviceContractAttribute.Name))
                {
                    _name = serviceContractAttribute.Name + " (" + _name + ")";
                }
            }
            return _name;
        }
    }

    /// <summary>
    ///     Члены контракта
    /// </summary>
    public IReadOnlyList<Member> Members => _members;

    /// <summary>
    /// Not readonly because Sort replaces the list with a new ordered copy.
    /// </summary>
    private List<Member> _members = new List<Member>();

    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="type">Тип контракта</param>
    public Contract([NotNull] Type type)
    {
        if (!IsContract(type))
        {
            throw new InvalidOperationException(type.FullName + " не является типом контракта");
        }

        _type = type;
    }

    /// <summary>
    ///     Добавить член контракта
    /// </summary>
    /// <param name="member">Член контракта</param>
    public void AddMember(Member member)
    {
        // Contains uses value equality, so a member whose display name matches one already held is
        // ignored.
        if (_members.Contains(member))
        {
            return;
        }

        _members.Add(member);
    }

    /// <summary>
    ///     Отсортировать члены контракта
    /// </summary>
    public void Sort()
    {
        _members = _members.OrderBy(m => m.Name).ToList();
    }

    /// <summary>
    ///     Является ли переданный тип контрактом?
    /// </summary>
    /// <param name="type">Тип</param>
    public static bool IsContract(Type type)
    {
        ArgumentNullException.ThrowIfNull(type, nameof(type));

        var contractAttribute = type.GetCustomAttribute<ServiceContractAttribute>();
        return contractAttribute != null;
    }

    /// <summary>
    /// Only Name takes part, so Contract instances built from different types compare equal when
    /// their names match.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Name;
    }

    /// <summary>
    ///     Член контракта
    /// </summary>
    public sealed class Member : ValueObject
    {
        private readonly MemberInfo _member;
        private string? _name;

        /// <summary>
        /// Null means not yet computed; the property fills it on first read with whether the
        /// attribute is present, so each attribute is looked up at most once per member.
        /// </summary>
        private bool? _inWebApi;

        private bool? _notSupportedInWebApi;

        private bool? _ignoreForCom;

        /// <summary>
        /// For a property the getter is used, so its name and attributes come from the accessor:
        /// property Status gives "get_Status". Other member kinds throw here, and every name and
        /// flag lookup goes through this.
        /// </summary>
        private MethodInfo Method
        {
            get
            {
                if (_member is MethodInfo method)
                {
                    return method;
                }

                if (_member is PropertyInfo property)
                {
                    return property.GetMethod!;
                }

                throw new NotImplementedException("Элемент " + _member.Name + " не является методом или свойством");
            }
        }

        /// <summary>
        ///     Имя члена контракта
        /// </summary>
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    _name = Method.Name;
                    // OperationContract is optional on a member, hence the null check that the
                    // contract-level name does not need.
                    var serviceContractAttribute = Method.GetCustomAttribute<OperationContractAttribute>();
                    if (serviceContractAttribute != null && !string.IsNullOrWhiteSpace(serviceContractAttribute.Name))
                    {
                        _name = serviceContractAttribute.Name + " (" + _name + ")";
                    }
                }
                return _name;
            }
        }

        /// <summary>
        ///     Есть в вебапи?
        /// </summary>
        public bool InWebApi => _inWebApi ??= Method.GetCustomAttribute<InWebApiAttribute>() != null;

        /// <summary>
        ///     Не поддерживается в вебапи?
        /// </summary>
        public bool NotSupportedInWebApi => _notSupportedInWebApi ??= Method.GetCustomAttribute<NotSupportedInWebApiAttribute>() != null;

        /// <summary>
        ///     Игнорировать для COM?
        /// </summary>
        public bool IgnoreForCom => _ignoreForCom ??= Method.GetCustomAttribute<ComExportIgnoreAttribute>() != null;

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="member">Член контракта</param>
        public Member([NotNull] MemberInfo member)
        {
            ArgumentNullException.ThrowIfNull(member, nameof(member));

            _member = member;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Name;
        }
    }
}
