/*
 * Each scalar kind has a List form; None (0) is the default.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public enum WebhookAttributeType
    {
        None,
        String,
        StringList,
        Integer,
        IntegerList,
        Double,
        DoubleList,
        Boolean,
        Nested
    }
}
