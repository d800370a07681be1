using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JALRANIX.DALTATRO.Common.API
{
    public static class CommonUtility
    {
        private static Dictionary<string, string> _parameterTypeMap;

        /// <summary>
        /// The text of an embedded resource; throws when the resource is missing.
        /// </summary>
        public static string GetEmbeddedText(Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null) { throw new FileNotFoundException("Embedded resource not found", resourceName); }
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The non-blank lines of an embedded text resource.
        /// </summary>
        public static List<string> GetValuesFromEmbeddedTxt(Assembly assembly, string resourceName)
        {
            return GetEmbeddedText(assembly, resourceName).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
                .Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
        }

        /// <summary>
        /// Copies every readable and writable public property from source to target.
        /// </summary>
        public static void CloneObjectProperties(object source, object target)
        {
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0))
            {
                var targetProperty = target.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
                if (targetProperty != null && targetProperty.CanWrite && targetProperty.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    targetProperty.SetValue(target, property.GetValue(source));
                }
            }
        }

        /// <summary>
        /// Whether the parameter type name (e.g. "TEXT") is listed in ParameterTypeMap.csv.
        /// </summary>
        public static bool IsValidParameterType(string parameterType)
        {
            return parameterType != null && GetParameterTypeMap().ContainsKey(parameterType);
        }

        /// <summary>
        /// The forge type id mapped to a parameter type name in ParameterTypeMap.csv.
        /// </summary>
        public static string GetMappedForgeType(string parameterType)
        {
            return GetParameterTypeMap()[parameterType];
        }

        private static Dictionary<string, string> GetParameterTypeMap()
        {
            if (_parameterTypeMap == null)
            {
                _parameterTypeMap = GetValuesFromEmbeddedTxt(typeof(CommonUtility).Assembly, typeof(CommonUtility).Namespace + ".Resources.ParameterTypeMap.csv")
                    .Select(x => x.Split(','))
                    .ToDictionary(x => x[0].Trim(), x => x[1].Trim(), StringComparer.InvariantCultureIgnoreCase);
            }
            return _parameterTypeMap;
        }
    }
}
