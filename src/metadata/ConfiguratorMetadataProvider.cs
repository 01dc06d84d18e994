using com.zalronex.coreext.metadata.core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace com.zalronex.configurator.metadata
{
    // Builds the metadata of the fields declared by a set of template files.
    internal static class ConfiguratorMetadataProvider
    {
        // Reads the fields of each template; a field declared by several templates is added once.
        public static Container GetMetadataFromTemplates(IEnumerable<String> pTemplateFiles)
        {
            Container container = new Container();

            foreach (String templateFile in pTemplateFiles)
            {
                XmlDocument doc = new XmlDocument();
                // Nothing outside the template, such as a DTD or external entity, is fetched while
                // loading.
                doc.XmlResolver = null;
                doc.Load(templateFile);

                foreach (XmlElement node in doc.SelectNodes("/configtemplate/fields/field"))
                {
                    String name = node.GetAttribute("name");
                    // The first declaration wins, so a later template's type and format for the
                    // same name are ignored.
                    if (container.Fields.Any(x => x.Name == name))
                        continue;

                    container.Fields.Add(new Field
                    {
                        Name = name,
                        NetType = Type.GetType(node.GetAttribute("type")),
                        Format = node.GetAttribute("format")
                    });
                }
            }

            return container;
        }
    }
}
