namespace com.zalronex.coreext.metadata.core
{
    // Holds the value captured for a field instance.
    public class FieldValue
    {
        /// <summary>
        /// Null means no value, as a blank number parses to; it is written as empty text.
        /// </summary>
        public object NewValue { get; set; }
    }
}
