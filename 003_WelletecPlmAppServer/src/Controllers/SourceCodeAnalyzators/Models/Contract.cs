/*
 * Builds a reflection-based description of a WCF service contract interface for documentation
 * output. FromType accepts only types carrying ServiceContractAttribute, walks the public instance
 * members declared on the type itself, drops accessor, operator and event plumbing, wraps each
 * remaining member in a Member, discards duplicates and sorts the rest by name. Each Member
 * computes its name, XML documentation, a C#-style signature, a JSON list of parameters and three
 * flags from custom attributes on demand, caching most of them in fields on first read. Both types
 * are value objects: a Contract compares by its simple name, a Member by name and member kind.
 */
namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models
{
    using Welletec.Plm.AppServer.Contracts.Attributes;
    using Welletec.Plm.AppServer.Contracts.Core;

    using CSharpFunctionalExtensions;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Text.Json;

    /// <summary>
    /// Value object equal to any other Contract with the same simple type name; members enter only
    /// through AddMember, which keeps them unique.
    /// </summary>
    public sealed class Contract : ValueObject
    {
        private readonly Type _type;

        private string _name;

        /// <summary>
        /// Sort replaces this list with a new one, so a reference taken earlier from Members keeps
        /// the old order and does not see later additions.
        /// </summary>
        private List<Member> _members = new();

        public Contract(Type type)
        {
            // A null type fails inside IsContract with ArgumentNullException; a type without the
            // attribute throws InvalidOperationException here.
            if (!IsContract(type))
            {
                throw new InvalidOperationException(type.FullName + " не является типом контракта");
            }

            _type = type;
        }

        public string Name
        {
            get
            {
                // Cached on first read; for a generic interface Type.Name keeps the arity suffix,
                // e.g. "IRepository`1".
                if (_name == null)
                {
                    _name = _type.Name;
                }

                return _name;
            }
        }

        public IReadOnlyList<Member> Members => _members;

        /// <summary>
        /// Формирует экземпляр Contract из заданного типа.
        /// </summary>
        /// <param name="type">Заданный тип. Должен обладать атрибутом ServiceContractAttribute.</param>
        public static Contract FromType(Type type)
        {
            if (!IsContract(type))
            {
                throw new InvalidOperationException(type.FullName + " не является типом контракта");
            }

            var contract = new Contract(type);

            // DeclaredOnly limits the scan to members declared on this type, and Public with
            // Instance excludes static and non-public ones.
            var members = type.GetMembers(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
            foreach (var member in members)
            {
                // Special-name methods include accessors such as get_X and set_X, event add/remove
                // methods and operators; skipping them lets a property appear once as its
                // PropertyInfo rather than also as its accessor methods.
                if (member is MethodInfo method && method.IsSpecialName)
                {
                    continue;
                }

                // Events are left out of the contract description entirely.
                if (member is EventInfo)
                {
                    continue;
                }

                var value = new Member(member);
                contract.AddMember(value);
            }

            // Sorting once after all members are added keeps Members ordered by name whatever
            // order reflection returned them in.
            contract.Sort();

            return contract;
        }

        public void AddMember(Member member)
        {
            // Contains uses Member value equality (Name and MemberType), so for overloads such as
            // Get(int) and Get(string) only the one enumerated first is kept; reflection does not
            // guarantee that order.
            if (_members.Contains(member))
            {
                return;
            }

            _members.Add(member);
        }

        public void Sort()
        {
            // OrderBy is stable and uses the default, culture-sensitive string comparer.
            _members = _members.OrderBy(m => m.Name).ToList();
        }

        /// <summary>
        /// Признак того, что заданный тип является контрактом.
        /// </summary>
        public static bool IsContract(Type type)
        {
            ArgumentNullException.ThrowIfNull(type, nameof(type));
            // Only the presence of the attribute matters; its settings are not read.
            return type.GetCustomAttribute<ServiceContractAttribute>() != null;
        }

        /// <summary>
        /// The namespace is not part of equality, so two contracts with the same simple name in
        /// different namespaces compare equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Name;
        }

        /// <summary>
        /// Wraps one reflected member; every derived property is computed from _member alone, and
        /// the nullable and reference fields below stay null until their property is first read.
        /// </summary>
        public sealed class Member : ValueObject
        {
            private readonly MemberInfo _member;

            private string _name;

            private MemberDocumentation _documentation;

            private string _signature;

            private string _memberType;

            private bool? _inWebApi;

            private bool? _notSupportedInWebApi;

            private bool? _ignoreForCom;

            public Member(MemberInfo member)
            {
                ArgumentNullException.ThrowIfNull(member, nameof(member));
                _member = member;
            }

            /// <summary>
            /// For a property this yields the getter, which is null for a write-only property; any
            /// other member kind throws. The flag properties use it only when the member is not a
            /// property, so there it is the MethodInfo itself.
            /// </summary>
            private MethodInfo Method => _member switch
            {
                MethodInfo x => x,
                PropertyInfo x => x.GetMethod,
                _ => throw new NotImplementedException($"Элемент {_member.Name} не является методом или свойством")
            };

            public string Name
            {
                get
                {
                    if (_name == null)
                    {
                        _name = _member switch
                        {
                            PropertyInfo x => x.Name,
                            MethodInfo x => x.Name,
                            _ => _member.Name
                        };
                    }

                    return _name;
                }
            }

            public MemberDocumentation Documentation
            {
                get
                {
                    if (_documentation == null)
                    {
                        // Fetched once per Member and reused by Description, ReturnsDescription,
                        // Remarks and ParametersJson.
                        _documentation = XmlDocumentationService.GetDocumentation(_member);
                    }

                    return _documentation;
                }
            }

            public string Description => Documentation.Summary;

            public string ReturnsDescription => Documentation.Returns;

            public string Remarks => Documentation.Remarks;

            public string ParametersJson
            {
                get
                {
                    // Not cached: the JSON is rebuilt on every read. Properties and other
                    // non-method members yield an empty JSON array.
                    if (_member is not MethodInfo method)
                    {
                        return "[]";
                    }

                    // Parameters without a documented description get an empty string; e.g.
                    // Find(int id) documented with "Record id" gives
                    // [{"name":"id","description":"Record id"}].
                    var parameters = method.GetParameters().Select(p =>
                        new
                        {
                            name = p.Name,
                            description = Documentation.Parameters.TryGetValue(p.Name, out var desc) ? desc : ""
                        });
                    return JsonSerializer.Serialize(parameters);
                }
            }

            public string Signature
            {
                get
                {
                    if (_signature == null)
                    {
                        // A property renders like "int Count { get; set; }" or, with only a
                        // getter, "string Title { get; }".
                        if (_member is PropertyInfo property)
                        {
                            var accessorTags = new List<string>();
                            if (property.GetMethod != null)
                            {
                                accessorTags.Add("get;");
                            }

                            if (property.SetMethod != null)
                            {
                                accessorTags.Add("set;");
                            }

                            var typeString = GetFriendlyTypeName(property.PropertyType);

                            _signature = $"{typeString} {property.Name} {{ {string.Join(' ', accessorTags)} }}";
                        }
                        else if (_member is MethodInfo m)
                        {
                            var parameters = m.GetParameters();
                            var args = parameters.Select(p =>
                            {
                                string modifier = "";
                                // Out parameters also have a by-ref type, so IsOut must be tested
                                // first or they would be labelled "ref".
                                if (p.IsOut)
                                {
                                    modifier = "out ";
                                }
                                else if (p.ParameterType.IsByRef)
                                {
                                    modifier = "ref ";
                                }
                                var typeName = GetFriendlyTypeName(p.ParameterType);
                                return modifier + typeName + " " + p.Name;
                            });
                            var returnType = m.ReturnType;
                            string returnTypeName = GetFriendlyTypeName(returnType);
                            if (returnType == typeof(void))
                            {
                                returnTypeName = "void";
                            }

                            // E.g. bool TryGet(string key, out Item value) renders as "bool
                            // TryGet(string key, out Item value)", with Item shown by its plain
                            // Type.Name.
                            _signature = $"{returnTypeName} {Name}({string.Join(", ", args)})";
                        }
                        else
                        {
                            // Any other member kind, such as a field, is shown by name alone.
                            _signature = Name;
                        }
                    }

                    return _signature;
                }
            }

            public string MemberType
            {
                get
                {
                    if (_memberType == null)
                    {
                        // Everything that is not a property, fields included, is reported as
                        // "Method"; this value also takes part in equality.
                        _memberType = _member is PropertyInfo ? "Property" : "Method";
                    }

                    return _memberType;
                }
            }

            /// <summary>
            /// Produces C#-like names without namespaces. Traced examples: Nullable&lt;int&gt;
            /// gives "int?", Dictionary&lt;string, List&lt;long&gt;&gt; gives
            /// "Dictionary&lt;string, List&lt;long&gt;&gt;", Guid gives "Guid", and int[] falls
            /// through to Type.Name and gives "Int32[]", since only byte[] has its own keyword
            /// mapping.
            /// </summary>
            private static string GetFriendlyTypeName(Type type)
            {
                // Ref and out parameter types arrive as T&; unwrapping shows the element type, and
                // the caller adds the modifier.
                if (type.IsByRef)
                {
                    type = type.GetElementType();
                }

                if (type.IsGenericType)
                {
                    var genericDef = type.GetGenericTypeDefinition();
                    var genericArgs = type.GetGenericArguments();
                    // Strips the arity suffix, e.g. "Dictionary`2" becomes "Dictionary".
                    var name = genericDef.Name.Split('`')[0];

                    // Checked before the generic formatting so int? is not rendered as
                    // "Nullable<int>".
                    if (genericDef == typeof(Nullable<>))
                    {
                        return GetFriendlyTypeName(genericArgs[0]) + "?";
                    }

                    return name + "<" + string.Join(", ", genericArgs.Select(GetFriendlyTypeName)) + ">";
                }

                if (type == typeof(object))
                {
                    return "object";
                }

                if (type == typeof(void))
                {
                    return "void";
                }

                if (type == typeof(string))
                {
                    return "string";
                }

                if (type == typeof(int))
                {
                    return "int";
                }

                if (type == typeof(long))
                {
                    return "long";
                }

                if (type == typeof(double))
                {
                    return "double";
                }

                if (type == typeof(bool))
                {
                    return "bool";
                }

                if (type == typeof(byte))
                {
                    return "byte";
                }

                if (type == typeof(byte[]))
                {
                    return "byte[]";
                }

                return type.Name;
            }

            public bool InWebApi
            {
                get
                {
                    // Null marks "not computed yet"; the result is cached whether true or false.
                    if (_inWebApi == null)
                    {
                        // For a property the attribute counts on either accessor; an attribute
                        // placed on the property declaration itself is not consulted.
                        if (_member is PropertyInfo property)
                        {
                            var getter = property.GetMethod;
                            var setter = property.SetMethod;
                            _inWebApi = getter?.GetCustomAttribute<InWebApiAttribute>() != null
                                || setter?.GetCustomAttribute<InWebApiAttribute>() != null;
                        }
                        else
                        {
                            // Method throws NotImplementedException for a member that is neither a
                            // method nor a property.
                            _inWebApi = Method.GetCustomAttribute<InWebApiAttribute>() != null;
                        }
                    }

                    return _inWebApi.Value;
                }
            }

            public bool NotSupportedInWebApi
            {
                get
                {
                    if (_notSupportedInWebApi == null)
                    {
                        // Same accessor rule as InWebApi, applied to
                        // NotSupportedInWebApiAttribute.
                        if (_member is PropertyInfo property)
                        {
                            var getter = property.GetMethod;
                            var setter = property.SetMethod;
                            _notSupportedInWebApi = getter?.GetCustomAttribute<NotSupportedInWebApiAttribute>() != null
                                || setter?.GetCustomAttribute<NotSupportedInWebApiAttribute>() != null;
                        }
                        else
                        {
                            _notSupportedInWebApi = Method.GetCustomAttribute<NotSupportedInWebApiAttribute>() != null;
                        }
                    }

                    return _notSupportedInWebApi.Value;
                }
            }

            public bool IgnoreForCom
            {
                get
                {
                    if (_ignoreForCom == null)
                    {
                        // Same accessor rule as InWebApi, applied to ComExportIgnoreAttribute.
                        if (_member is PropertyInfo property)
                        {
                            var getter = property.GetMethod;
                            var setter = property.SetMethod;
                            _ignoreForCom = getter?.GetCustomAttribute<ComExportIgnoreAttribute>() != null
                                || setter?.GetCustomAttribute<ComExportIgnoreAttribute>() != null;
                        }
                        else
                        {
                            _ignoreForCom = Method.GetCustomAttribute<ComExportIgnoreAttribute>() != null;
                        }
                    }

                    return _ignoreForCom.Value;
                }
            }

            /// <summary>
            /// A property and a method with the same name stay distinct, while overloads of one
            /// method compare equal.
            /// </summary>
            protected override IEnumerable<object> GetEqualityComponents()
            {
                yield return Name;
                yield return MemberType;
            }
        }
    }
}
