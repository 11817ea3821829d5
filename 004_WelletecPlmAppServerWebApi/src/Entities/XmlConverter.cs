using Welletec.Plm.AppServer.WebApi.Tools;
using System.Collections.Concurrent;
using System.Text;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    public static class XmlConverter
    {
        /// <summary>
        /// Building an XmlSerializer is costly, so one per type is cached and shared; its Serialize
        /// and Deserialize methods are thread-safe.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, XmlSerializer> _serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        /// <summary>
        /// Сериализация объекта типа <typeparamref name="T" /> в XML-текст.
        /// </summary>
        /// <typeparam name="T">Тип объекта, подлежащего сериализации</typeparam>
        /// <param name="obj">Объект, подлежащий сериализации</param>
        /// <returns>XML-представление объекта как текст</returns>
        /// <exception cref="ArgumentNullException">Переданный для сериализации объект имеет значение null</exception>
        /// <exception cref="InvalidOperationException">Произошла ошибка во время сериализации</exception>
        public static string SerializeToXml<T> (T obj) where T : class
        {
            ArgumentNullException.ThrowIfNull(obj, nameof(obj));

            // Under contention GetOrAdd may run the factory more than once, but only one instance
            // is kept.
            var serializer = _serializers.GetOrAdd(typeof(T), type => new XmlSerializer(type));
            // The writer's Encoding sets the encoding named in the XML declaration that is
            // written.
            using var sw = new StringWriterWithEncoding(Encoding.UTF8);
            serializer.Serialize(sw, obj);
            return sw.ToString();
        }

        /// <summary>
        /// Десериализация текста в XML-формат в объект типа <typeparamref name="T" /> .
        /// </summary>
        /// <typeparam name="T">Тип объекта, являющийся результатом десериализации</typeparam>
        /// <param name="xml">Текст в формате XML</param>
        /// <returns>В случае успешной сериализации и приведения к типу <typeparamref name="T" /> - объект указанного типа, иначе - null</returns>
        /// <exception cref="ArgumentException">
        /// Параметр <paramref name="xml"/> XML-формат <see langword="null" /> или <see cref="string.Empty" />
        /// или состоит только из пробелов
        /// </exception>
        /// <exception cref="InvalidOperationException">Переданный в метод текст не соответствует XML-формату объекта указанного типа</exception>
        public static T? DeserializeFromXml<T>(string? xml) where T : class
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(xml, nameof(xml));

            var serializer = _serializers.GetOrAdd(typeof(T), type => new XmlSerializer(type));
            using var sr = new StringReader(xml);
            // Malformed XML throws InvalidOperationException; a root that does not cast to T gives
            // null.
            return serializer.Deserialize(sr) as T;
        }
    }
}
