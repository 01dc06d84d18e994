using System;
using System.Windows.Forms;

namespace com.zalronex.configurator.ui
{
    // Represents an exception that is thrown when a capture data error occurs.
    internal class DataCaptureException : Exception
    {
        // The Control that raised the exception.
        public Control SourceControl { get; set; }   

        // Creates a new instance of the DataCaptureException class.
        public DataCaptureException(string pMessage, Control src) : base(pMessage)
        {
            // Lets the caller take the user back to the control that raised the error; it can be
            // null.
            SourceControl = src;
        }
    }
}
