/*
 * Gives repositories one reflection-based mapper that turns a data-access object into a domain
 * object by matching ColumnAttribute names. MapEntity builds the target through its parameterless
 * constructor. It then copies each tagged source property onto the target's tagged public
 * properties and non-public fields.
 */
using System;
using System.Linq;
using System.Reflection;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess
{
    public class BaseRepository
    {
        /// <summary>
        /// Метод маппинга DAO в доменный объект.
        /// </summary>
        /// <typeparam name="TEntity">Тип сопоставляемого свойства</typeparam>
        /// <param name="source">Объект для которого нужно сделать маппинг</param>
        /// <returns>Доменный объект</returns>
        /// <exception cref="InvalidOperationException">Попытка создать доменный объект не имеющий конструкторы без параметра</exception>
        protected static TEntity? MapEntity<TEntity>(object source) where TEntity : class
        {
            // A null source yields null rather than an empty object, so a FirstOrDefault with no
            // row maps to null.
            if (source == null)
            {
                return default(TEntity);
            }

            // A public parameterless constructor is tried first, then a non-public one, so domain
            // types may keep their default constructor hidden. With neither,
            // InvalidOperationException is thrown.
            var result = (typeof(TEntity).GetConstructor(BindingFlags.Instance | BindingFlags.Public, null,
                              Type.EmptyTypes, null)
                          ?? typeof(TEntity).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                              Type.EmptyTypes, null)
                          ?? throw new InvalidOperationException(
                              $"Объект типа {typeof(TEntity).FullName} не имеет конструктор без параметров")).Invoke(null) as TEntity;

            // Only source properties with both a getter and a setter and a Column attribute take
            // part; untagged ones are ignored.
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Select(x => new { Info = x, ColumnAttr = x.GetCustomAttribute<ColumnAttribute>() })
                .Where(x => x.Info.CanRead && x.Info.CanWrite && x.ColumnAttr != null).ToList();

            // Targets are collected once per call: tagged public instance properties here and
            // tagged non-public instance fields below, each matched by the attribute's Name.
            var public_fields = typeof(TEntity).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Select(x => new { Info = x, ColumnAttr = x.GetCustomAttribute<ColumnAttribute>() })
                .Where(x => x.ColumnAttr != null).ToList();

            var private_fields = typeof(TEntity).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Select(x => new { Info = x, FieldAttr = x.GetCustomAttribute<ColumnAttribute>() })
                .Where(x => x.FieldAttr != null).ToList();

            foreach (var sourceProperty in sourceProperties)
            {
                // The first target with the same column name wins, and one name can set both a
                // public property and a non-public field.
                var publicProperty = public_fields.FirstOrDefault(x =>
                    x.ColumnAttr.Name == sourceProperty.ColumnAttr.Name);
                if (publicProperty != null)
                {
                    // Types must match exactly, with no conversion. An int source tagged "_ID"
                    // copies onto an int target, but a long or int? target throws.
                    if (sourceProperty.Info.PropertyType != publicProperty.Info.PropertyType)
                    {
                        throw new InvalidOperationException($"Свойство {sourceProperty.Info.Name} с типом {sourceProperty.Info.PropertyType} у DAO " +
                                                            $"не может быть отражено на свойство {publicProperty.Info.Name} доменного класса с типом {publicProperty.Info.PropertyType}!");
                    }

                    publicProperty.Info.SetValue(result, sourceProperty.Info.GetValue(source));
                }

                var privateField = private_fields.FirstOrDefault(x =>
                    x.FieldAttr.Name == sourceProperty.ColumnAttr.Name);
                if (privateField != null)
                {
                    if (sourceProperty.Info.PropertyType != privateField.Info.FieldType)
                    {
                        throw new InvalidOperationException($"Свойство {sourceProperty.Info.Name} с типом {sourceProperty.Info.PropertyType} у DAO " +
                                                            $"не может быть отражено на поле {privateField.Info.Name} доменного класса с типом {privateField.Info.FieldType}!");
                    }

                    privateField.Info.SetValue(result, sourceProperty.Info.GetValue(source));
                }
            }

            return result;
        }
    }
}
