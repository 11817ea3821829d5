using System;
using System.Reflection;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;

/// <summary>
/// Вспомогательный класс для работы сущности c рефлексией.
/// </summary>
internal static class EntityReflectionHelper
{
    /// <summary>
    /// Создать объект целочисленной сущности без выполнения бизнес-правил и инвариантов.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <returns>Объект сущности.</returns>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет закрытого конструктора без
    /// параметров.</exception>
    public static TEntity CreateIntEntity<TEntity>() where TEntity : Entity<int>
    {
        return Create<TEntity, int>();
    }
    
    /// <summary>
    /// Создать объект целочисленной-64 сущности без выполнения бизнес-правил и инвариантов.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <returns>Объект сущности.</returns>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет закрытого конструктора без
    /// параметров.</exception>
    public static TEntity CreateLongEntity<TEntity>() where TEntity : Entity<long>
    {
        return Create<TEntity, long>();
    }

    /// <summary>
    /// Создать объект строковой сущности без выполнения бизнес-правил и инвариантов.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <returns>Объект сущности.</returns>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет закрытого конструктора без
    /// параметров.</exception>
    public static TEntity CreateStringEntity<TEntity>() where TEntity : Entity<string>
    {
        return Create<TEntity, string>();
    }

    /// <summary>
    /// Создать объект сущности без выполнения бизнес-правил и инвариантов.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <typeparam name="TId">Тип идентификатора сущности.</typeparam>
    /// <returns>Объект сущности.</returns>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет закрытого конструктора без
    /// параметров.</exception>
    private static TEntity Create<TEntity, TId>() where TEntity : Entity<TId>
        where TId : IComparable<TId>
    {
        Type entityType = typeof(TEntity);

        // Only a non-public parameterless instance constructor is accepted. A public one is not
        // found by these binding flags and causes the exception.
        ConstructorInfo noArgsConstructorInfo = entityType.GetConstructor(
            BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null ) ??
            throw new InvalidOperationException(
                $"Сущность \"{entityType.FullName}\" не имеет закрытый конструктор без параметров");

        return noArgsConstructorInfo.Invoke(null) as TEntity;
    }

    /// <summary>
    /// Установить значение целочисленного идентификатора сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="id">Значение идентификатора.</param>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет открытого свойства
    /// "Id".</exception>
    public static void SetIntId<TEntity>(this TEntity entity, int id) where TEntity : Entity<int>
    {
        SetId<TEntity, int>(entity, id);
    }
    
    /// <summary>
    /// Установить значение целочисленного-64 идентификатора сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="id">Значение идентификатора.</param>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет открытого свойства
    /// "Id".</exception>
    public static void SetLongId<TEntity>(this TEntity entity, long id) where TEntity : Entity<long>
    {
        SetId<TEntity, long>(entity, id);
    }
    
    /// <summary>
    /// Установить значение строкового идентификатора сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="id">Значение идентификатора.</param>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет открытого свойства
    /// "Id".</exception>
    public static void SetStringId<TEntity>(this TEntity entity, string id) where TEntity : Entity<string>
    {
        SetId<TEntity, string>(entity, id);
    }
    
    /// <summary>
    /// Установить значение идентификатора сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <typeparam name="TId">Тип идентификатора сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="id">Значение идентификатора.</param>
    /// <exception cref="ArgumentNullException">Броситься если <paramref name="entity"/> равен null.</exception>
    /// <exception cref="InvalidOperationException">Броситься, если у сущности нет открытого свойства
    /// "Id".</exception>
    /// <remarks>Если в <paramref name="entity"/> передать прокси сущности, то будет получена
    /// сама сущность из прокси.</remarks>
    private static void SetId<TEntity, TId>(TEntity entity, TId id) where TEntity : Entity<TId>
        where TId : IComparable<TId>
    {
        ArgumentNullException.ThrowIfNull(entity, nameof(entity));

        // Writes go to the wrapped entity, so the proxy and its subject show the same Id
        // afterwards.
        if (entity is IEntityProxy<TEntity, TId> proxy)
        {
            entity = proxy.Subject;
        }

        // The type is read after unwrapping, so the lookup uses the runtime type of the subject,
        // not TEntity.
        Type entityType = entity.GetType();
        const string IdPropertyName = nameof(Entity<int>.Id);

        // The "Id" property is looked up by name among public instance properties.
        PropertyInfo propertyInfo = entityType.GetProperty(IdPropertyName,
            BindingFlags.Instance | BindingFlags.Public) ?? throw new InvalidOperationException(
                $"Сущность \"{entityType.FullName}\" не имеет свойство \"{IdPropertyName}\"");
        
        propertyInfo.SetValue(entity, id);
    }

    /// <summary>
    /// Установить значение в скрытое поле сущности из целочисленной сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="propertyName">Название свойства сущности.</param>
    /// <param name="value">Устанавливаемое значение</param>
    /// <exception cref="InvalidOperationException">Броситься если в сущности <paramref name="entity"/> нет открытого
    /// свойства <paramref name="propertyName"/> или закрытого поля, которое соответствует этому свойству.</exception>
    public static void SetValueToFieldByPropertyIntEntity<TEntity>(this TEntity entity, string propertyName, object value)
        where TEntity : Entity<int>
    {
        SetValueToFieldFromProperty<TEntity, int>(entity, propertyName, value);
    }

    /// <summary>
    /// Установить значение в скрытое поле сущности из целочисленной-64 сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="propertyName">Название свойства сущности.</param>
    /// <param name="value">Устанавливаемое значение</param>
    /// <exception cref="InvalidOperationException">Броситься если в сущности <paramref name="entity"/> нет открытого
    /// свойства <paramref name="propertyName"/> или закрытого поля, которое соответствует этому свойству.</exception>
    public static void SetValueToFieldByPropertyLongEntity<TEntity>(this TEntity entity, string propertyName, object value)
        where TEntity : Entity<long>
    {
        SetValueToFieldFromProperty<TEntity, long>(entity, propertyName, value);
    }

    /// <summary>
    /// Установить значение в скрытое поле сущности из строковой сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="propertyName">Название свойства сущности.</param>
    /// <param name="value">Устанавливаемое значение</param>
    /// <exception cref="InvalidOperationException">Броситься если в сущности <paramref name="entity"/> нет открытого
    /// свойства <paramref name="propertyName"/> или закрытого поля, которое соответствует этому свойству.</exception>
    public static void SetValueToFieldByPropertyStringEntity<TEntity>(this TEntity entity, string propertyName, object value)
        where TEntity : Entity<string>
    {
        SetValueToFieldFromProperty<TEntity, string>(entity, propertyName, value);
    }

    /// <summary>
    /// Установить значение в скрытое поле сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <typeparam name="TId">Тип идентификатора сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="propertyName">Название свойства сущности.</param>
    /// <param name="value">Устанавливаемое значение</param>
    /// <exception cref="ArgumentNullException">Броситься если <paramref name="entity"/> или
    /// <paramref name="propertyName"/> равны null.</exception>
    /// <exception cref="InvalidOperationException">Броситься если в сущности <paramref name="entity"/> нет открытого
    /// свойства <paramref name="propertyName"/> или закрытого поля, которое соответствует этому свойству.</exception>
    /// <remarks>Если в <paramref name="entity"/> передать прокси сущности, то будет получена 
    /// сама сущность из прокси.</remarks>
    private static void SetValueToFieldFromProperty<TEntity, TId>(TEntity entity, string propertyName, object value)
        where TEntity : Entity<TId> where TId : IComparable<TId>
    {
        ArgumentNullException.ThrowIfNull(entity, nameof(entity));
        ArgumentNullException.ThrowIfNull(propertyName, nameof(propertyName));

        // Same unwrapping as in SetId: fields are written on the subject, never on the proxy
        // object.
        if (entity is IEntityProxy<TEntity, TId> proxy)
        {
            entity = proxy.Subject;
        }

        Type entityType = entity.GetType();

        // The public property must exist even though it is never written. It only serves as proof
        // that the convention-named field belongs to it.
        if (entityType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
        {
            throw new InvalidOperationException(
                $"Сущность \"{entityType.FullName}\" не имеет свойство \"{propertyName}\"");
        }

        // The field name is derived from the property name, so renaming a backing field without
        // following the "_camelCase" rule breaks every caller.
        string fieldName = EntityProxyHelper.GetFieldNameBy(propertyName);

        SetValueToField<TEntity, TId>(entity, fieldName, value);
    }

    /// <summary>
    /// Установить значение в закрытое поле сущности.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности.</typeparam>
    /// <typeparam name="TId">Тип идентификатора сущности.</typeparam>
    /// <param name="entity">Сущность.</param>
    /// <param name="fieldName">Название закрытого поля сущности.</param>
    /// <param name="value">Устанавливаемое значение.</param>
    /// <exception cref="ArgumentNullException">Броситься если <paramref name="entity"/> или <paramref name="fieldName"/>
    /// равны null.</exception>
    /// <exception cref="InvalidOperationException">Броситься если в сущности <paramref name="entity"/> нет закрытого
    /// поля <paramref name="fieldName"/>.</exception>
    private static void SetValueToField<TEntity, TId>(TEntity entity, string fieldName, object value) where
        TEntity : Entity<TId> where TId : IComparable<TId>
    {
        ArgumentNullException.ThrowIfNull(entity, nameof(entity));
        ArgumentNullException.ThrowIfNull(fieldName, nameof(fieldName));

        Type entityType = entity.GetType();

        // Only non-public instance fields are searched. A private field declared only in a base
        // class is not found on the derived type.
        if (entityType.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic) is not FieldInfo fieldInfo)
        {
            throw new InvalidOperationException(
                $"Сущность \"{entityType.FullName}\" не имеет закрытое поле \"{fieldName}\"");
        }

        // The type is checked first so that a mismatch gives a message naming both the field and
        // the value type.
        if (!IsTypeCompatible(fieldInfo.FieldType, value))
        {
            throw new InvalidOperationException(
                $"Ошибка при установке значения поля \"{fieldName}\" для сущности \"{entityType.FullName}\":\r\n" +
                $"Тип значения \"{value?.GetType()?.FullName ?? "null"}\" " +
                $"не совместим с типом поля \"{fieldInfo.FieldType.FullName}\"");
        }

        if (value != null && (fieldInfo.FieldType.IsPrimitive || fieldInfo.FieldType == typeof(decimal)) &&
            !fieldInfo.FieldType.IsAssignableFrom(value.GetType()))
        {
            value = Convert.ChangeType(value, fieldInfo.FieldType);
        }

        fieldInfo.SetValue(entity, value);
    }

    /// <summary>
    /// Проверить совместимость типа со значением извне.
    /// </summary>
    /// <param name="targetType">Целевой тип.</param>
    /// <param name="value">Значение, тип которого надо проверить.</param>
    /// <returns>Если типы совместимы и осуществимо приведение типа <paramref name="value"/> к типу
    /// <paramref name="targetType"/>, то true, иначе false.</returns>
    private static bool IsTypeCompatible(Type targetType, object value)
    {
        if (value == null)
        {
            // Null is accepted for reference types and Nullable<T>, and rejected for plain value
            // types such as int or bool.
            return !targetType.IsValueType || Nullable.GetUnderlyingType(targetType) != null;
        }

        Type valueType = value.GetType();

        if (targetType.IsAssignableFrom(valueType))
        {
            return true;
        }

        Type nullableUnderlyingType = Nullable.GetUnderlyingType(targetType);

        if (nullableUnderlyingType != null)
        {
            // A Nullable<T> field also accepts a value assignable to T, e.g. a boxed int for an
            // int? field.
            return nullableUnderlyingType.IsAssignableFrom(valueType);
        }

        // For primitive and decimal fields, the value is accepted if Convert.ChangeType can
        // convert it. Any conversion exception counts as incompatible.
        if (targetType.IsPrimitive || targetType == typeof(decimal))
        {
            try
            {
                Convert.ChangeType(value, targetType);
                return true;
            }
            catch
            {
                return false;
            }
        }

        return false;
    }
}
