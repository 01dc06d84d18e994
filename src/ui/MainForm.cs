/*
 * Builds one row per field of the processor's metadata, a label and a text box, then an
 * environment list and a button below them. Clicking the button runs Generate, which parses each
 * text box with StringParser into a ListFieldInstance and passes the values to the processor's
 * WriteOutputFiles under a folder named after the selected environment, next to the master file. A
 * text that fails to parse becomes a DataCaptureException carrying its text box, so the click
 * handler can show the message and put focus back on that input.
 */
using com.zalronex.coreext.metadata.core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace com.zalronex.configurator.ui
{
    // Main window: one input per field, the environment to generate for and the button that writes the output files.
    internal class MainForm : Form
    {
        private readonly TemplateFileProcessor _processor;
        private readonly String _masterFolder;
        /// <summary>
        /// Keyed by the Field object, so Generate can pair each parsed value with its metadata
        /// without looking it up by name.
        /// </summary>
        private readonly Dictionary<Field, TextBox> _inputs = new Dictionary<Field, TextBox>();
        private readonly ComboBox _environments = new ComboBox();

        public MainForm(TemplateFileProcessor pProcessor, String pMasterFile)
        {
            _processor = pProcessor;
            // Output folders are resolved against the folder holding the master file, not the
            // working directory.
            _masterFolder = new FileInfo(pMasterFile).DirectoryName;
            Text = "Configurator";
            AutoSize = true;

            // Rows are 28 pixels apart: with three fields the rows sit at 10, 38 and 66, top ends
            // at 94, and the list and button go at 104.
            int top = 10;
            foreach (Field field in pProcessor.Container.Fields)
            {
                Controls.Add(new Label { Text = field.Name, Left = 10, Top = top + 3, AutoSize = true });
                // The field name doubles as the control name, so Controls["Port"] finds this text
                // box.
                TextBox input = new TextBox { Name = field.Name, Left = 200, Top = top, Width = 250 };
                Controls.Add(input);
                _inputs.Add(field, input);
                top += 28;
            }

            _environments.DropDownStyle = ComboBoxStyle.DropDownList;
            _environments.SetBounds(10, top + 10, 190, 24);
            _environments.Items.AddRange(pProcessor.Environments.ToArray());
            // With no environments nothing is selected, SelectedItem stays null and Generate falls
            // back to the master folder itself.
            if (_environments.Items.Count > 0)
                _environments.SelectedIndex = 0;
            Controls.Add(_environments);

            Button generate = new Button { Text = "Generar", Left = 200, Top = top + 10 };
            generate.Click += OnGenerateClick;
            Controls.Add(generate);
        }

        // Parses the typed values and writes the output files; returns the folder they were written to.
        internal String Generate()
        {
            ListFieldInstance values = new ListFieldInstance();
            foreach (var input in _inputs)
            {
                FieldInstance instance = new FieldInstance { Field = input.Key };
                try
                {
                    instance.Value.NewValue = StringParser.GetValueFromString(input.Key, input.Value.Text, true);
                }
                catch (Exception ex)
                {
                    // The first bad field stops the loop before WriteOutputFiles runs, so nothing
                    // is written for a partial capture.
                    throw new DataCaptureException(
                        String.Format("El valor del campo {0} no es válido: {1}", input.Key.Name, ex.Message), input.Value);
                }
                values.Add(instance);
            }

            // A null selection becomes "" and Path.Combine then returns the master folder
            // unchanged; selecting DEV gives the master folder plus DEV.
            String basePath = Path.Combine(_masterFolder, (String)_environments.SelectedItem ?? "");
            _processor.WriteOutputFiles(values, basePath);
            return basePath;
        }

        private void OnGenerateClick(object sender, EventArgs e)
        {
            try
            {
                // Only DataCaptureException is caught here; a failure inside WriteOutputFiles is
                // not handled by this method.
                MessageBox.Show(String.Format("Archivos generados en {0}", Generate()));
            }
            catch (DataCaptureException ex)
            {
                MessageBox.Show(ex.Message);
                ex.SourceControl.Focus();
            }
        }
    }
}
