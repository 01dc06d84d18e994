namespace com.zalronex.configurator
{
    // Represents a set of files that act as template (input, output and xml_template)
    internal class TemplateInfo
    {
        /// <summary>
        /// These are plain strings with no validation of the paths or names.
        /// </summary>
        public string InputFile { get; set; }
        public string OutputFile { get; set; }
        public string Template { get; set; }
    }
}
