using System.Collections.Generic;

namespace com.zalronex.coreext.metadata.core
{
    // Holds the fields described by a set of metadata.
    public class Container
    {
        /// <summary>
        /// Fields keep the order they were added in, and the list itself is never replaced.
        /// </summary>
        public List<Field> Fields { get; } = new List<Field>();
    }
}
