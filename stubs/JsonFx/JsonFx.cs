// Stands in for JsonFx.Json (JsonReader, JsonWriter), written over Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using NJ = Newtonsoft.Json;
using NJL = Newtonsoft.Json.Linq;
using NJS = Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string json)
        {
            object value = Deserialize(json, typeof(T));
            return value == null ? default(T) : (T)value;
        }

        /// <summary>
        /// Empty input gives null; text after the first value is ignored.
        /// </summary>
        public static object Deserialize(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            using (NJ.JsonTextReader reader = new NJ.JsonTextReader(new StringReader(json)))
            {
                return JsonBackend.Create().Deserialize(reader, type);
            }
        }

        /// <summary>
        /// A value that already is a T comes back as the same instance.
        /// </summary>
        public static T CoerceType<T>(object value)
        {
            if (value is T)
            {
                return (T)value;
            }

            if (value == null)
            {
                return default(T);
            }

            NJ.JsonSerializer serializer = JsonBackend.Create();
            NJL.JToken token = value as NJL.JToken ?? NJL.JToken.FromObject(value, serializer);
            return token.ToObject<T>(serializer);
        }
    }

    public static class JsonWriter
    {
        /// <summary>
        /// Compact output: an object starts with '{' and one with no members is "{}".
        /// </summary>
        public static string Serialize(object value)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            JsonBackend.Create().Serialize(text, value);
            return text.ToString();
        }
    }

    /// <summary>
    /// The settings that give Newtonsoft the behaviour the callers rely on: lists are replaced, date-like
    /// strings stay strings, non-ASCII text is escaped, enums are written by name, and numbers coerce loosely.
    /// </summary>
    internal static class JsonBackend
    {
        static readonly NJ.JsonSerializerSettings _settings = new NJ.JsonSerializerSettings
        {
            ContractResolver = new MemberResolver(),
            ObjectCreationHandling = NJ.ObjectCreationHandling.Replace,
            DateParseHandling = NJ.DateParseHandling.None,
            StringEscapeHandling = NJ.StringEscapeHandling.EscapeNonAscii,
        };

        public static NJ.JsonSerializer Create()
        {
            return NJ.JsonSerializer.Create(_settings);
        }

        /// <summary>
        /// Binds public fields and the properties that have both accessors (the setter may be private);
        /// get-only properties are left out both ways.
        /// </summary>
        class MemberResolver : NJS.DefaultContractResolver
        {
            static readonly LooseConverter _primitive = new LooseConverter(false);
            static readonly LooseConverter _enum = new LooseConverter(true);

            protected override NJS.JsonProperty CreateProperty(MemberInfo member, NJ.MemberSerialization memberSerialization)
            {
                NJS.JsonProperty property = base.CreateProperty(member, memberSerialization);
                PropertyInfo info = member as PropertyInfo;

                if (info != null)
                {
                    if (info.CanWrite)
                    {
                        property.Writable = true;
                    }
                    else
                    {
                        property.Ignored = true;
                    }
                }

                return property;
            }

            protected override NJS.JsonContract CreateContract(Type objectType)
            {
                NJS.JsonContract contract = base.CreateContract(objectType);

                if (objectType.IsEnum)
                {
                    contract.Converter = _enum;
                }
                else if (objectType.IsPrimitive)
                {
                    contract.Converter = _primitive;
                }

                return contract;
            }
        }

        /// <summary>
        /// null reads as 0, 1.5 into an int rounds, "12" reads as 12; enums read from a name or a number.
        /// </summary>
        class LooseConverter : NJ.JsonConverter
        {
            readonly bool _isEnum;

            public LooseConverter(bool isEnum)
            {
                _isEnum = isEnum;
            }

            public override bool CanWrite
            {
                get { return _isEnum; }
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType.IsPrimitive || objectType.IsEnum;
            }

            public override object ReadJson(NJ.JsonReader reader, Type objectType, object existingValue, NJ.JsonSerializer serializer)
            {
                if (reader.TokenType == NJ.JsonToken.Null || reader.TokenType == NJ.JsonToken.Undefined)
                {
                    return Activator.CreateInstance(objectType);
                }

                object value = reader.Value;

                if (_isEnum)
                {
                    string name = value as string;
                    return (name != null) ? Enum.Parse(objectType, name, true) : Enum.ToObject(objectType, value);
                }

                return Convert.ChangeType(value, objectType, CultureInfo.InvariantCulture);
            }

            public override void WriteJson(NJ.JsonWriter writer, object value, NJ.JsonSerializer serializer)
            {
                writer.WriteValue(value.ToString());
            }
        }
    }
}
