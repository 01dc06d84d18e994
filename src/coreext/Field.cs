using System;

namespace com.zalronex.coreext.metadata.core
{
    // Describes a field to capture: its name, its .NET type and the format its value is written with.
    public class Field
    {
        public string Name { get; set; }
        public Type NetType { get; set; }
        /// <summary>
        /// Empty rather than null when the template gives no format attribute.
        /// </summary>
        public string Format { get; set; }
    }
}
