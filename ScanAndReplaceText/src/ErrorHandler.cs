/*
 * Builds a multi-line text report from an exception and every exception in its InnerException
 * chain. CreateExceptionDetailMessage walks from the outermost exception inward and formats each
 * one through a single template, with GetExceptionData supplying the Data entries. It then joins
 * the blocks under one header. A null input yields an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScanAndReplaceText
{
    public class ErrorHandler
    {
        /// <summary>
        /// Placeholders are numbered out of order: {3} is the level label and {4} is the Data text,
        /// matching the argument order in the Format call below.
        /// </summary>
        private const string ExceptionTypeMessageStacktraceFormat = "\tException Type: {0}\n" +
                                                                    "\tException Level: {3}\n" +
                                                                    "\tMessage: {1}\n" +
                                                                    "\tData: {4}\n" +
                                                                    "\tStackTrace:\n{2}";

        /// <summary>
        /// Generates detailed error message based all the Exceptions found in the InnerException property
        /// </summary>
        /// <param name="errorException">Exception that has been thrown</param>
        /// <returns>A detailed error message</returns>
        public static string CreateExceptionDetailMessage(Exception errorException)
        {
            List<string> exceptionTypeMessageStackTrace = new List<string>();
            string       errorMessage                   = string.Empty;

            while (errorException != null)
            {
                // The level label is chosen per exception, and only the innermost one, which has
                // no InnerException, is labelled as the root cause.
                exceptionTypeMessageStackTrace.Add(string.Format(ExceptionTypeMessageStacktraceFormat,
                                                                 errorException.GetType().Name,
                                                                 errorException.Message,
                                                                 errorException.StackTrace,
                                                                 errorException.InnerException == null ? "Base (root cause) exception" : "Derived (subsequent) exception",
                                                                 GetExceptionData(errorException)));

                errorException = errorException.InnerException;
            }

            // Count is zero only when the input exception is null, which leaves errorMessage
            // empty.
            if (exceptionTypeMessageStackTrace.Count > 0)
            {
                // The seed builder holds the header line, and each detail gets a leading newline,
                // so consecutive blocks are separated by a blank line.
                errorMessage += exceptionTypeMessageStackTrace.Aggregate(new StringBuilder("\r\n\r\nException Details:").AppendLine(),
                                                                         (stringBuilder, exceptionDetail) => stringBuilder.AppendLine("\n" + exceptionDetail),
                                                                         stringBuilder => stringBuilder.ToString());
            }

            return errorMessage;
        }

        private static string GetExceptionData(Exception exceptionData)
        {
            // Each Data entry becomes a tab-indented line with its key padded to 20 characters;
            // when there are no entries the text "N\A" is returned instead.
            return exceptionData != null && exceptionData.Data.Count >= 1 ? (from DictionaryEntry dictionaryEntry in exceptionData.Data
                                                                             select string.Format("\r\n\t\tKey: {0,-20}      Value: {1}", dictionaryEntry.Key, dictionaryEntry.Value)).Aggregate(string.Empty, (seed, dictionaryEntry) => string.Format("{0}{1}", seed, dictionaryEntry)) : "N\\A";
        }
    }
}
