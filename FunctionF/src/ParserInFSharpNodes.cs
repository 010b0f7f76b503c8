/*
 * Helpers that cut a term and parse each piece again with MathFunction.
 */
using OpTyp;
using System;

namespace FunctionF
{
    public static partial class ParserInFSharp
    {
        internal static string getArgument(string term)
        {
            var index = term.IndexOf('(');
            // For "sin(x)", index 3 gives Substring(4, 1), which is "x"; the last character is
            // dropped as the closing bracket.
            return term.Substring(index + 1, term.Length - index - 2);
        }
        internal static Tuple<Tree, Tree> splitTermToNodes(string term, int index)
        {
            return Tuple.Create(MathFunction(term.Substring(0, index)), MathFunction(term.Substring(index + 1)));
        }
    }
}
