/*
 * Writes a master file and two templates into a fresh temporary folder and checks how
 * TemplateFileProcessor loads them and writes their outputs. Loading must list the shared field
 * Port only once, keep fields and environments in first-seen order and carry each type and format.
 * Master entries with no source or no environment name must fail with their own messages. Writing
 * must place each output at its out path under the given base path and write the values under
 * en-US rules.
 */
using com.zalronex.configurator;
using com.zalronex.coreext.metadata.core;
using System;
using System.IO;
using System.Linq;
using Xunit;

// Loading a master file and writing its output files.
public class TemplateFileProcessorTests
{
    // Writes a master file with two templates that share the field Port; returns its path.
    internal static string WriteSample(string pMaster = null)
    {
        // A new Guid folder keeps each run's files apart.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "app.xml"), "<configtemplate><fields><field name='Host' type='System.String'/>"
            + "<field name='Port' type='System.Int32' format='D5'/></fields><content>host=[Host]:[Port]</content></configtemplate>");
        File.WriteAllText(Path.Combine(dir, "db.xml"), "<configtemplate><fields><field name='Port' type='System.Int32' format='D5'/>"
            + "<field name='Since' type='System.DateTime' format='d'/></fields><content>port=[Port];since=[Since]</content></configtemplate>");
        string master = Path.Combine(dir, "master.xml");
        // The third include has no out attribute; the test at the end expects it to produce no
        // file.
        File.WriteAllText(master, pMaster ?? "<master><include src='#app.xml' out='%conf/app.config'/><include src='#db.xml' out='%db.config'/>"
            + "<include src='#db.xml'/><environment name='DEV'/><environment name='PROD'/></master>");
        return master;
    }

    [Fact]
    public void LoadsEachSharedFieldOnceWithTypeAndFormat()
    {
        TemplateFileProcessor processor = new TemplateFileProcessor(WriteSample());

        // Host has no format attribute, and GetAttribute returns an empty string for it, hence the
        // trailing colon.
        Assert.Equal(new[] { "Host:System.String:", "Port:System.Int32:D5", "Since:System.DateTime:d" },
            processor.Container.Fields.Select(x => x.Name + ":" + x.NetType + ":" + x.Format));
        Assert.Equal(new[] { "DEV", "PROD" }, processor.Environments);
    }

    [Theory]
    [InlineData("<master><include out='%a'/></master>", "No se ha informado el archivo de origen para un item del masterfile")]
    [InlineData("<master><environment/></master>", "No se ha informado el nombre del ambiente")]
    public void IncompleteMasterFileGivesItsMessage(string pMaster, string pMessage)
    {
        Assert.Equal(pMessage, Assert.Throws<Exception>(() => new TemplateFileProcessor(WriteSample(pMaster))).Message);
    }

    [Fact]
    public void WritesFormattedValuesIntoTheOutputPath()
    {
        TemplateFileProcessor processor = new TemplateFileProcessor(WriteSample());
        ListFieldInstance values = new ListFieldInstance();
        foreach (Field field in processor.Container.Fields)
            values.Add(new FieldInstance { Field = field });
        // The fields are Host, Port and Since in that order; Host gets a double although it is
        // declared a string, and Port is left null.
        values[0].Value.NewValue = 1.5;
        values[2].Value.NewValue = new DateTime(2026, 12, 11);
        // The out folder does not exist yet, so WriteOutputFiles must create it and the nested
        // conf folder.
        string basePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "out");
        // Values are written in en-US whatever the current culture.
        StringParserTests.UnderCulture("es-ES", () => processor.WriteOutputFiles(values, basePath));

        // 1.5 is written with a dot despite es-ES, and the null Port leaves an empty text.
        Assert.Equal("host=1.5:", File.ReadAllText(Path.Combine(basePath, "conf", "app.config")));
        // Format d under en-US writes the date month first: 12/11/2026.
        Assert.Equal("port=;since=12/11/2026", File.ReadAllText(Path.Combine(basePath, "db.config")));
        // Only two files are written, because the third include has no out path.
        Assert.Equal(2, Directory.GetFiles(basePath, "*", SearchOption.AllDirectories).Length);
    }
}
