/*
 * Reads a master XML file that lists template includes and environment names, and loads the
 * content of each template. It builds a Container from the template paths, and later writes
 * filled-in copies of the templates that have an output path. Each [FieldName] token is replaced
 * with its captured value, formatted with the en-US culture.
 */
using com.zalronex.coreext.metadata.core;
using com.zalronex.configurator.metadata;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace com.zalronex.configurator
{
    class TemplateFileProcessor
    {
        IFormatProvider _defaultFormatProvider;
        Container _container;
        List<TemplateInfo> _files;
        List<String> _environments;
        String _masterFile;

        public TemplateFileProcessor(String pMasterFile)
        {
            // This must run first, because the metadata query below reads _files, which stays null
            // until ProcessMasterFile assigns it.
            this.ProcessMasterFile(pMasterFile);
            this._container = ConfiguratorMetadataProvider.GetMetadataFromTemplates(
                from x in this._files select x.InputFile);
            _masterFile = pMasterFile;
            _defaultFormatProvider = new  CultureInfo("en-US");
        }

        private void ProcessMasterFile(String pMasterFile)
        {
            List<TemplateInfo> files = new List<TemplateInfo>();
            List<String> environments = new List<String>();

            FileInfo fiMasterFile = new FileInfo(pMasterFile);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load( pMasterFile );
            XmlNodeList nodeList = doc.GetElementsByTagName("include");

            foreach (XmlNode node in nodeList)
            {
                TemplateInfo ti = new TemplateInfo();

                // A missing src aborts the whole load; no lists are stored, because the fields are
                // only assigned after every node has parsed.
                if (node.Attributes["src"] == null)
                    throw new Exception("No se ha informado el archivo de origen para un item del masterfile");

                ti.InputFile = node.Attributes["src"].Value;
                // Every '#' is replaced, not just a leading one; for example "#app.xml" under a
                // master in /cfg becomes "/cfg/app.xml".
                ti.InputFile = ti.InputFile.Replace("#", fiMasterFile.DirectoryName + Path.DirectorySeparatorChar);

                // Without an out attribute, OutputFile stays null and WriteOutputFiles skips that
                // template.
                if (node.Attributes["out"] != null)
                {
                    ti.OutputFile = node.Attributes["out"].Value;
                }

                ti.Template = ExtractTemplate(ti.InputFile);
                files.Add(ti);
            }

            XmlNodeList environment = doc.GetElementsByTagName("environment");

            foreach (XmlNode node in environment)
            {
                if (node.Attributes["name"] == null)
                    throw new Exception("No se ha informado el nombre del ambiente");

                // Duplicate environment names are kept as separate entries.
                environments.Add(node.Attributes["name"].InnerText);
            }

            this._files = files;
            this._environments = environments;
        }

        private string ExtractTemplate(String pTemplateFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pTemplateFile);

            // The template must have a configtemplate root with a content child; otherwise
            // SelectSingleNode returns null and InnerText throws.
            return doc.SelectSingleNode("/configtemplate/content").InnerText;
        }

        public Container Container
        {
            get { return _container; }
        }

        public void WriteOutputFiles( ListFieldInstance capturedValues, String pBasePath )
        {
            foreach (var item in _files)
            {
                if (item.OutputFile != null)
                {
                    String content = item.Template;
                    // Values are applied in order, so a substituted value that contains another
                    // [Name] token may be replaced by a later field. A null NewValue removes the
                    // token.
                    foreach ( var value in capturedValues )
                    {
                        string newValueString = "";
                        if (value.Value.NewValue != null)
                            newValueString = String.IsNullOrEmpty(value.Field.Format)
                                ? Convert.ToString(value.Value.NewValue, _defaultFormatProvider)
                                : String.Format(_defaultFormatProvider, "{0:" + value.Field.Format + "}",value.Value.NewValue);
                        
                        // Substitute the values
                        content = content.Replace(String.Format("[{0}]", value.Field.Name), newValueString);
                    }

                    // '%' becomes the base path plus a separator; for example "%web.config" with
                    // base "C:\out" gives "C:\out\web.config".
                    String outputFile = item.OutputFile.Replace("%", pBasePath + Path.DirectorySeparatorChar);

                    FileInfo outFile = new FileInfo(outputFile);
                    if (!outFile.Directory.Exists)
                        Directory.CreateDirectory(outFile.DirectoryName);

                    // The false flag overwrites any existing file instead of appending to it.
                    using (StreamWriter sw = new StreamWriter(outputFile, false))
                    {
                        sw.Write(content);
                        sw.Close();
                    }
                }
            }
        }

        public List<string> Environments
        {
            get { return _environments; }
        }
    }
}
