/*
 * Converts text entered for a metadata field into a boxed value of the field's NetType, choosing a
 * parser by comparing that type against a fixed set of primitives. Parse errors are not caught and
 * reach the caller.
 */
using System;
using System.Globalization;
using com.zalronex.coreext.metadata.core;

namespace com.zalronex.configurator.ui
{
    // Class that provides System.String parsing to .NET types.
    internal class StringParser
    {
        // Format provider used to parse numbers and dates.
        private static IFormatProvider _defaultFormatProvider = new CultureInfo("en-US");

        // Parses a System.String value to a native .NET type object.
        public static object GetValueFromString(Field pField, string pText, bool pUseMetadataFormat)
        {
            // Stays null when the text is empty for numeric and date types, so a blank entry gives
            // no value rather than zero.
            object result = null;
                        
            // The type checks are separate ifs, but each tests a different type, so at most one
            // branch runs and sets this flag.
            bool bAssigned  = false;

            if (pField.NetType == typeof(bool))
            {
                // There is no empty-text guard here, so empty or null text makes bool.Parse throw;
                // the text must read true or false, in any casing.
                result = bool.Parse(pText);
                bAssigned = true;
            }
            
            if (pField.NetType == typeof(string))
            {
                result = pText;
                bAssigned = true;
            }

            if (pField.NetType == typeof(int))
            {
                // int and long parse with the current culture, not the fixed provider used below.
                if (!String.IsNullOrEmpty(pText))
                    result = int.Parse(pText);

                bAssigned = true;
            }

            if (pField.NetType == typeof(long))
            {
                if (!String.IsNullOrEmpty(pText))
                    result = long.Parse(pText);

                bAssigned = true;
            }

            if (pField.NetType == typeof(double))
            {
                // The en-US provider makes "1.5" parse as one and a half on any machine culture.
                if (!String.IsNullOrEmpty(pText))
                    result = double.Parse(pText,_defaultFormatProvider);

                bAssigned = true;
            }

            if (pField.NetType == typeof(decimal))
            {
                if (!String.IsNullOrEmpty(pText))
                    result = decimal.Parse(pText, _defaultFormatProvider);

                bAssigned = true;
            }

            if (pField.NetType == typeof(float))
            {
                if (!String.IsNullOrEmpty(pText))
                    result = float.Parse(pText, _defaultFormatProvider);

                bAssigned = true;
            }

            if (pField.NetType == typeof(DateTime))
            {
                if (!String.IsNullOrEmpty(pText))
                    result = DateTime.Parse(pText, _defaultFormatProvider);

                bAssigned = true;
            }

            // Any field type outside the list above ends here with an exception naming that type.
            if (!bAssigned)
                throw new Exception(string.Format("No se ha definido la regla de captura para este tipo de datos : {0}", pField.NetType));
            
            return result;
        }
    }
}
