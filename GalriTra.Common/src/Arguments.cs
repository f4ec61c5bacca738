/*
 * Parses command-line tokens into a case-insensitive table of names and values. A token starting
 * with -, -- or / names a parameter, and a name=value or name:value token carries its value
 * inline. A plain token that follows a name becomes that name's value. A name with no value is
 * stored as "true", and when a name repeats, its first value is kept.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;


namespace GalriTra.Common
{
    public class Arguments
    {
        private StringDictionary Parameters;
        public Arguments(string[] Args)
        {
            Parameters = new StringDictionary();
            // The split is limited to three pieces. So "-size=10" gives "", "size", "10";
            // "--verbose" gives "", "verbose"; and "report.txt" stays one piece. Only the first =
            // or : splits, so "-a:b:c" keeps "b:c" as its value.
            Regex Splitter = new Regex(@"^-{1,2}|^/|=|:",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips one optional quote from each end, so a value written in quotes as "my file"
            // is stored as my file.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Holds a name that is still waiting for its value from one loop pass to the next.
            string Parameter = null;
            string[] Parts;

            foreach (string Txt in Args)
            {
                Parts = Splitter.Split(Txt, 3);
                // A bare name=value or name:value token has no empty part before its name, so it
                // is split again as /name=value.
                if (Parts.Length > 1 && Parts[0].Length > 0)
                    Parts = Splitter.Split("/" + Txt, 3);
                switch (Parts.Length)
                {
                    // A plain token is kept only when a name is pending; otherwise it is ignored.
                    case 1:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] = Remover.Replace(Parts[0], "$1");
                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        break;
                    // A new name closes the previous one, which becomes "true" if it had no value,
                    // e.g. "-a -b x" gives a=true and b=x.
                    case 2:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;
                    case 3:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }
                        Parameter = null;
                        break;
                    default:
                        break;
                }
            }
            // A name still pending at the end, such as a trailing "-v", is stored as "true".
            if (Parameter != null)
            {
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        public string this[string Param]
        {
            get
            {
                // StringDictionary keys ignore case, so "Size" and "size" find the same entry; a
                // name never given returns null.
                return Parameters[Param];
            }
        }
    }
}
