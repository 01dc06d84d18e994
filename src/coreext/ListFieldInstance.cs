using System.Collections.Generic;

namespace com.zalronex.coreext.metadata.core
{
    // A list of field instances, one for each captured field.
    public class ListFieldInstance : List<FieldInstance>
    {
    }
}
