/*
 * A Json.NET converter that, for members declared as TInterface, deserializes the concrete
 * TConcrete type and writes values with the serializer's normal handling.
 */
using System;
using Newtonsoft.Json;

namespace JALRANIX.DALTATRO.ModelChecker.API.Converters
{
    /// <summary>
    /// Reads JSON for an interface-typed member as the given concrete type.
    /// </summary>
    public class JsonConvStructureItem<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        /// <summary>
        /// Only the exact interface type matches, not TConcrete or any other implementation.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(TInterface);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => serializer.Deserialize<TConcrete>(reader);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => serializer.Serialize(writer, value);
    }
}
