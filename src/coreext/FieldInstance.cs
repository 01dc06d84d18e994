namespace com.zalronex.coreext.metadata.core
{
    // Joins a field to the value captured for it.
    public class FieldInstance
    {
        public Field Field { get; set; }
        /// <summary>
        /// The value holder is created with the instance and cannot be replaced.
        /// </summary>
        public FieldValue Value { get; } = new FieldValue();
    }
}
