using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace ScanAndReplaceText
{
    public class Arguments
    {
        private StringDictionary Parameters;

        public Arguments(string[] Args)
        {
            Parameters = new StringDictionary();
            // '=' or ':' splits only after a leading dash or slash, so a bare value such as
            // "C:\dir" stays one piece and is read as a value.
            Regex regexSplitCharacters = new Regex("^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=:]*)[=:]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Regex regexRemoveQuotes    = new Regex("^['\"]?(.*?)['\"]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string currentArg = null;

            // Valid parameters forms: {-param1 value1 -param2:value2 value3 value4 -param4=value5}

            foreach (string Arg in Args)
            {
                // At most three pieces, so "-a:b:c" gives key "a" and value "b:c". A leading dash
                // or slash yields an empty first piece, which is why a bare word gives one piece
                // and "-x" gives two. "--x" strips both dashes because the pattern takes one or
                // two.
                string[] splitCharValue = regexSplitCharacters.Split(Arg, 3);

                switch (splitCharValue.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                        if (currentArg != null)
                        {
                            // The first occurrence wins: a repeated parameter keeps its earlier
                            // value and the later one is dropped.
                            if (!Parameters.ContainsKey(currentArg))
                            {
                                // Strips at most one leading and one trailing quote, of either
                                // kind, independently; "'abc" becomes "abc".
                                splitCharValue[0] = regexRemoveQuotes.Replace(splitCharValue[0], "$1");
                                Parameters.Add(currentArg, splitCharValue[0]);
                            }

                            // A value binds to one parameter only; a second bare word after it is
                            // ignored.
                            currentArg = null;
                        }
                        break;

                    // Found a parameter (with the value directly after :, = or a space, removing quotes when needed)
                    case 2:
                        if (currentArg != null)
                        {
                            // Treat currentArg without a value as a switch (boolean type) parameter
                            if (!Parameters.ContainsKey(currentArg))
                                Parameters.Add(currentArg, "true");
                        }

                        // StringDictionary stores keys in lower case, so lookups are
                        // case-insensitive.
                        currentArg = splitCharValue[1];
                        break;
                    
                    // The Arg will be splitted into three pieces only when there is a '=' or ':' param/value separator:
                    // Index 0 = empty string (found before the separator), Index 1 is the parameter, Index 2 is the value
                    case 3:
                        if (currentArg != null)
                        {
                            // Treat currentArg without a value as a switch (boolean type) parameter
                            if (!Parameters.ContainsKey(currentArg))
                                Parameters.Add(currentArg, "true");
                        }

                        currentArg = splitCharValue[1];

                        // Remove quotes from value if any
                        if (!Parameters.ContainsKey(currentArg))
                        {
                            splitCharValue[2] = regexRemoveQuotes.Replace(splitCharValue[2], "$1");
                            Parameters.Add(currentArg, splitCharValue[2]);
                        }

                        currentArg = null;
                        break;
                }
            }
            
            // In case a parameter was found by itself at the end of the args list it will be treated as a switch (Boolean)
            if (currentArg != null)
                if (!Parameters.ContainsKey(currentArg))
                    Parameters.Add(currentArg, "true");
        }

        public string this[string Param]
        {
            // Returns null for a parameter never given, rather than throwing.
            get { return (Parameters[Param]); }
        }
    }
}
