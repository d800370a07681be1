namespace JALRANIX.DALTATRO.ModelChecker.API.Avt
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum WebhookAttributeType
    {

        [System.Runtime.Serialization.EnumMember(Value = "None")]
        None = 0,

        [System.Runtime.Serialization.EnumMember(Value = "String")]
        String = 1,

        [System.Runtime.Serialization.EnumMember(Value = "StringList")]
        StringList = 2,

        [System.Runtime.Serialization.EnumMember(Value = "Integer")]
        Integer = 3,

        [System.Runtime.Serialization.EnumMember(Value = "IntegerList")]
        IntegerList = 4,

        [System.Runtime.Serialization.EnumMember(Value = "Double")]
        Double = 5,

        [System.Runtime.Serialization.EnumMember(Value = "DoubleList")]
        DoubleList = 6,

        [System.Runtime.Serialization.EnumMember(Value = "Boolean")]
        Boolean = 7,

        [System.Runtime.Serialization.EnumMember(Value = "Nested")]
        Nested = 8,
    }
}
