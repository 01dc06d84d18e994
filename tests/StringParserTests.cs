/*
 * Tests StringParser.GetValueFromString through Parse, which wraps the type in a throwaway field
 * named F.
 */
using com.zalronex.configurator.ui;
using com.zalronex.coreext.metadata.core;
using System;
using System.Globalization;
using System.Threading;
using Xunit;

// Parsing typed texts to their fields' types.
public class StringParserTests
{
    private static object Parse(Type pType, string pText)
    {
        return StringParser.GetValueFromString(new Field { Name = "F", NetType = pType }, pText, true);
    }

    /// <summary>
    /// Swaps the thread culture for one action; TemplateFileProcessorTests reuses this.
    /// </summary>
    internal static void UnderCulture(string pCulture, Action pAction)
    {
        CultureInfo previous = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo(pCulture);
        try
        {
            pAction();
        }
        finally
        {
            // Restores the culture in finally, so a failing assertion does not leak es-ES into
            // later tests.
            Thread.CurrentThread.CurrentCulture = previous;
        }
    }

    [Fact]
    public void ParsesNumbersAndDatesInEnUsWhateverTheCurrentCulture()
    {
        // es-ES uses a comma as the decimal separator, so passing these shows en-US rules apply:
        // "1,234.5" is 1234.5 and dates read month first.
        UnderCulture("es-ES", () =>
        {
            Assert.Equal(1234.5, Parse(typeof(double), "1,234.5"));
            Assert.Equal(0.25m, Parse(typeof(decimal), "0.25"));
            Assert.Equal(new DateTime(2026, 12, 31), Parse(typeof(DateTime), "12/31/2026"));
        });
    }

    [Fact]
    public void EmptyNumberGivesNoValueAndUnsupportedTypeThrows()
    {
        // An empty text gives null for a number but stays an empty string for a string field.
        Assert.Null(Parse(typeof(long), ""));
        Assert.Equal("", Parse(typeof(string), ""));
        // char is unsupported, and the thrown message must name the type.
        Assert.Contains("System.Char", Assert.Throws<Exception>(() => Parse(typeof(char), "x")).Message);
    }
}
