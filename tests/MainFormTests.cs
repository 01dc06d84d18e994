/*
 * Drives the main window over the sample master file: the text "8o" for Port must raise a
 * DataCaptureException pointing at the Port box and write nothing, then "80" must produce the
 * file.
 */
using com.zalronex.configurator;
using com.zalronex.configurator.ui;
using System.IO;
using Xunit;

// Capturing the typed values in the main window and generating for the selected environment.
public class MainFormTests
{
    [Fact]
    public void GeneratesIntoTheEnvironmentFolderOrReportsTheBadField()
    {
        string master = TemplateFileProcessorTests.WriteSample();
        // DEV is the first environment, so it is selected by default.
        string appConfig = Path.Combine(Path.GetDirectoryName(master), "DEV", "conf", "app.config");
        using (MainForm form = new MainForm(new TemplateFileProcessor(master), master))
        {
            form.Controls["Host"].Text = "db1";
            form.Controls["Port"].Text = "8o";
            DataCaptureException ex = Assert.Throws<DataCaptureException>(() => form.Generate());
            Assert.Same(form.Controls["Port"], ex.SourceControl);
            Assert.False(File.Exists(appConfig));

            form.Controls["Port"].Text = "80";
            form.Generate();
            // The D5 format pads 80 to 00080.
            Assert.Equal("host=db1:00080", File.ReadAllText(appConfig));
        }
    }
}
